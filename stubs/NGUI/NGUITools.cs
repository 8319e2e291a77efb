// Stand-in for NGUI: NGUITools, NGUIMath.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    // A new empty child of parent.
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject("GameObject");
        Attach(parent, go);
        return go;
    }

    // A copy of the prefab under parent, at local position zero and scale one.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        Attach(parent, go);
        return go;
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    // A destroyed object leaves its parent at once, so layouts done this frame skip it.
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static void DestroyImmediate(Object obj)
    {
        if (obj != null) Object.DestroyImmediate(obj);
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    // The children of t, optionally only the active ones, optionally sorted by name.
    internal static List<Transform> GetChildren(Transform t, bool activeOnly, bool byName)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (!activeOnly || c.gameObject.activeSelf) list.Add(c);
        }
        if (byName) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }
}

public static class NGUIMath
{
    // The box around the active widgets under t (t's own included), in t's space.
    public static Bounds CalculateRelativeWidgetBounds(Transform t)
    {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        Collect(t, t, ref any, ref min, ref max);
        if (!any) return new Bounds(Vector3.zero, Vector3.zero);
        Bounds b = new Bounds((min + max) * 0.5f, max - min);
        return b;
    }

    static void Collect(Transform root, Transform t, ref bool any, ref Vector3 min, ref Vector3 max)
    {
        UIWidget w = t.GetComponent<UIWidget>();
        if (w != null && w.enabled)
        {
            Vector2 po = w.pivotOffset;
            Vector3 lo = OffsetIn(root, t, new Vector3(-po.x * w.width, -po.y * w.height, 0f));
            Vector3 hi = OffsetIn(root, t, new Vector3((1f - po.x) * w.width, (1f - po.y) * w.height, 0f));
            Vector3 a = Vector3.Min(lo, hi), b = Vector3.Max(lo, hi);
            min = any ? Vector3.Min(min, a) : a;
            max = any ? Vector3.Max(max, b) : b;
            any = true;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (c.gameObject.activeSelf) Collect(root, c, ref any, ref min, ref max);
        }
    }

    // A point of t's space (its origin by default) seen from root, an ancestor of t.
    internal static Vector3 OffsetIn(Transform root, Transform t, Vector3 p = default(Vector3))
    {
        for (; t != null && t != root; t = t.parent)
            p = Vector3.Scale(p, t.localScale) + t.localPosition;
        return p;
    }
}
