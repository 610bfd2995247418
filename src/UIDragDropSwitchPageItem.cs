/*
 * Makes an item draggable to switch pages. When a drag starts, the item clones itself under the
 * same parent and hides its own first child, and the clone then follows the touch. On release, the
 * clone's movement along the restricted axis is compared with its collider size. A short move
 * tweens it back over 0.2s. A longer move tweens it to a fixed point and raises EN_MOVE_SUCCESS.
 * When either tween ends, the original's first child is shown again and the clone is destroyed.
 * mTouchID ties the drag events to one touch, and int.MinValue means no drag is in progress.
 */
using UnityEngine;

/// <summary>
/// This script, when attached to an object along with the UIDragDropContainer, will make it draggable.
/// item换页方法
/// </summary>

public class UIDragDropSwitchPageItem : MonoBehaviour
{
    /// <summary>
    /// Sets which direction a drag must mainly go before it can start, and which axis is measured
    /// on release.
    /// </summary>
    public enum Restriction
    {
        None,
        HorizontalLeft,
        HorizontalRight,
        VerticalUp,
        VerticalDown
    }

    /// <summary>
    /// Specify whether to require the object to be pressed at least 0.5 seconds before it can be dragged.
    /// </summary>
    public bool pressAndHold;

    /// <summary>
    /// Restricts dragging to be horizontal or vertical.
    /// </summary>
    public Restriction restriction;

    // Cached values
    protected int mTouchID = int.MinValue;
    /// <summary>
    /// Start position that is cached in Start. For the clone this is the position copied from the
    /// original, so it is both the drag origin and the target of the snap-back tween.
    /// </summary>
    protected Vector3 mLocalPos;
    protected Transform mTrans;
    protected GameObject mGo;
    protected Transform mParent;
    protected BoxCollider mBoxCollider;
    protected UIRoot mRoot;
    protected float mPressTime = 0f;
    private static Transform clonePreant = null;
    /// <summary>
    /// The original item this clone was made from.
    /// </summary>
    private Transform mOriginal = null;

    /// <summary>
    /// Cache the transform.
    /// </summary>

    protected virtual void Start()
    {
        mTrans = transform;
        mGo = gameObject;
        mLocalPos = mTrans.localPosition;
        mParent = mTrans.parent;
        mBoxCollider = mTrans.GetComponent<BoxCollider>();
    }

    /// <summary>
    /// Press event, used to detect pressAndHold.
    /// </summary>

    void OnPress(bool isPressed) { if (isPressed) mPressTime = RealTime.time; }

    /// <summary>
    /// Clone the object and immediately begin dragging it.
    /// </summary>

    void OnDragStart()
    {
        // A hidden first child means a clone of this item is already being dragged, so no second
        // clone is made until the first is gone.
        if (!mTrans.GetChild(0).gameObject.activeSelf)
            return;

        if (!enabled || mTouchID != int.MinValue)
            return;

        // With pressAndHold, a drag only starts 0.5s after the press. A press at 1.0 followed by a
        // drag at 1.3 is ignored.
        if (pressAndHold && mPressTime + 0.5f > RealTime.time)
            return;

        if (restriction != Restriction.None)
        {
            if (restriction == Restriction.HorizontalLeft)
            {
                Vector2 totalDelta = UICamera.currentTouch.totalDelta;
                // Needs leftward movement at least as large as the vertical movement. A totalDelta
                // of (-30, 10) passes, and (-5, 10) returns.
                if (-totalDelta.x < Mathf.Abs(totalDelta.y))
                    return;
            }
            else if (restriction == Restriction.HorizontalRight)
            {
                Vector2 totalDelta = UICamera.currentTouch.totalDelta;
                if (totalDelta.x < Mathf.Abs(totalDelta.y))
                    return;
            }
            else if (restriction == Restriction.VerticalUp)
            {
                Vector2 totalDelta = UICamera.currentTouch.totalDelta;
                if (totalDelta.y < Mathf.Abs(totalDelta.x))
                    return;
            }
            else if (restriction == Restriction.VerticalDown)
            {
                Vector2 totalDelta = UICamera.currentTouch.totalDelta;
                if (-totalDelta.y < Mathf.Abs(totalDelta.x))
                    return;
            }
        }

        // The clone copies the whole object, including this script. It loses its
        // UISwitchPageContents and gets its own UIPanel, so it draws apart from the list.
        GameObject go = NGUITools.AddChild(mTrans.parent.gameObject, mGo);
        DestroyImmediate(go.GetComponent<UISwitchPageContents>());
        clonePreant = mGo.transform;
        go.AddComponent<UIPanel>();
        go.transform.localPosition = mTrans.localPosition;
        go.transform.localRotation = mTrans.localRotation;
        go.transform.localScale = mTrans.localScale;

        UIButtonColor bc = go.GetComponent<UIButtonColor>();

        if (bc != null)
        {
            bc.defaultColor = GetComponent<UIButtonColor>().defaultColor;
        }
        // The original is released, and the touch is pointed at the clone so that later OnDrag and
        // OnDragEnd calls reach the clone.
        UICamera.Notify(UICamera.currentTouch.pressed, "OnPress", false);

        UICamera.currentTouch.pressed = go;
        UICamera.currentTouch.dragged = go;

        UIDragDropSwitchPageItem item = go.GetComponent<UIDragDropSwitchPageItem>();
        item.mOriginal = mTrans;
        // Start is called by hand so the clone caches its transform, collider and start position
        // now, before OnDragDropStart uses them.
        item.Start();
        item.OnDragDropStart();
        mTrans.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Drag the object along the surface of the specified UIDragDropRoot.
    /// </summary>

    void OnDrag(Vector2 delta)
    {
        if (!enabled || mTouchID != UICamera.currentTouchID) return;
        // The pixel delta is scaled by the root's pixelSizeAdjustment so the clone tracks the
        // finger in local units.
        OnDragDropMove(delta * mRoot.pixelSizeAdjustment);
    }

    /// <summary>
    /// Drop the item into the specified surface.
    /// </summary>

    void OnDragEnd()
    {
        if (!enabled || mTouchID != UICamera.currentTouchID) return;
        OnDragDropRelease(UICamera.hoveredObject);
    }

    /// <summary>
    /// Begin dragging the item.
    /// </summary>

    protected virtual void OnDragDropStart()
    {
        // The dragged clone's collider is switched off so the clone itself is not hit by UI
        // raycasts while it moves.
        if (mBoxCollider != null) mBoxCollider.enabled = false;

        mTouchID = UICamera.currentTouchID;
        mRoot = NGUITools.FindInParents<UIRoot>(mParent.gameObject);

        Vector3 v = mTrans.localPosition;
        // z is flattened to 0 while dragging.
        v.z = 0f;
        mTrans.localPosition = v;
    }

    /// <summary>
    /// Adjust the dragged object's position.
    /// </summary>

    protected virtual void OnDragDropMove(Vector3 delta)
    {
        mTrans.localPosition += delta;
    }

    /// <summary>
    /// Drop the dragged object into the specified container.
    /// </summary>

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        mTouchID = int.MinValue;

        // With no restriction, every release counts as a successful move.
        if (restriction != Restriction.None)
        {
            if (restriction == Restriction.HorizontalLeft || restriction == Restriction.HorizontalRight)
            {
                // Movement up to the collider width snaps back. With a width of 100, a move of 80
                // returns and a move of 120 succeeds. The collider must exist here.
                if (Mathf.Abs(mLocalPos.x - mTrans.localPosition.x) <= mBoxCollider.size.x)
                {
                    PlayTween(false);
                    return;
                }
            }
            else if (restriction == Restriction.VerticalUp || restriction == Restriction.VerticalDown)
            {
                if (Mathf.Abs(mLocalPos.y - mTrans.localPosition.y) <= mBoxCollider.size.y)
                {
                    PlayTween(false);
                    return;
                }
            }
        }

        PlayTween(true);
    }

    private void PlayTween(bool isMoveSuccess)
    {
        System.Action<bool> onUpdate;
        if (isMoveSuccess == false)
        {
            TweenPosition tweenposition = TweenPosition.Begin(mGo, 0.2f, mLocalPos);
            onUpdate = (finished) =>
            {
                // onUpdate runs on every tween update, but it only acts when the tween reports
                // that it is finished.
                if (finished == false) return;
                if (mBoxCollider != null) mBoxCollider.enabled = true;
                mOriginal.GetChild(0).gameObject.SetActive(true);
                Destroy(mGo);
            };
            tweenposition.onUpdate = onUpdate;
        }
        else
        {
            // A successful move always tweens to the fixed local point (240, 360, 0) before the
            // event is raised.
            TweenPosition tweenposition = TweenPosition.Begin(mGo, 0.2f, new Vector3(240f, 360f, 0));
            onUpdate = (finished) =>
            {
                if (finished == false) return;
                if (mBoxCollider != null) mBoxCollider.enabled = true;
                mOriginal.GetChild(0).gameObject.SetActive(true);
                CSystemEventManager.Invoke(ESystemEventType.EN_MOVE_SUCCESS, null);
                Destroy(mGo);
            };
            tweenposition.onUpdate = onUpdate;
        }
    }
}
