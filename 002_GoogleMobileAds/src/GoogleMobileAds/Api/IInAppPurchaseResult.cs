using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Notification that the user has purchased an item.
    /// </summary>
    /// <remarks>
    /// In order to maintain the user's trust, it is critical for the app
    /// to make sure the item has been awarded to the user before finishing the
    /// purchase.
    /// </remarks>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Finishes the pending in-app purchase.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// The product ID of the purchase.
        /// </summary>
        string ProductId { get; }
    }
}
