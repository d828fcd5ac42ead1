/*
 * Result row that extends FishResultItem with one integer shown as text.
 */
using UnityEngine;

public class FishResultBonusItem : FishResultItem
{
    public tk2dTextMesh _textValue;

    public void SetParameterItem (int value)
    {
        _textValue.text = string.Empty + value;
        _textValue.Commit();
    }
}
