/*
 * Shows one fish in a popup: its name, its note and a display copy of the fish spawned under
 * spriteParent at 1.5 times the size stored for that fish id. The exit button hides the popup, and
 * it is listened to only while the popup is enabled.
 */
using UnityEngine;

public class EncyclopediaPopUp : MonoBehaviour
{
	public Transform spriteParent;
	public tk2dTextMesh note;
	public tk2dTextMesh fishName;
	public tk2dUIItem exitButton;

	public void SetData(FishModel.FishSubStructure fish)
	{
		RenderView(fish);
	}

	private void RenderView(FishModel.FishSubStructure fish)
	{
		fishName.text = fish.subName;
		fishName.Commit();
		note.text = fish.note;
		note.Commit();
		FishModel.FishStructure f = FishModel.Instance.GetFishData(fish.fishId);
		// Clears any fish shown before, so repeated calls leave only the new one under
		// spriteParent.
		DestroyFishes();
		FishManager.Instance.SpawnFishForDisplay(fish.fishId,fish.fishSubId,spriteParent,true,f.fishSize*1.5f,false);
		Debug.Log("Size "+f.fishSize);
	}

	void OnEnable()
	{
		exitButton.OnReleaseUIItem += OnExitPressed;
	}

	void OnDisable()
	{
		exitButton.OnReleaseUIItem -= OnExitPressed;
	}

	void OnExitPressed(tk2dUIItem item)
	{
		gameObject.SetActive(false);
	}

	private void DestroyFishes()
	{
		foreach(Transform t in spriteParent)
		{
			Destroy(t.gameObject);
			Debug.Log("Destroying "+t.name);
		}
	}
}
