/*
 * Switches the encyclopedia between four fish categories. Each enable resets to category 1, and
 * each button press moves to the next, wrapping from 4 back to 1. For the chosen category it sets
 * the title, keeps the variants whose parent fish has that category's fishType, and hands the
 * result to the item manager to build the grid.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EncyclopediaChoosenFish : MonoBehaviour
{

    public EncyclopediaItemManager itemManager;
    public Text titleType;

    /// <summary>
    /// Current category, kept in 1..4: 1 pelagic, 2 coral, 3 aquarium and 4 the group shown by
    /// OnEndangerPressed under the legendary title.
    /// </summary>
    private int type;

    private void OnEnable()
    {
        type = 1;
        RenderEncyclopedia();
    }

    public void OnButtonPressed()
    {
        type = type + 1;
        // From 4 the increment gives 5, which wraps back to 1.
        if (type > 4)
        {
            type = 1;
        }
        RenderEncyclopedia();

    }

    private void RenderEncyclopedia()
    {
        // A value outside 1..4 matches no case and leaves the view unchanged.
        switch (type)
        {
            case 1:
                OnPelagicPressed();
                break;
            case 2:
                OnCoralPressed();
                break;
            case 3:
                OnAquariumPressed();
                break;
            case 4:
                OnEndangerPressed();
                break;
        }
    }

    private void OnPelagicPressed()
    {
        Debug.Log("Pelagic is pressed");
        titleType.text = "PELAGIC FISH";
        List<FishModel.FishSubStructure> fishes = new List<FishModel.FishSubStructure>();
        // Each variant's fishId is looked up to read its parent's fishType, and matching variants
        // keep their list order; the four category methods differ only in the type number and the
        // title.
        for (int i = 0; i < FishModel.Instance._fishSubItemList.Count; i ++)
        {
            int fishType = FishModel.Instance.GetFishData(FishModel.Instance._fishSubItemList[i].fishId).fishType;
            if (fishType == 1)
            {
                fishes.Add(FishModel.Instance._fishSubItemList[i]);
            }
        }

        ShowItems(fishes);
        Debug.Log("Fishes count " + fishes.Count);
    }

    private void OnCoralPressed()
    {
        Debug.Log("Coral is pressed");
        titleType.text = "CORAL FISH";
        List<FishModel.FishSubStructure> fishes = new List<FishModel.FishSubStructure>();
        for (int i = 0; i < FishModel.Instance._fishSubItemList.Count; i++)
        {
            int fishType = FishModel.Instance.GetFishData(FishModel.Instance._fishSubItemList[i].fishId).fishType;
            if (fishType == 2)
            {
                fishes.Add(FishModel.Instance._fishSubItemList[i]);
            }
        }

        ShowItems(fishes);
        Debug.Log("Fishes count " + fishes.Count);
    }

    private void OnAquariumPressed()
    {
        Debug.Log("Aquarium is pressed");
        titleType.text = "AQUARIUM FISH";
        List<FishModel.FishSubStructure> fishes = new List<FishModel.FishSubStructure>();
        for (int i = 0; i < FishModel.Instance._fishSubItemList.Count; i++)
        {
            int fishType = FishModel.Instance.GetFishData(FishModel.Instance._fishSubItemList[i].fishId).fishType;
            if (fishType == 3)
            {
                fishes.Add(FishModel.Instance._fishSubItemList[i]);
            }
        }

        ShowItems(fishes);
        Debug.Log("Fishes count " + fishes.Count);
    }

    private void OnEndangerPressed()
    {
        Debug.Log("Endanger is pressed");
        titleType.text = "LEGENDARY FISH";
        List<FishModel.FishSubStructure> fishes = new List<FishModel.FishSubStructure>();
        for (int i = 0; i < FishModel.Instance._fishSubItemList.Count; i++)
        {
            int fishType = FishModel.Instance.GetFishData(FishModel.Instance._fishSubItemList[i].fishId).fishType;
            if (fishType == 4)
            {
                fishes.Add(FishModel.Instance._fishSubItemList[i]);
            }
        }

        ShowItems(fishes);
        Debug.Log("Fishes count " + fishes.Count);
    }


    private void ShowItems(List<FishModel.FishSubStructure> fishes)
    {
        // The list can be empty when no variant has this type; it is passed on as it is.
        itemManager.CreateItems(fishes);
    }
}
