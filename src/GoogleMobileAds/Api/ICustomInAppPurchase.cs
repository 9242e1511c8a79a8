namespace GoogleMobileAds.Api
{
        /// <summary>
        /// Represents an in-app purchase that may be handled by a custom in-app purchase processor.
        /// </summary>
        public interface ICustomInAppPurchase
        {
                /// <summary>
                /// Gets the product id of the purchased product.
                /// </summary>
                /// <value>The product id.</value>
                string ProductId { get; }

                /// <summary>
                /// Records the result of an attempt at resolving the purchase.
                /// </summary>
                /// <param name="resolution">The resolution type.</param>
                void RecordResolution(PurchaseResolutionType resolution);
        }
}
