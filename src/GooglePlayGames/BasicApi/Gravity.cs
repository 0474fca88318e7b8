namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Gravity used by popups and views in Google Play Games for Android.
    /// Note that currently we only handle the following values:
    /// - BOTTOM
    /// - CENTER_HORIZONTAL
    /// - TOP
    /// </summary>
    /// <remarks>
    /// This is an enum equivalent in C# to the ones in the Android SDK
    /// defined at: https://developer.android.com/training/custom-views/create-view.html#customattr
    /// and https://developer.android.com/reference/android/graphics/drawable/Drawable.html#attr_android:gravity
    /// </remarks>
    public enum Gravity
    {
        /// <summary>
        /// LEFT and RIGHT are declared, although the summary lists only BOTTOM, CENTER_HORIZONTAL
        /// and TOP as handled. The values are not sequential.
        /// </summary>
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1
    }
}
