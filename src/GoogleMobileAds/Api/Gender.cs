namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Specifies the user's gender. 
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so it is the default value (0).
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
