// Stand-in for NGUI: UIGrid, UITable, UIWrapContent (children laid out in order).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    // Items per row; 0 puts them all on one row.
    public int maxPerLine;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;

    public List<Transform> GetChildList()
    {
        return NGUITools.GetChildren(transform, hideInactive, sorted);
    }

    protected virtual void Start() { Reposition(); }

    protected virtual void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    public virtual void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            list[i].localPosition = new Vector3(x * cellWidth, -y * cellHeight, list[i].localPosition.z);
        }
    }
}

public class UITable : MonoBehaviour
{
    // Items per row; 0 puts them all on one row.
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;

    public List<Transform> GetChildList()
    {
        return NGUITools.GetChildren(transform, hideInactive, sorted);
    }

    protected virtual void Start() { Reposition(); }

    protected virtual void LateUpdate()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    // Each row is as tall as its tallest child and each column as wide as its widest one.
    public virtual void Reposition()
    {
        List<Transform> list = GetChildList();
        int cols = columns > 0 ? columns : Mathf.Max(1, list.Count);
        int rows = (list.Count + cols - 1) / cols;
        Bounds[] b = new Bounds[list.Count];
        float[] colX = new float[cols + 1];
        float[] rowY = new float[rows + 1];
        for (int i = 0; i < list.Count; i++)
        {
            b[i] = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
            int c = i % cols, r = i / cols;
            colX[c + 1] = Mathf.Max(colX[c + 1], b[i].size.x + padding.x * 2f);
            rowY[r + 1] = Mathf.Max(rowY[r + 1], b[i].size.y + padding.y * 2f);
        }
        for (int c = 0; c < cols; c++) colX[c + 1] += colX[c];
        for (int r = 0; r < rows; r++) rowY[r + 1] += rowY[r];
        for (int i = 0; i < list.Count; i++)
        {
            int c = i % cols, r = i / cols;
            float x = colX[c] + padding.x - b[i].min.x;
            float y = -rowY[r] - padding.y - b[i].max.y;
            list[i].localPosition = new Vector3(x, y, list[i].localPosition.z);
        }
    }
}

// A list that recycles a few children: a child that scrolls out of view at one end is moved to
// the other and given the data row it now stands for.
public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    // Hides children that are out of the panel's view.
    public bool cullContent = true;
    // Row range; equal values mean no limit.
    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;

    protected List<Transform> mChildren = new List<Transform>();
    protected bool mHorizontal;

    // Lays the children out by itemSize in name order, then wraps them.
    protected virtual void Start()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        mHorizontal = sv != null && sv.movement == UIScrollView.Movement.Horizontal;
        mChildren = NGUITools.GetChildren(transform, false, true);
        for (int i = 0; i < mChildren.Count; i++)
        {
            Vector3 p = mChildren[i].localPosition;
            mChildren[i].localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, p.z) : new Vector3(0f, -i * itemSize, p.z);
        }
        WrapContent();
    }

    public virtual void WrapContent()
    {
        float extents = itemSize * mChildren.Count * 0.5f;
        float center = 0f, view = 0f;
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel != null)
        {
            // The view's centre, in this object's space.
            Vector3 offset = NGUIMath.OffsetIn(panel.transform, transform);
            Vector4 clip = panel.baseClipRegion;
            center = mHorizontal ? clip.x + panel.clipOffset.x - offset.x : clip.y + panel.clipOffset.y - offset.y;
            view = (mHorizontal ? clip.z : clip.w) * 0.5f;
        }
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            if (t == null) continue;
            Vector3 p = t.localPosition;
            float pos = mHorizontal ? p.x : p.y;
            float d = pos - center;
            if (d < -extents) pos += extents * 2f;
            else if (d > extents) pos -= extents * 2f;
            int realIndex = Mathf.RoundToInt(pos / itemSize);
            if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
            {
                t.localPosition = mHorizontal ? new Vector3(pos, p.y, p.z) : new Vector3(p.x, pos, p.z);
                UpdateItem(t, i);
            }
            if (cullContent && view > 0f)
                NGUITools.SetActive(t.gameObject, Mathf.Abs(pos - center) < view + itemSize);
        }
    }

    protected virtual void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem == null) return;
        Vector3 p = item.localPosition;
        int realIndex = Mathf.RoundToInt((mHorizontal ? p.x : p.y) / itemSize);
        onInitializeItem(item.gameObject, index, realIndex);
    }
}
