/*
 * Fills the encyclopedia detail panel for one fish variant. When the variant is unlocked, it shows
 * the name, note, rounded max weight and a full-color sprite. When it is locked, it shows
 * placeholders and a black silhouette. On disable it destroys any Fish objects under the sprite
 * image.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class EncyclopediDetails : MonoBehaviour
{

    public Text fishName;
    public Text fishDesc;
    public Text fishMaxWeight;
    public Image spriteParent;    
    private GameObject spriteFish;

    public void ShowDetails(FishModel.FishSubStructure fish, bool unlocked, float weight)
    {
        RenderView(fish, unlocked, weight);
    }

    private void RenderView(FishModel.FishSubStructure fish, bool isUnlocked, float weight)
    {        
        FishModel.FishStructure attr = FishModel.Instance.GetFishData(fish.fishId);

        spriteParent.sprite = Resources.Load<Sprite>("Assets/Textures/Fish/" + fish.fishId + "-" + fish.fishSubId);

        if (isUnlocked)
        {
            fishName.text = fish.subName;
            fishDesc.text = fish.note;            
            // Rounds to two decimals, so 3.456 becomes "3.46 kg".
            fishMaxWeight.text = Math.Round(weight, 2) + " kg";

            spriteParent.color = Color.white;
        } else
        {            
            fishName.text = "?????";
            fishDesc.text = string.Empty;
            fishMaxWeight.text = "---";

            // A black tint multiplies every pixel to black, leaving only the sprite's outline as a
            // silhouette.
            spriteParent.color = Color.black;
        }
    }

    void OnDisable()
    {
        DestroyFishes();
    }

    private void DestroyFishes()
    {
        // Copies the components into a list before their objects are destroyed.
        List<Fish> fishes = new List<Fish>(spriteParent.GetComponentsInChildren<Fish>());
        for (int i = 0; i < fishes.Count; i++)
        {
            Destroy(fishes[i].gameObject);
        }
    }
}
