namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum representing the possible positions of the banner ad view.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Anchors for a banner; the x/y overload of CreateBannerView is used instead for exact
        /// placement.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
