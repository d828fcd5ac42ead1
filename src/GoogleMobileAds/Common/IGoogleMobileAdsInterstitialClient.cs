/*
 * Interstitial ad operations: create one for an ad unit, load it with a request, query whether it
 * is loaded, then show or destroy it.
 */
using GoogleMobileAds.Api;


namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();

        /// <summary>
        /// Hands the purchase callbacks and the Android public key to the interstitial.
        /// </summary>
        void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
    }
}
