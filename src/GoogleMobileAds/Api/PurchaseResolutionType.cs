namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the resolution of an iap request.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The in-app purchase failed. 
        /// </summary>
        Failure = 0,
        /// <summary>
        /// The in-app purchase was successful.
        /// </summary>
        Success = 1,
        /// <summary>
        /// The in-app purchase was cancelled by the user.
        /// </summary>
        Cancelled = 2,
        /// <summary>
        /// The in-app purchase has an invalid product id.
        /// </summary>
        InvalidProduct = 3
    }
}
