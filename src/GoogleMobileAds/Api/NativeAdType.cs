namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enumeration representing native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The only member, and also the default value of the enum.
        /// </summary>
        CustomTemplate = 0,
    }
}
