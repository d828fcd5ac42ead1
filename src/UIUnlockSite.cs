/*
 * Announces a newly unlocked site. It opens the window with the name of the player's last
 * location, then after 0.5 s plays the unlock animation, updates a row of lock icons and shrinks a
 * black bar to reveal the slot. ShowIdleAnimation closes it, clears the site-unlocked flag and
 * asks for the next reward.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIUnlockSite : MonoBehaviour 
{
	public Text locName;
	public List <GameObject> locks;

	public RectTransform blackScreen;
	
	public GameObject window;
	
	private Animator animate;
	
	private static UIUnlockSite _instance;

	public static UIUnlockSite Instance {
		get {
			return _instance;
		}
	}
	
	private void Awake()
	{
		_instance = this;
        animate = window.GetComponent<Animator>();

	}
	
	public void OnEnable()
	{
		window.SetActive(false);
	}
	
	/// <summary>
	/// Carries the id from UnlockSite to PlayIdle, because Invoke cannot pass arguments.
	/// </summary>
	int idNum;
	
	
	public void UnlockSite(int id)
	{
		
		window.SetActive(true);
		animate.Play("QuestSucces");
		
		locName.text = LocationModel.Instance.GetLocsData(PlayerProgressionData.Instance.LastLoc).locName;

        idNum = id;
        Invoke("PlayIdle", 0.5f);
		
	}
	
	private void ShowUnlockAnimation(int id)
	{
		float size = 0;
		
		ActivateLocksByNumber(id);
		locks[id -1].GetComponent<Animator>().Play("Lock_Unlock");

		// Slots are 52 units wide. For id 2, size is 208, the bar starts at 260 and shrinks toward
		// 208; for id 6 it starts at 52 and shrinks toward 0. The id must lie between 1 and
		// locks.Count for locks[id - 1].
		size = 0 + (52 * (6 - id));
		
		blackScreen.sizeDelta = new Vector2(size + 52, blackScreen.sizeDelta.y);
		
		StartCoroutine("AnimateScreen", size);
	}
	
	private void ActivateLocksByNumber(int num)
	{
		
		// For id 3 with six locks, locks 0 and 1 are hidden, locks 2 to 5 are shown, and lock 2
		// then plays its unlock.
		for (int i = 0; i < locks.Count; i++) 
		{
			if(i < num - 1)
			{
				locks[i].gameObject.SetActive(false);
				
			}
			else
			{
				locks[i].gameObject.SetActive(true);
				
			}
		}
	}
	
	
	public void ShowIdleAnimation()
	{
		
		animate.Play("QuestRewardIdle");
		
		PlayerProgressionData.Instance._siteUnlocked = false;

		CommonEventManager.Instance.CheckNextReward();
		window.SetActive(false);
	}
	
	IEnumerator AnimateScreen(float size)
	{
		float currentSize = blackScreen.sizeDelta.x;
		
		// The bar shrinks one unit per step, and since a 0.001 s wait is shorter than a frame,
		// that is about one unit per frame. Because of the >= test it stops one below size:
		// starting at 260 with size 208, it ends at 207.
		while (currentSize >= size) 
		{
			currentSize -= 1; 
			blackScreen.sizeDelta = new Vector2(currentSize, blackScreen.sizeDelta.y);
			
			yield return new WaitForSeconds(0.001f);
		}
		
	}

    public void PlayIdle()
    {
        animate.Play("QuestUnlockSite");

        ShowUnlockAnimation(idNum);
    }
	
}
