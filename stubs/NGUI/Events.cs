// Stand-in for NGUI: UICamera, UIEventListener, EventDelegate, RealTime.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
        public GameObject last;
        public GameObject current;
        public GameObject pressed;
        public GameObject dragged;
    }

    public static MouseOrTouch currentTouch;
    public static GameObject hoveredObject;

    // Sends an event message to an active object, as the camera does for a touch.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);

    public object parameter;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onPress;
    public BoolDelegate onHover;
    public BoolDelegate onSelect;
    public VectorDelegate onDrag;
    public ObjectDelegate onDrop;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnDrop(GameObject go) { if (onDrop != null) onDrop(gameObject, go); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

// A call to run later: a delegate, or a method (without parameters) named on a target script.
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    [NonSerialized] Callback mCallback;

    public static EventDelegate current;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public void Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return;
        }
        if (target == null || string.IsNullOrEmpty(methodName)) return;
        // This stub finds only a parameterless method by name. NGUI's EventDelegate can also call
        // methods that take parameters.
        MethodInfo m = target.GetType().GetMethod(methodName,
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (m != null) m.Invoke(target, null);
    }

    bool Matches(Callback call)
    {
        return mCallback != null && mCallback.Equals(call);
    }

    /// <summary>
    /// Delegates in this stub always stay in the list after running. NGUI's EventDelegate has a
    /// oneShot flag that removes a delegate once it has run.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        // A copy, since a callback may change the list.
        foreach (EventDelegate del in list.ToArray())
        {
            EventDelegate prev = current;
            current = del;
            del.Execute();
            current = prev;
        }
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback call)
    {
        list.Clear();
        return Add(list, call);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback call)
    {
        foreach (EventDelegate del in list)
            if (del.Matches(call)) return del;
        EventDelegate d = new EventDelegate(call);
        list.Add(d);
        return d;
    }

    public static void Add(List<EventDelegate> list, EventDelegate del)
    {
        if (!list.Contains(del)) list.Add(del);
    }

    public static bool Remove(List<EventDelegate> list, Callback call)
    {
        return list.RemoveAll(d => d.Matches(call)) > 0;
    }
}

public static class RealTime
{
    public static float time { get { return Time.realtimeSinceStartup; } }
}
