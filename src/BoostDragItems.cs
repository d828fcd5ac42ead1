/*
 * Scrolls a list vertically by following drag gestures. It subscribes to the gesture events in
 * OnEnable and unsubscribes in OnDisable, so a hidden list does not move.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostDragItems : MonoBehaviour
{

    public Transform itemParent;

    public float bottomBound;
    public float topBound;

    private void OnEnable()
    {
        Gesture.onDraggingE += OnDragItems;
        Gesture.onDraggingEndE += OnReleaseDrag;
    }

    private void OnDisable()
    {
        Gesture.onDraggingE -= OnDragItems;
        Gesture.onDraggingEndE -= OnReleaseDrag;
    }

    private void OnDragItems(DragInfo dragInfo)
    {
        itemParent.Translate(new Vector3(0, dragInfo.delta.y, 0) * Time.deltaTime);
        // Moves by the drag's vertical delta scaled by frame time, then clamps local y into
        // bottomBound..topBound; with bounds 0 and 500, a y that reaches 520 is pulled back to
        // 500.
        itemParent.transform.localPosition = new Vector3(itemParent.transform.localPosition.x, Mathf.Clamp(itemParent.transform.localPosition.y, bottomBound, topBound), itemParent.transform.localPosition.z);
    }

    private void OnReleaseDrag(DragInfo dragInfo)
    {

    }

    private void ScrollTo(GameObject go, Vector3 target)
    {
        // scroll to
        iTween.MoveTo(go, iTween.Hash("position", target, "islocal", true, "time", 0.3f, "easetype", "spring"));
    }
}
