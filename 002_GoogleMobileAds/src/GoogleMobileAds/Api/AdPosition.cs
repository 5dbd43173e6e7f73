namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Position used to place a banner on screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Align the banner view to the top of the screen, horizontally centered.
        /// </summary>
        Top,

        /// <summary>
        /// Align the banner view to the bottom of the screen, horizontally centered.
        /// </summary>
        Bottom,

        /// <summary>
        /// Align the banner view to the top-left corner of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Align the banner view to the top-right corner of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Align the banner view to the bottom-left corner of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Align the banner view to the bottom-right corner of the screen.
        /// </summary>
        BottomRight
    }
}
