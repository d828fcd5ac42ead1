/*
 * Shows or hides two shadow overlays on a ScrollRect from its vertical position: slide2 hides at
 * the bottom (0 or below) and slide1 at the top (1 or above), and each shows otherwise. A shown
 * overlay is made non-interactive and ignores raycasts, so it does not block scrolling or taps
 * beneath it.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIShadowScroll:MonoBehaviour {



	
	public  GameObject slide1,slide2;

	ScrollRect scroll;
	
	public UIShadowScroll(){}

	public void OnEnable()
	{
		scroll = this.GetComponent<ScrollRect>();
	}

    public void Update()
    {
        if(scroll.verticalNormalizedPosition <= 0){slide2.SetActive(false);}else{
			slide2.SetActive(true);
			slide2.GetComponent<CanvasGroup>().interactable = false;
			slide2.GetComponent<CanvasGroup>().blocksRaycasts = false;
			}
			
		if(scroll.verticalNormalizedPosition >= 1){slide1.SetActive(false);}else{
			slide1.SetActive(true);
			slide1.GetComponent<CanvasGroup>().interactable = false;
			slide1.GetComponent<CanvasGroup>().blocksRaycasts = false;
			}
    }
}
