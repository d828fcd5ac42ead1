/*
 * Scrolls a row of items sideways during a drag gesture, but only when the row holds more than
 * maxItems entries. The Gesture drag events are subscribed while the component is enabled and
 * dropped when it is disabled. ResetCount must be given the current item count to set the scroll
 * bound before dragging can move anything.
 */
using UnityEngine;

public class RodHorizontalDrag : MonoBehaviour {

    public Transform itemParent;
    public int maxItems;

    private int itemsCount;
    private float topBound;

    void OnEnable()
    {
        Gesture.onDraggingE += OnDragItems;
        Gesture.onDraggingEndE += OnReleaseDrag;
    }

    void OnDisable()
    {
        Gesture.onDraggingE -= OnDragItems;
        Gesture.onDraggingEndE -= OnReleaseDrag;
    }

    void OnDragItems(DragInfo dragInfo)
    {
        if (itemsCount > maxItems)
        {
            // The row moves by the drag's x delta scaled by frame time, then its local x is
            // clamped between topBound and 0.2.
            itemParent.Translate(new Vector3(dragInfo.delta.x, 0f, 0f) * Time.deltaTime);
            itemParent.transform.localPosition = new Vector3(Mathf.Clamp(itemParent.transform.localPosition.x, topBound, 0.2f),
                itemParent.transform.localPosition.y, itemParent.transform.localPosition.z);
        }
    }

    void OnReleaseDrag(DragInfo dragInfo)
    {
    }

    void ScrollTo(GameObject go, Vector3 target)
    {
        // Tweens the object to the target in local space over 0.3 seconds with spring easing.
        iTween.MoveTo(go, iTween.Hash("position", target, "islocal", true, "time", .3f, "easetype", "spring"));
    }

    public void ResetCount(int count)
    {
        itemsCount = count;
        // Each item takes 1.7 units. With maxItems 4 and count 10, the bound is 0.2 - 17 + 6.8 =
        // -10.0, so the row can travel 10.2 units, which is six item widths.
        topBound = 0.2f - itemsCount * 1.7f + maxItems * 1.7f;
    }
}
