/*
 * Reacts to the per-catch fishing result. When the result is the zero-valued
 * FishManager.FishResult member, it switches to the new-result scene and spawns the latest caught
 * fish for display. The container is hidden each time the component is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiFishResult : MonoBehaviour
{
	public GameObject _container;
	public tk2dTextMesh _textNewRecord;
	public tk2dTextMesh _textRank;
	public tk2dTextMesh _textWeigth;
	public tk2dTextMesh _textName;
	public Transform _fishContainer;
	
	void OnEnable()
	{
		_container.SetActive(false);
		EventManager.onShowFishingResultEvent += HandleonShowFishingResultEvent;
	}
	
	void OnDisable()
	{
		EventManager.onShowFishingResultEvent -= HandleonShowFishingResultEvent;
	}
	
	void HandleonShowFishingResultEvent(FishManager.FishResult fishResult)
	{
		FishManager.FishResult result = fishResult;
		// Only the enum member with value zero continues; every other result returns here.
		if (result != 0)
		{
			return;
		}
		StartCoroutine(ShowNewResult());
	}
	
	IEnumerator ShowNewResult()
	{
		EventManager.ChangeGameSceneMethod(GameController.GameScene.OceanNewResult);
		// Reads the last entry of the caught-fish list. An empty list gives index -1 and throws,
		// so at least one fish must be recorded first.
		PlayerFish playerFish = PlayerStatusData.Instance._playerFish[PlayerStatusData.Instance._playerFish.Count - 1];
		int fishId = playerFish.fishId;
		int fishSubId = playerFish.fishSubId;
		string name = playerFish.fishName;
		string subName = playerFish.fishSubName;
		// Rounds the weight to the nearest tenth. For example, 1.26 becomes 1.3.
		float weight = Mathf.RoundToInt(playerFish.fishWeight * 10f) / 10f;
		int rank = playerFish.fishRank;
		FishManager.Instance.SpawnFishForResultDisplay(fishId, fishSubId, true, 5f);
		yield return new WaitForSeconds(1f);
	}
}
