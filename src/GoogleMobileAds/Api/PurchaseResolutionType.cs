namespace GoogleMobileAds.Api
{
        /// <summary>
        /// Represents the resolution of an in-app purchase.
        /// </summary>
        public enum PurchaseResolutionType
        {
                /// <summary>
                /// The purchase could not be resolved. Retrying may work, if the initial attempt failed due to a networking error.
                /// </summary>
                Failure,

                /// <summary>
                /// The purchase was resolved successfully.
                /// </summary>
                Success,

                /// <summary>
                /// The purchase was cancelled.
                /// </summary>
                Cancelled,

                /// <summary>
                /// The purchased product is invalid. Retrying will likely fail, this product is malformed.
                /// </summary>
                InvalidProduct
        }
}
