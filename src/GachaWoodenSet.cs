/*
 * Draws one rod from a paid chest. A roll picks a rod class, then a random rod of that class is
 * chosen and shown in the RodShowGacha panel. The rod is then added to the inventory and paid for
 * with a chest ticket or with gold. CheckButton runs on each enable and shows whether the next
 * draw uses a ticket or costs 5000 gold, greying the button when neither is available. The chosen
 * rod stays in the rod field between the class pick and AddRod.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GachaWoodenSet : MonoBehaviour
{
	public RodShowGacha rodShow;
    public Animator container;
    public UnityEngine.UI.Image btn1;
    public GameObject gold;
    public UnityEngine.UI.Text price;
    private RodModel.RodStructure rod;

	void OnEnable ()
    {
        CheckButton();
	}

    public void CalculateCommonRod()
    {
        Debug.Log("This is running");

        // Integer Range excludes its upper bound, so chance runs from 0 to 99. Values 0–90 give
        // class D (91 in 100), 91–98 give class C (8 in 100) and 99 gives class B (1 in 100).
        int chance = UnityEngine.Random.Range(0, 100);


        if (chance <= 90)
        {
            //Get rod D
            CheckRodD();
        }
        else if (chance > 90 && chance <= 98)
        {
            //Get rod C
            CheckRodC();
        }
        else
        {
            //Get rod B
            CheckRodB();
        }

        // During the tutorial the random pick is discarded and rod D2 is given instead. AddRod
        // then clears the flag, so only the first draw is fixed.
        if (GachaInventory.Instance.inTutorial)
        {
            rod = RodModel.Instance.GetRodData("D2");
        }

		rodShow.SetRod (rod);
		// The panel is activated before PlayAnimation so that its Awake can cache the
		// RectTransform the animation call uses.
		rodShow.gameObject.SetActive (true);
		rodShow.PlayAnimation ();
        AddRod();

        ResetView();
    }

    private void CheckRodD()
    {
        List<RodModel.RodStructure> check = new List<RodModel.RodStructure>();

        check = RodModel.Instance.GetRodByClass('D');
        Debug.Log("TOTAL ROD D IS = " + check.Count);

        // Integer Range returns 0 to Count-1, so the class must have at least one rod for the
        // index below to exist.
        int rand = UnityEngine.Random.Range(0, check.Count);

        rod = RodModel.Instance.GetRodData(check[rand].rodId);
    }

    private void CheckRodC()
    {
        List<RodModel.RodStructure> check = new List<RodModel.RodStructure>();

        check = RodModel.Instance.GetRodByClass('C');
        Debug.Log("TOTAL ROD C IS = " + check.Count);

        int rand = UnityEngine.Random.Range(0, check.Count);

        rod = RodModel.Instance.GetRodData(check[rand].rodId);
    }

    private void CheckRodB()
    {
        List<RodModel.RodStructure> check = new List<RodModel.RodStructure>();

        check = RodModel.Instance.GetRodByClass('B');
        Debug.Log("TOTAL ROD B IS = " + check.Count);

        int rand = UnityEngine.Random.Range(0, check.Count);

        rod = RodModel.Instance.GetRodData(check[rand].rodId);
    }

    void ResetView()
    {
        GetComponent<Animator>().Play("Golden_Chest_Idle");
    }

    public void CheckButton()
    {
        // Tickets are spent before gold, as in AddRod, so while any tickets remain the label shows
        // the ticket count instead of a price.
        if (GachaInventory.Instance.QtyCommon > 0)
        {
            gold.SetActive(false);
            price.text = GachaInventory.Instance.QtyCommon.ToString();
            btn1.color = Color.white;
        }
        else
        {
            gold.SetActive(true);
            price.text = "5000";

            if (PlayerProgressionData.Instance.PlayerGold < 5000)
            {
                btn1.color = Color.grey;
            }
            else
            {
                btn1.color = Color.white;
            }
        }
    }

    private void AddRod()
    {
        Debug.Log("ADDING ROD " + rod.rodId);
        InventoryRodData.Instance.AddData(rod.rodId);

        // Uses the same order as CheckButton: a ticket is consumed if any remain, otherwise 5000
        // gold is deducted.
        if (GachaInventory.Instance.QtyCommon > 0)
        {
            GachaInventory.Instance.SubstractCommonGacha();
        }
        else
        {
            PlayerProgressionData.Instance.AddPlayerGold(-5000, "Gold Gacha");
        }

        AnalyticsEventManager.Instance.SendAnalytics("Initiate chest", new Dictionary<string, object>() {
            {"Result ", "Rod" + rod.rodId}, {"Chest Type", "Gold Gacha"} });

        GachaInventory.Instance.inTutorial = false;

    }
}
