/*
 * Picks one of two promotional banners at random, shows its sprite and opens its link.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossPromoteAdsManager : MonoBehaviour
{
	public Image _bannerAds;
	public string _adsLink;
	
	public void OnButtonBWCLick(){
		int RandomMoBi = Random.Range (0,100);
		// Range(0,100) yields 0 to 99, so this branch takes 51 of the 100 values.
		if (RandomMoBi <= 50) {
			_bannerAds.sprite = Resources.Load<Sprite>("Assets/Textures/Ads/mobads_banner");
			_adsLink = "http://m.onelink.me/fa4ab752";
		} else {
			_bannerAds.sprite = Resources.Load<Sprite>("Assets/Textures/Ads/tiket_banner");
			_adsLink = "http://m.onelink.me/810f6e4b";
		}
		Application.OpenURL(_adsLink);
	}
}
