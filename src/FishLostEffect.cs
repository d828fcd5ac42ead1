/*
 * Shows a two-part "lost" banner. After a one-second delay, a text sprite and then a fish sprite
 * slide in from the left, stay for two seconds, slide further right and are hidden. ShowEffect
 * only starts the coroutine, and Start hides both renderers beforehand.
 */
using UnityEngine;
using System.Collections;

public class FishLostEffect : MonoBehaviour {

	public tk2dSprite _LostText;
	public tk2dSprite _LostFish;

	static FishLostEffect _instance;
	public static FishLostEffect Instance
	{
		get {
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	void Start() {
		HideEffect();
	}

	public void ShowEffect()
	{
		StartCoroutine(PerformLostEffect());
	}

	IEnumerator PerformLostEffect()
	{
		yield return new WaitForSeconds(1.0f);

		float bounceTime = 0.15f;
		iTween.EaseType easeType = iTween.EaseType.easeInSine;

		// Both sprites start 9 units to the left. Each MoveBy of +9 in x brings them to 0, and the
		// final pair carries them on to 9. Their z values differ so the two sprites never share a
		// depth.
		_LostText.transform.localPosition = new Vector3(-9, 0, -0.1f);
		_LostFish.transform.localPosition = new Vector3(-9, 0, -0.2f);
		Vector3 bounceDistance = new Vector3(9, 0, 0);

		iTween.MoveBy(_LostText.gameObject, iTween.Hash("amount", bounceDistance, "time", bounceTime, "easetype", easeType));
		_LostText.GetComponent<Renderer>().enabled = true;
		yield return new WaitForSeconds(0.5f);

		bounceTime = 0.1f;

		// The sound plays together with the fish's slide, half a second after the text appeared.
		AudioManager.PlaySound("sfxRelease");

		iTween.MoveBy(_LostFish.gameObject, iTween.Hash("amount", bounceDistance, "time", bounceTime, "easetype", easeType));
		_LostFish.GetComponent<Renderer>().enabled = true;
		yield return new WaitForSeconds(2.0f);

		iTween.MoveBy(_LostText.gameObject, iTween.Hash("amount", bounceDistance, "time", bounceTime, "easetype", easeType));
		iTween.MoveBy(_LostFish.gameObject, iTween.Hash("amount", bounceDistance, "time", bounceTime, "easetype", easeType));
		yield return new WaitForSeconds(2.0f);

		HideEffect();
	}

	public void HideEffect()
	{
		_LostText.GetComponent<Renderer>().enabled = false;
		_LostFish.GetComponent<Renderer>().enabled = false;
	}

	void Update () {
	}
}
