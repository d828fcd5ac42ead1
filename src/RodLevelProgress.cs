/*
 * Another level bar for a base rod. It animates by growing the bar in steps of 2% of its full
 * width until it has covered the levels gained plus the fractional progress, wrapping to empty at
 * each full bar. SetBaseRod renders the rod's level and fraction, and Animate measures the
 * distance from currentLevel, the level last rendered, to the rod's stored level. When the bar has
 * travelled that distance, the enhance screen's inventory is refreshed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI; 

public class RodLevelProgress : MonoBehaviour {

    public RectTransform barLevel;
    public Text baseLevel;
    public Text calculateLevel;
    private InventoryRodData.InventoryRod baseRod;
    public RodsInventoryShow inventoryShow;
    public GameObject arrow;
    public GameObject maxSign;

	private float gaugeFill;
    public int currentLevel;
	public float currentEXP;
	public Text	expBase;
	public Text expLeft;
	
	public List<int> listExp;
	public List<int> listExptoNext;

    private float initWidth;

    void Awake()
    {
        initWidth = barLevel.sizeDelta.x;
    }

    void OnEnable()
    {
        Refresh();
        SetPredictedLevel(0);
    }

    public void SetBaseRod(int id)
    {
        baseRod = InventoryRodData.Instance.GetInventoryRod(id);
        Render(baseRod);
    }

    public void Refresh()
    {
        RenderLevelBar(0f, 0);
        RenderCurrentLevel(0);
    }

    private void Render(InventoryRodData.InventoryRod rod)
    {
        RenderLevelBar(rod.percentExp, rod.inventId);
        RenderCurrentLevel(rod.level);
    }

    private void RenderLevelBar(float percent, int id)
    {
		// The fraction passed in is stored in both currentEXP and gaugeFill before it sizes the
		// bar.
		currentEXP = percent;
        gaugeFill = percent;

        if (InventoryRodData.Instance.IsMax(id))
        {
            maxSign.SetActive(true);
        }
        else
        {
            maxSign.SetActive(false);
        }

        barLevel.sizeDelta = new Vector2(initWidth * gaugeFill, barLevel.sizeDelta.y);
    }

    private void RenderCurrentLevel(int level)
    {
        if (level == 0)
        {
            baseLevel.text = string.Empty;
        }
        else
        {
            baseLevel.text = level.ToString();
        }

        // Unlike the text, currentLevel is set even for 0, so Refresh resets it.
        currentLevel = level;
    }
    
    public void Animate()
    {
		int filterLevel = baseRod.level;
		float filterExp = baseRod.percentExp;
	
		listExp = new List<int>();
		listExptoNext = new List<int>();
        Debug.Log("RESET LIST EXP");
        RenderCurrentLevel(currentLevel);

		// For each level crossed, the exp it needs and its totalToNext value are collected,
		// indexed from 0 at currentLevel.
		for (int i = 0; i < filterLevel - currentLevel; i++)
		{
			RodModel.RodLevel levelData = RodModel.Instance.GetRodLevelData(baseRod.rodId, currentLevel + i);
			listExp.Add(levelData.exp);
			listExptoNext.Add(levelData.totalToNext);
            Debug.Log("Rod " + baseRod.rodId + " level " + (currentLevel + i) + " exp = " + listExp[i] + " exp to next = " + listExptoNext[i]);
		}
        // Example: from level 3 to level 5 with fraction 0.4 and initWidth 200, filter is (2 +
        // 0.4) × 200 = 480 units of bar travel.
        float filter = ((filterLevel - currentLevel) + filterExp) * initWidth;
		Debug.Log ("Filter is " + filterLevel + " - " + currentLevel + " = " + filter);
        Debug.Log("PERCENT IS " + filterExp + " PERCENT * INITWIDTH " + filterExp * initWidth);
		StartCoroutine(StartAnimation(filter));
    }

    private IEnumerator StartAnimation(float filter)
    {
        Vector2 size = barLevel.sizeDelta;
		// Travel is counted from the bar's current width, because that width is already part of
		// the fraction inside the current level.
		float gap = barLevel.sizeDelta.x;
		int ilevel = 0;
        while (gap<filter)
        {
			float timer = 0.0f;
			// Each step waits at least 0.005 seconds and at least one frame.
			while (timer < 0.005f)
			{
				yield return 0;
				timer += Time.deltaTime;
			}

            gap += 0.02f * initWidth;
            size.x += 0.02f * initWidth;

            // A full bar wraps to empty and counts one level.
            if (size.x >= initWidth)
            {
                size.x = 0f;
                ilevel += 1;

                Debug.Log("LEVEL IS UP");
            }

            barLevel.sizeDelta = size;
        }

        CompletedAnimation();
    }

	private void UpdateTextExp()
	{
	}

    public float ResetExpGap(float filter, int ilevel)
    {
		Debug.Log("LEVEL NOW IS " + ilevel + " , " + filter + " / " + listExp[ilevel] + " = " + (filter / listExp[ilevel]));

		// Converts a distance into a fraction of the exp needed at listExp[ilevel]; for example,
		// 120 / 200 = 0.6. ilevel must be below listExp's count.
		return filter / (float) listExp[ilevel];
    }

    public void SetPredictedLevel(int num)
    {
        if (num == 0)
        {
            arrow.SetActive(false);
            calculateLevel.text = string.Empty;
        }
        else
        {
            arrow.SetActive(true);
            calculateLevel.text = num.ToString();
        }
    }

    private void ChangeVariables()
    {
        currentLevel += 1;
    }

    private void CompletedAnimation()
    {
        RodEnhanceManager.Instance.RefreshItemInventory();
    }
}
