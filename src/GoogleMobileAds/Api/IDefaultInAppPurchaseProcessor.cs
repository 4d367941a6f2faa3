namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a default in-app purchase processor. This is used by network adapters that only
    /// have a single InAppPurchaseProcessor.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Gets the android public key.
        /// </summary>
        /// <value>The android public key.</value>
        string AndroidPublicKey {
            get;
        }

        /// <summary>
        /// Receives a completed purchase. IInAppPurchaseResult.FinishPurchase confirms it.
        /// </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);
    }
}
