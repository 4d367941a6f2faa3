namespace GoogleMobileAds.Api
{
    /// <summary>
    /// IAPResult represents the result of an in-app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product identifier of the in-app purchase.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId{ get; }

        /// <summary>
        /// Call this method to confirm the result of the in-app purchase.
        /// </summary>
        void FinishPurchase();
    }
}
