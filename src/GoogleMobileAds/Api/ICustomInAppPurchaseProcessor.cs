namespace GoogleMobileAds.Api
{
        /// <summary>
        /// Interface for implementing custom in-app purchase handlers.
        /// </summary>
        public interface ICustomInAppPurchaseProcessor
        {
                /// <summary>
                /// Processes the in-app purchase.
                /// </summary>
                /// <param name="purchase">Purchase.</param>
                void ProcessInAppPurchase(ICustomInAppPurchase purchase);
        }
}
