namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the positions where banners can appear on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions banner ad at the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Positions banner ad at the bottom of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Positions banner ad at the top left of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Positions banner ad at the top right of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Positions banner ad at the bottom left of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Positions banner ad at the bottom right of the screen.
        /// </summary>
        BottomRight = 5,

        /// <summary>
        /// Positions banner ad at the center of the screen.
        /// </summary>
        Center = 6
    }
}
