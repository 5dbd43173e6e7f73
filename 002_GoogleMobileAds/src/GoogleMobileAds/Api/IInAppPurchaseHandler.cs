/*
 * Receives finished in-app purchases, checks product IDs and supplies the Android public key.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseHandler
    {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);

        string AndroidPublicKey { get; }
    }
}
