/*
 * Acts as one swipe zone beside a QTA_SPINNING spinner. A swipe is measured from a start point to
 * an end point, taken either from the first touch's Began and Ended phases or from the mouse
 * position when a collider tagged "Mop" enters and leaves this trigger. If the swipe is long
 * enough, it is sorted into one of four directions and mapped through _type to Addpower(1) or
 * Addpower(-1). A clockwise stroke (right on top, down on the right, left on the bottom, up on the
 * left) always gives +1.
 */
using UnityEngine;

public class QTA_SPIN_BOX : MonoBehaviour
{
    private enum InputType
    {
        Swipe_Left,
        Swipe_Right,
        Swipe_Up,
        Swipe_Down,
    }

    public QTA_SPINNING _container;
    public QTA_SPINNING.SPINBOX_TYPE _type;
    /// <summary>
    /// OnStartDrag must record FirstFingerPost before OnDragEnd reads it; the delta is taken
    /// between these two shared fields.
    /// </summary>
    Vector2 FirstFingerPost, LastFingerPost, DeltaMove;
    bool _isCursorEntered;

    void TouchFingerInput()
    {
        // Touch input
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];

            switch (touch.phase)
            {
                case TouchPhase.Began:

                    OnStartDrag(touch.position);
                    break;

                case TouchPhase.Ended:

                    OnDragEnd(touch.position);

                    break;

                   
            }
        }
    }

    void OnStartDrag(Vector2 post)
    {
        FirstFingerPost = post;
    }

    void OnDragEnd(Vector2 post)
    {
        LastFingerPost = post;
        DeltaMove = LastFingerPost - FirstFingerPost;

        // A swipe counts if it covers 10% of the screen width horizontally or 5% of its height
        // vertically; on a 1080-pixel-wide screen, for example, that is 108 pixels sideways.
        if (Mathf.Abs(DeltaMove.x) >= Screen.width * 0.1f || (Mathf.Abs(DeltaMove.y) >= Screen.height * 0.05f))
        {
            // Each side maps directions so that motion around the spinner in the same turning
            // sense gives the same sign; the direction uses the larger axis, whichever axis passed
            // the threshold.
            switch (_type)
            {
                case QTA_SPINNING.SPINBOX_TYPE.TOP:

                    if (CheckSwipeDirection(DeltaMove) == InputType.Swipe_Left)
                    {
                        _container.Addpower(-1);
                    }

                    if (CheckSwipeDirection(DeltaMove) == InputType.Swipe_Right)
                    {
                        _container.Addpower(1);
                    }

                    break;

                case QTA_SPINNING.SPINBOX_TYPE.BOTTOM:

                    if (CheckSwipeDirection(DeltaMove) == InputType.Swipe_Left)
                    {
                        _container.Addpower(1);
                    }

                    if (CheckSwipeDirection(DeltaMove) == InputType.Swipe_Right)
                    {
                        _container.Addpower(-1);
                    }

                    break;

                case QTA_SPINNING.SPINBOX_TYPE.LEFT:

                    if (CheckSwipeDirection(DeltaMove) == InputType.Swipe_Down)
                    {
                        _container.Addpower(-1);
                    }

                    if (CheckSwipeDirection(DeltaMove) == InputType.Swipe_Up)
                    {
                        _container.Addpower(1);
                    }

                    break;

                case QTA_SPINNING.SPINBOX_TYPE.RIGHT:

                    if (CheckSwipeDirection(DeltaMove) == InputType.Swipe_Down)
                    {
                        _container.Addpower(1);
                    }

                    if (CheckSwipeDirection(DeltaMove) == InputType.Swipe_Up)
                    {
                        _container.Addpower(-1);
                    }

                    break;
            }

        }
    }

    void OnTriggerEnter(Collider obj)
    {
        // slice Mop
        if (obj.GetComponent<Collider>().tag == "Mop")
        {
            _isCursorEntered = true;
            // The mouse position at the moment the Mop collider enters becomes the swipe start,
            // and its position on exit becomes the end.
            OnStartDrag(Input.mousePosition);            

            Debug.Log("Collide !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        }
    }

    void OnTriggerExit(Collider obj)
    {
        // slice Mop
        if (obj.GetComponent<Collider>().tag == "Mop")
        {
            _isCursorEntered = false;
            OnDragEnd(Input.mousePosition);

            Debug.Log("Exit xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
        }
    }

    void MouseDragInput()
    {
        // slice Mop
        if (Input.GetKeyDown(KeyCode.Mouse0) && _isCursorEntered)
        {
            
        }

        if (Input.GetKey(KeyCode.Mouse0))
        {
            
        }
    }

    InputType CheckSwipeDirection(Vector2 dir)
    {
        // When both axes move the same distance the vertical branch wins, and a non-positive y
        // reports Swipe_Down.
        if (Mathf.Abs(dir.x) > Mathf.Abs(dir.y))
        {
            if (dir.x > 0)
            {
                return InputType.Swipe_Right;
            }
            else
            {
                return InputType.Swipe_Left;
            }
        }
        else
        {
            if (dir.y > 0)
            {
                return InputType.Swipe_Up;
            }
            else
            {
                return InputType.Swipe_Down;
            }
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        MouseDragInput();
    }
}
