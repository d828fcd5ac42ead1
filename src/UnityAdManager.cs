/*
 * Shows a Unity Ads advertisement and grants a gold or pearl reward through UiGetRod when the
 * viewer watches it to the end. The reward depends on the stored ad type. Callers set that type
 * with SetType or SetRandomType and then call ShowAd. The callback reads _adType only when the ad
 * ends, so the type must be set before showing. One instance registers itself in Awake and is
 * reached through Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdManager : MonoBehaviour
{
    /// <summary>
    /// Reward code read by the callback: 1 gives one pearl, 2 gives 1000 gold, 3 gives 1500 gold
    /// and 4 gives two pearls. Any other value gives nothing.
    /// </summary>
    public int _adType;
    static UnityAdManager _instance = null;

    public static UnityAdManager Instance
    {
        get
        {
            // Null until an instance has run Awake; a later Awake replaces it.
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public void ShowAd(string zone = "")
    {
        if (string.Equals(zone, string.Empty))
            zone = null;

        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;

        // If the placement is not ready, nothing is shown, the callback never runs and no reward
        // is given.
        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
        }
    }

    public void SetType(int type)
    {
        _adType = type;
    }

    public void SetRandomType()
    {
        int rnd = Random.Range(0, 100);

        // Random.Range with ints excludes 100, so rnd is 0 to 99. 1–50 gives type 2, 51–80 gives
        // 3, and 81–95 gives 1. Both 0 and 96–99 fall to type 4, so 73 gives 3 and 97 gives 4.
        if (rnd > 0 && rnd < 51)
            _adType = 2; 
        else if (rnd > 50 && rnd < 81)
            _adType = 3;
        else if (rnd > 80 && rnd < 96)
            _adType = 1;
        else
            _adType = 4;


    }

    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad finished. Rewarding player...");
                switch (_adType)
                {
                    case 1:
                        UiGetRod.Instance.AddPearlReward(1);
                        break;

                    case 2:
                        UiGetRod.Instance.AddGoldReward(1000);
                        break;

                    case 3:
                        UiGetRod.Instance.AddGoldReward(1500);
                        break;

                    case 4:
                        UiGetRod.Instance.AddPearlReward(2);
                        break;
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped.");
                break;
            case ShowResult.Failed:
                Debug.Log("Ads failed to load");
                break;
        }
    }

    IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }
}
