// Stand-in for NGUI: UIPanel, UIRoot, UIScrollView, UIDragScrollView, SpringPanel, UIAnchor, UIFollowTarget.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] int mDepth;
    [SerializeField] float mAlpha = 1f;
    [SerializeField] Vector2 mClipOffset = Vector2.zero;
    // Centre (x, y) and size (z, w) of the clipped view, in the panel's space.
    [SerializeField] Vector4 mClipRange = Vector4.zero;

    public int depth { get { return mDepth; } set { mDepth = value; } }
    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
    // The older name of baseClipRegion.
    public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }

    // Nothing is drawn, so there is nothing to rebuild.
    public void Refresh() { }
}

public class UIRoot : MonoBehaviour
{
    // The height of the virtual screen the interface is laid out on.
    public int manualHeight = 720;

    public int activeHeight { get { return manualHeight; } }
}

// Scrolls a clipped panel: the content moves one way and the clip window the other.
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }

    public Movement movement = Movement.Vertical;

    UIPanel mPanel;
    Vector3 mStartPos;
    Vector2 mStartOffset;

    protected virtual void Awake()
    {
        mPanel = GetComponent<UIPanel>();
        mStartPos = transform.localPosition;
        if (mPanel != null) mStartOffset = mPanel.clipOffset;
    }

    public void MoveRelative(Vector3 relative)
    {
        if (movement == Movement.Horizontal) relative.y = 0f;
        else if (movement == Movement.Vertical) relative.x = 0f;
        transform.localPosition = transform.localPosition + new Vector3(relative.x, relative.y, 0f);
        if (mPanel != null) mPanel.clipOffset = mPanel.clipOffset - new Vector2(relative.x, relative.y);
        foreach (UIWrapContent wrap in GetComponentsInChildren<UIWrapContent>())
            wrap.WrapContent();
    }

    // Back to the top of the list, where the view was set up.
    public void ResetPosition()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
        MoveRelative(mStartPos - transform.localPosition);
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    protected virtual void Start()
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (enabled && scrollView != null) scrollView.MoveRelative(delta);
    }
}

// Brings a panel to a target position; here it lands there on the next frame.
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        UIPanel panel = GetComponent<UIPanel>();
        Vector3 d = target - transform.localPosition;
        transform.localPosition = target;
        if (panel != null) panel.clipOffset = panel.clipOffset - new Vector2(d.x, d.y);
        enabled = false;
        if (onFinished != null) onFinished();
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

// Keeps the object on a side of the container's widgets.
public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public GameObject container;
    public Side side = Side.Center;
    public Vector2 pixelOffset = Vector2.zero;
    public bool runOnlyOnce = true;

    void Update()
    {
        if (container == null) return;
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(container.transform);
        float fx = side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft ? 0f
            : side == Side.TopRight || side == Side.Right || side == Side.BottomRight ? 1f : 0.5f;
        float fy = side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight ? 0f
            : side == Side.TopLeft || side == Side.Top || side == Side.TopRight ? 1f : 0.5f;
        Vector3 p = container.transform.position;
        Vector3 s = container.transform.lossyScale;
        transform.position = new Vector3(p.x + Mathf.Lerp(b.min.x, b.max.x, fx) * s.x, p.y + Mathf.Lerp(b.min.y, b.max.y, fy) * s.y, transform.position.z);
        transform.localPosition = transform.localPosition + new Vector3(pixelOffset.x, pixelOffset.y, 0f);
        if (runOnlyOnce) enabled = false;
    }
}

// Keeps a UI object over a 3D target: the target seen by the game camera, placed for the UI camera.
public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
    public Camera gameCamera;
    public Camera uiCamera;
    // Extra height in UI units.
    public float CorrectY;

    void LateUpdate()
    {
        if (target == null || gameCamera == null || uiCamera == null) return;
        Vector3 vp = gameCamera.WorldToViewportPoint(target.position);
        transform.position = uiCamera.ViewportToWorldPoint(vp);
        Vector3 lp = transform.localPosition;
        transform.localPosition = new Vector3(lp.x, lp.y + CorrectY, 0f);
    }
}
