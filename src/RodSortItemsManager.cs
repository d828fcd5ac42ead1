/*
 * Reorders the shared inventory list and rebuilds the grid. Each sort replaces
 * InventoryRodData.Instance.items with a new sorted list. RodInventoryManager.ShowItems then
 * respawns the views in that order and reselects the first item. The sort buttons are shown or
 * hidden by setting one image's alpha to 0 and the other's to 1, using btnSortLevel's RGB for
 * both.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class RodSortItemsManager : MonoBehaviour {
    public RodInventoryManager rodInvent;

    bool levelSort;
    bool newSort;

    public Image btnSortLevel;
    public Image btnSortNew;

    void OnEnable()
    {
    }

    void OnDisable() {
    }

    public void OnSortByNewPressed() {
        // newSort chooses ordering by inventId when true and by time when false.
        if (newSort) {
            InventoryRodData.Instance.items = InventoryRodData.Instance.items.OrderBy(x => x.inventId).ToList();
            rodInvent.ShowItems();
            Debug.Log("NOW SORT BY NEW IS ACTIVATED");
        }
        else {
            InventoryRodData.Instance.items = InventoryRodData.Instance.items.OrderBy(x => x.time).ToList();
            rodInvent.ShowItems();
            Debug.Log("NOW SORT BY NEW IS NOT ACTIVE");
            btnSortNew.color = new Color(btnSortLevel.color.r, btnSortLevel.color.g, btnSortLevel.color.b, 0);
            btnSortLevel.color = new Color(btnSortLevel.color.r, btnSortLevel.color.g, btnSortLevel.color.b, 1);
        }
    }

    public void OnSortByLevelPressed() {
        // Each press flips between ascending and descending level; since levelSort starts false,
        // the first press gives ascending.
        levelSort = !levelSort;

        if (levelSort) {
            InventoryRodData.Instance.items = InventoryRodData.Instance.items.OrderBy(x => x.level).ToList();
            btnSortLevel.color = new Color(btnSortLevel.color.r, btnSortLevel.color.g, btnSortLevel.color.b, 0);
            btnSortNew.color = new Color(btnSortLevel.color.r, btnSortLevel.color.g, btnSortLevel.color.b, 1);
            Debug.Log("NOW SORT BY LEVEL IS ACTIVE");
        }
        else {
            InventoryRodData.Instance.items = InventoryRodData.Instance.items.OrderByDescending(x => x.level).ToList();
            btnSortLevel.color = new Color(btnSortLevel.color.r, btnSortLevel.color.g, btnSortLevel.color.b, 0);
            btnSortNew.color = new Color(btnSortLevel.color.r, btnSortLevel.color.g, btnSortLevel.color.b, 1);
            Debug.Log("NOW SORT BY LEVEL IS NOT ACTIVE");
        }

        rodInvent.ShowItems();
    }
}
