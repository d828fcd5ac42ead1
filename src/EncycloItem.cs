/*
 * One cell of the fish encyclopedia grid. SetName binds the cell: it reads two fish ids from the
 * object's name, looks up that fish variant, checks the encyclopedia save for an unlock record and
 * shows either the name or "???". Render shows or hides the selection highlight from isSelected,
 * and button clicks are passed to OnClick.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class EncycloItem : MonoBehaviour
{
    public Text fishName;
    public Image sprite;
    public GameObject selection;

    private FishModel.FishSubStructure fish;

    public bool isSelected;
    public bool isUnlocked;
    public float maxWeight;

    private int myId;
    private Color initColor;

    public Action<EncycloItem> OnClick;

    private void OnEnable()
    {
        selection.SetActive(false);
    }

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
            {
                OnClick(this);                
            });
    }

    public void SetName()
    {        
        string[] myName = name.Split('-');

        int fish1 = int.Parse(myName[0]);
        int fish2 = int.Parse(myName[1]);

        // A name "3-2" gives fish1 3, fish2 2 and myId 32, the id that is matched against the
        // saved records.
        myId = fish1 * 10 + fish2;

        fish = FishModel.Instance.GetFishSubData(fish1, fish2);
        CheckUnlocked();
        ViewName(fish.subName);
    }

    /// <summary>
    /// Scans the saved records and stops at the first one with this id, copying its max weight;
    /// each record that does not match resets both fields, and an empty list leaves them unchanged.
    /// </summary>
    private void CheckUnlocked()
    {
        for (int i = 0; i < EncyclopediaSave.Instance.fishes.Count; i++)
        {
            if (EncyclopediaSave.Instance.fishes[i].fishId == myId)
            {
                isUnlocked = true;
                maxWeight = EncyclopediaSave.Instance.fishes[i].maxWeight;
                break;
            }
            else
            {
                isUnlocked = false;
                maxWeight = 0;
            }
        }
    }

    private void ViewName(string name)
    {
        if (isUnlocked)
        {            
            fishName.text = name;
        }
        else
        {
            fishName.text = "???";
        }
    }

    public void SetColor(int index)
    {
        // Odd and even indexes get two different tints, which stripes the rows; the chosen color
        // is also kept in initColor.
        if (index % 2 != 0)
        {
            sprite.color = new Color(0.87f, 0.73f, 0.37f);
        }
        else
        {
            sprite.color = new Color(0.88f, 0.8f, 0.53f);
        }

        initColor = sprite.color;
    }       

    public FishModel.FishSubStructure GetFish()
    {
        return fish;
    }

    public void Render()
    {
        if(isSelected)
        {
            Debug.Log("This item is selected " + fishName.text);
            selection.SetActive(true);
        } else
        {
            selection.SetActive(false);
        }
    }


}
