/*
 * Turns touch input into events about objects hit by a physics raycast from Camera.main. With one
 * finger it raycasts when the touch begins, remembers the hit as lastTouchTarget, and reports
 * began, moved with the touch delta, and ended against it. In the same branch, mouse button 0 down
 * and up drive clicks: onClick fires when release is within maxClickDistance of the press. With
 * two fingers it raycasts when either finger begins, and reports double-touch began, moved with
 * the midpoint, and ended. Every ray is cast from Input.mousePosition, not from a touch position.
 */
using UnityEngine;





public class TouchManager : MonoBehaviour

{

    public delegate void VoidDelegate(GameObject go);

    public delegate void VectorDelegate(GameObject go, Vector2 delta);



    public event VoidDelegate onTouchBegan, onTouchEnded, onClick;

    public event VectorDelegate onTouchMoved;

    public event VoidDelegate onDoubleTouchBegan, onDoubleTouchEnded;

    public event VectorDelegate onDoubleTouchMoved;



    public GameObject lastClickTarget;

    public float lastClickTime;

    public Vector3 lastClickPos;





    public GameObject lastTouchTarget;

    public Vector3 lastTouchPos;



    public GameObject lastDoubleTouchTarget;





    /// <summary>
    /// Compared against the screen-space distance between press and release, so the unit is pixels:
    /// a tap may drift as far as the engine's usual drag threshold.
    /// </summary>
    public float maxClickDistance = 10f;

    public float maxDoubleClickThreshold = 0.25f;

    /// <summary>
    /// Raycast length in world units; objects beyond it are not hit.
    /// </summary>
    public float maxHitDistance = 100f;

    public float minTouchDistance = 0.15f;



    void Start()

    {



    }



    void Update()

    {

        // Any touch count other than one or two fires nothing.
        if (Input.touchCount == 0)

        {

            return;

        }

        if (Input.touchCount == 1)

        {

            RaycastHit hitInfo1;

            Ray ray2;

            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)

            {

                if (Camera.main == null) return;

                // Unity by default simulates the mouse from touches, which is how
                // Input.mousePosition follows the finger here.
                ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);

                if (Camera.main == null) return;

                // On a miss, lastTouchTarget keeps the previous hit, and later Moved and Ended
                // events still report that object.
                if (Physics.Raycast(ray2, out hitInfo1, maxHitDistance))
                {

                    lastTouchTarget = hitInfo1.transform.gameObject;

                    lastTouchPos = Input.mousePosition;



                    if (onTouchBegan != null)

                        onTouchBegan(lastTouchTarget);

                }



            }

            else if (touch.phase == TouchPhase.Moved)
            {

                // The delta is this frame's finger movement in screen pixels.
                if (onTouchMoved != null)
                    onTouchMoved(lastTouchTarget, touch.deltaPosition);

            }

            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {

                if (onTouchEnded != null)
                    onTouchEnded(lastTouchTarget);
            }



            // These mouse checks run whatever the touch phase is, but only while exactly one touch
            // is down.
            if (Input.GetMouseButtonDown(0))
            {

                RaycastHit hitInfo2;
                Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);

                if (Camera.main == null) return;

                if (Physics.Raycast(ray1, out hitInfo2, maxHitDistance))
                {
                    lastClickTarget = hitInfo2.transform.gameObject;
                    lastClickPos = Input.mousePosition;
                }



            }
            else if (Input.GetMouseButtonUp(0))
            {
                // Example: a press at (100,100) and a release at (106,108) are exactly 10 apart,
                // which is not below 10, so no click fires.
                if ((Vector3.Distance(Input.mousePosition, lastClickPos) < maxClickDistance))
                {

                    // If this press hit nothing, the click reports the target of an earlier press.
                    if (onClick != null)
                        onClick(lastClickTarget);

                }
            }



        }



        if (Input.touchCount == 2)
        {

            Touch t1 = Input.touches[0];

            Touch t2 = Input.touches[1];



            // Either finger beginning counts, so adding a second finger to a held one fires began.
            if (t1.phase == TouchPhase.Began || t2.phase == TouchPhase.Began)
            {

                RaycastHit hitInfo;

                Ray ray;

                if (Camera.main == null) return;

                ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                if (Camera.main == null) return;

                if (Physics.Raycast(ray, out hitInfo, maxHitDistance))
                {
                    lastDoubleTouchTarget = hitInfo.transform.gameObject;



                    if (onDoubleTouchBegan != null)
                        onDoubleTouchBegan(lastDoubleTouchTarget);
                }





            }

            // Both fingers must move in the same frame. The midpoint is a screen position, not a
            // delta: (100,200) and (300,400) give (200,300).
            if (t1.phase == TouchPhase.Moved && t2.phase == TouchPhase.Moved)
            {



                Vector2 p1 = t1.position;

                Vector2 p2 = t2.position;

                Vector2 center = (p1 + p2) / 2;



                if (onDoubleTouchMoved != null)
                    onDoubleTouchMoved(lastDoubleTouchTarget, center);

            }

            // Lifting either finger ends the gesture.
            if (t1.phase == TouchPhase.Ended || t1.phase == TouchPhase.Canceled
                || t2.phase == TouchPhase.Ended || t2.phase == TouchPhase.Canceled)
            {

                if (onDoubleTouchEnded != null)
                    onDoubleTouchEnded(lastDoubleTouchTarget);



            }

        }





    }





}
