namespace GoogleMobileAds.Api
{
    /// <summary>
    /// AdType for NativeAds.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The only value, so every native request is a custom template.
        /// </summary>
        CustomTemplate
    }
}
