/*
 * Callbacks an app supplies to check SKUs and receive finished in-app purchases.
 */
using System;

namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseHandler
    {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool IsValidPurchase(String sku);

        String AndroidPublicKey { get; }
    }
}
