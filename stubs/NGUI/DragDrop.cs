// Stand-in for NGUI: UIDragDropItem.
using UnityEngine;

// An item that can be dragged out of its list and dropped on another object.
public class UIDragDropItem : MonoBehaviour
{
    public bool cloneOnDrag;
    public bool interactable = true;
    // Set on a clone made for a drag, with the object it was made from.
    public bool isCloneObj;
    public GameObject orgGameObject;

    protected Transform mParent;
    protected UICamera.MouseOrTouch mTouch;
    protected bool mPressed;
    protected bool mDragging;

    protected virtual void Start() { mParent = transform.parent; }

    protected virtual void OnPress(bool isPressed)
    {
        if (!interactable) return;
        mPressed = isPressed;
        if (isPressed) mTouch = UICamera.currentTouch;
    }

    protected virtual void OnDragStart()
    {
        if (!interactable || !enabled || mTouch != UICamera.currentTouch) return;
        StartDragging();
    }

    // With cloneOnDrag a copy is dragged and the original stays in place.
    public virtual void StartDragging()
    {
        if (!interactable || mDragging) return;
        if (cloneOnDrag)
        {
            mPressed = false;
            GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
            item.mTouch = mTouch;
            item.mPressed = true;
            item.mDragging = true;
            item.isCloneObj = true;
            item.orgGameObject = gameObject;
            item.Start();
            item.OnDragDropStart();
            mTouch = null;
        }
        else
        {
            mDragging = true;
            OnDragDropStart();
        }
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (!interactable || !mDragging || !enabled || mTouch != UICamera.currentTouch) return;
        transform.localPosition = transform.localPosition + new Vector3(delta.x, delta.y, 0f);
    }

    protected virtual void OnDragEnd()
    {
        if (!interactable || !enabled || mTouch != UICamera.currentTouch) return;
        StopDragging(UICamera.hoveredObject);
    }

    public void StopDragging(GameObject go)
    {
        if (!mDragging) return;
        mDragging = false;
        OnDragDropRelease(go);
    }

    // While dragged, the item no longer scrolls its list.
    protected virtual void OnDragDropStart()
    {
        UIDragScrollView sv = GetComponent<UIDragScrollView>();
        if (sv != null) sv.enabled = false;
    }

    // Tells the surface, then removes a clone or puts the original back in its list.
    protected virtual void OnDragDropRelease(GameObject surface)
    {
        if (surface != null) surface.SendMessage("OnDrop", gameObject, SendMessageOptions.DontRequireReceiver);
        if (isCloneObj)
        {
            NGUITools.Destroy(gameObject);
            return;
        }
        if (mParent != null && transform.parent != mParent) transform.parent = mParent;
        UIDragScrollView sv = GetComponent<UIDragScrollView>();
        if (sv != null) sv.enabled = true;
        if (mParent != null)
        {
            UIGrid grid = mParent.GetComponent<UIGrid>();
            if (grid != null) grid.Reposition();
            UITable table = mParent.GetComponent<UITable>();
            if (table != null) table.Reposition();
        }
    }
}
