namespace GoogleMobileAds.Api
{
        /// <summary>
        /// Interface for implementing default in-app purchase processors.
        /// </summary>
        public interface IDefaultInAppPurchaseProcessor
        {
                string AndroidPublicKey { get; }

                /// <summary>
                /// Called when an IInAppPurchaseResult is ready to be processed.
                /// </summary>
                /// <param name="result">The In-App Purchase Result.</param>
                void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

                /// <summary>
                /// Returns a bool with no callback, so any check must finish before it returns.
                /// </summary>
                bool IsValidPurchase(string sku);
        }
}
