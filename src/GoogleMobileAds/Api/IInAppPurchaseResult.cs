namespace GoogleMobileAds.Api
{
        /// <summary>
        /// Represents a completed, unverified in-app purchase.
        /// The consumer of this object should verify the purchase with their processor of choice and call the
        /// FinishPurchase method to notify the Google Mobile Ads Plugin.
        /// </summary> 
        public interface IInAppPurchaseResult
        {
                /// <summary>
                /// Gets the product identifier.
                /// </summary>
                /// <value>The product identifier.</value>
                string ProductId { get; }

                /// <summary>
                /// Notifies the Plugin that the purchase has been processed.
                /// </summary>
                void FinishPurchase();
        }
}
