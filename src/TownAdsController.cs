/// <summary>
/// Button handler for random ad reward
/// </summary>
using UnityEngine;
using UnityEngine.Advertisements;
public class TownAdsController : MonoBehaviour {

    /// <summary>
    /// Shown while no ad is ready, covering the video button.
    /// </summary>
    public GameObject adsCover;



    void Start() {
        CheckIsReady();

    }

    public void OnVideoButtonClick()
    {
        UnityAdManager.Instance.SetRandomType();
        UnityAdManager.Instance.ShowAd("randomRewardVideoAds");
        // Readiness is checked again one second later, after the ad request.
        Invoke("CheckIsReady", 1);
    }

    void CheckIsReady()
    {
        // The cover shows whenever the placement is not ready.
        if (Advertisement.IsReady("randomRewardVideoAds"))
            adsCover.SetActive(false);
        else
            adsCover.SetActive(true);
    }

}
