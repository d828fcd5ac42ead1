/*
 * Fills a reward slot with an icon and a name chosen by the first character of the reward id.
 */
using UnityEngine;

using UnityEngine.UI;

using DG.Tweening;

public class QuestRewardsItem : MonoBehaviour 
{
    public Image sprite;
    public Text name;

    public void SetData(string id)
    {
        Debug.Log("Now set data for quest reward " + id);
        // A leading '1' marks a rod, and the rest of the string is its rod id as text; for example
        // "15" gives rod "5".
        if (id[0] == '1')
        {
            string subString = id.Substring(1);

            sprite.sprite = Resources.Load<Sprite>("Assets/Textures/Rods/Rod" + subString);
            name.text = RodModel.Instance.GetRodData(subString).rodName;

            Debug.Log("Name of this rod is " + name.text);
        }

        // A leading '2' marks an item, and the rest is parsed as an integer item id. Ids starting
        // with any other character leave the slot unchanged.
        if (id[0] == '2')
        {
            int subString = int.Parse(id.Substring(1));

            sprite.sprite = Resources.Load<Sprite>("Assets/Textures/Items/Item" + subString);
            name.text = ItemsModel.Instance.GetItemsData(subString)._sname;

            Debug.Log("name of this item is " + name.text);
        }
    }
}
