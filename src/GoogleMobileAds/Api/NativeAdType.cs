namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumerates the native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The only member, so it is also the default value.
        /// </summary>
        CustomTemplate
    }
}
