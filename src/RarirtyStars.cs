/*
 * Shows the current target fish's rarity as one to five active star objects and a label. The
 * display refreshes on enable and whenever the rarity-stars event fires.
 */
using UnityEngine;

public class RarirtyStars : MonoBehaviour {

	public GameObject[] Stars;
	public tk2dTextMesh _text;

	void OnEnable()
	{
		EventManager.onUpdateRarityStarsEvent+= HandleonUpdateRarityStarsEvent;
		UpdateRarityStars();
	}

	void OnDisable()
	{
		EventManager.onUpdateRarityStarsEvent-= HandleonUpdateRarityStarsEvent;
	}

	void HandleonUpdateRarityStarsEvent ()
	{
		UpdateRarityStars();
	}

	void UpdateRarityStars()
	{
		// With no target fish, the stars and text keep whatever they showed last.
		if (FishManager.FishTarget == null) 
		{
			return;
		}

		// _fishQuality is zero-based. For example, 2 becomes 3, which shows three stars and
		// "RARE".
		int _quality = FishManager.FishTarget._fishQuality + 1 ;
		for (int i = 0; i < Stars.Length; i++) {
			Stars[i].SetActive(false);
		}

		// A value outside 1–5 leaves every star hidden and the text unchanged, although Commit
		// still runs. Quality 5 needs at least five entries in Stars.
		switch(_quality)
		{
			case 1:
				Stars[0].SetActive(true);
				_text.text = "COMMON";
				break;
			case 2:
				Stars[0].SetActive(true);
				Stars[1].SetActive(true);
				_text.text = "SPECIAL";
				break;
			case 3:
				Stars[0].SetActive(true);
				Stars[1].SetActive(true);
				Stars[2].SetActive(true);
				_text.text = "RARE";
				break;
			case 4:
				Stars[0].SetActive(true);
				Stars[1].SetActive(true);
				Stars[2].SetActive(true);
				Stars[3].SetActive(true);
				_text.text = "MYTH";
				break;
			case 5:
				Stars[0].SetActive(true);
				Stars[1].SetActive(true);
				Stars[2].SetActive(true);
				Stars[3].SetActive(true);
				Stars[4].SetActive(true);
				_text.text = "LEGENDARY";
				break;
			
		}

		_text.Commit();
	}
}
