/*
 * On enable, sets the height of this object and of background2 to the background's height plus 10
 * percent, so 1000 becomes 1100. Each frame, scroll2 copies the vertical position of scroll1.
 */
using UnityEngine;
using UnityEngine.UI;

public class townBackgroundScrip : MonoBehaviour {

	public RectTransform background;
	public RectTransform background2;
	public ScrollRect scroll1;
	public ScrollRect scroll2;
	void OnEnable()
	{
		float h = background.rect.height + (0.1f*background.rect.height);
		float w = background.rect.width;
		float a = h/w;
		gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gameObject.GetComponent<RectTransform>().sizeDelta.x, h);
		// background2 also takes this object's width.
		background2.sizeDelta = new Vector2(gameObject.GetComponent<RectTransform>().sizeDelta.x,h);
	}
	
	// Update is called once per frame
	void Update () {
		scroll2.verticalNormalizedPosition = scroll1.verticalNormalizedPosition;
	}
}
