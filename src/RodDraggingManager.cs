/*
 * Scrolls a list of items and a matching navigation bar vertically while a drag gesture runs.
 * RefreshData stores the item count and derives the scroll limits, and the drag handler moves and
 * clamps both transforms, so RefreshData must run before dragging is bounded correctly. Enabling
 * subscribes to the gesture events and restores the starting positions recorded in Awake, and
 * disabling unsubscribes so handlers do not pile up.
 */
using UnityEngine;
using UnityEngine.UI;

public class RodDraggingManager : MonoBehaviour {
    public Transform itemParent;

    private float topBound;
    public float bottomBound;
    public int itemsDivider;
    public float itemLength;

    private float differ;

    public float zPos;

    public int maxItems;

    public int rowPerPage;

    private int itemsCount;

    private Vector3 itemInitPos;

    public Transform navigationBar;
    private Vector3 barInitPos;

    void Awake() {
        itemInitPos = itemParent.transform.localPosition;
        barInitPos = navigationBar.transform.localPosition;
    }

    void OnEnable() {
        Gesture.onDraggingE += OnDragItems;
        Gesture.onDraggingEndE += OnReleaseDrag;
        ResetPosition();
    }

    void OnDisable() {        
        Gesture.onDraggingE -= OnDragItems;
        Gesture.onDraggingEndE -= OnReleaseDrag;
    }

    void OnDragItems(DragInfo dragInfo) {
        // Lists that fit within maxItems do not scroll at all.
        if (itemsCount > maxItems) {
            itemParent.Translate(new Vector3(0, dragInfo.delta.y, 0) * Time.deltaTime);
            // The bar moves by the drag delta divided by differ; when topBound exceeds
            // bottomBound, differ is negative and the bar moves opposite to the items.
            float deltaInc = (dragInfo.delta.y / differ) * 5.65f;
            navigationBar.Translate(new Vector3(0, deltaInc, 0) * Time.deltaTime);

			itemParent.transform.localPosition = new Vector3(itemParent.transform.localPosition.x, Mathf.Clamp(itemParent.transform.localPosition.y, -bottomBound, topBound), itemParent.transform.localPosition.z);
			navigationBar.transform.localPosition = new Vector3(navigationBar.transform.localPosition.x, Mathf.Clamp(navigationBar.transform.localPosition.y, -2f, 3.65f), navigationBar.transform.localPosition.z);
        }
    }

    void OnReleaseDrag(DragInfo dragInfo) {
    }

    void ScrollTo(GameObject go, Vector3 target) {
        Debug.Log("Scroll to " + target);
        iTween.MoveTo(go, iTween.Hash("position", target, "islocal", true, "time", 0.3f, "easetype", "spring", "oncomplete" , "OnScrollComplete" , "oncompletetarget" , gameObject));
    }

    void ResetPosition() {
        itemParent.transform.localPosition = itemInitPos;
        navigationBar.transform.localPosition = barInitPos;
    }

    public void RefreshData(int count) {
        itemsCount = count;

        // Rows are the item count divided by itemsDivider, rounded up. Example: 7 items,
        // itemsDivider 2, itemLength 180, rowPerPage 3 and bottomBound 0 give 4 rows, topBound 180
        // and differ -180.
        int divider = itemsCount / itemsDivider; //floor result
        if ((itemsCount % itemsDivider) > 0) { //if there is remainder in the division
            divider += 1;
        }
        topBound = bottomBound + ((divider * itemLength) - (rowPerPage * itemLength));
        differ = bottomBound - topBound;
        Debug.Log("Bottom bound = " + bottomBound + " top bound " + topBound);
        Debug.Log("Item row = " + divider);
    }
}
