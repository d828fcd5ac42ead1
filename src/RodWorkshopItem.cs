/*
 * Binds one inventory index to a RodItem in the workshop list and controls its selected look.
 * InitView stores the index, names the item, marks it selectable and shows its data. The list
 * calls SetIndicatorOff on the item that matches the current base rod.
 */
using UnityEngine;

public class RodWorkshopItem : MonoBehaviour 
{
    public int currentItemIndex;
    private bool isSelectable;
    public RodItem rodItem;

    public void InitView(int index)
    {
        this.currentItemIndex = index;
        rodItem.gameObject.name = "Rod" + index;
        SetIndicatorOn();
        rodItem.ShowItemData();
    }

    public void SetIndicatorOn()
    {
        isSelectable = true;
        ManipulatRodItem();
    }

    public void SetIndicatorOff()
    {
        isSelectable = false;
        ManipulatRodItem();
    }

    private void ManipulatRodItem()
    {
        // The flag is inverted, so an item that cannot be picked is drawn as selected.
        rodItem.isSelected = !isSelectable;
        rodItem.Render();
    }

    public void TestClick()
    {
        Debug.Log("Haaaai I'm clicked");
    }
}
