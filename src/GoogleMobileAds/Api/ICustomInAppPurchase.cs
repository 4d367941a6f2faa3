namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the data for an in-app purchase. For auto-consumable products ad networks should
    /// call RecordResolution after the payment pipeline has succeeded.
    /// </summary>    
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product identifier.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId {
            // Read-only. It identifies the product whose outcome RecordResolution records.
            get; 
        }

        /// <summary>
        /// Records the resolution of a in-app purchase.
        /// </summary>
        /// <param name="resolution">Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
