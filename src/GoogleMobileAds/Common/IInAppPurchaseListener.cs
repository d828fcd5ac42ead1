/*
 * Internal counterpart to the purchase handler, firing purchase-finished events and SKU validity
 * checks.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
   internal interface IInAppPurchaseListener {
     void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

     bool FireIsValidPurchase(string sku);
   }
}
