// Stand-in for NGUI: UIButtonColor, UIButton, UIButtonMessage, UIToggle.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;
    [SerializeField] Color mDefaultColor = Color.white;

    // The color the target widget shows when the button is idle.
    public Color defaultColor
    {
        get { return mDefaultColor; }
        set
        {
            mDefaultColor = value;
            UIWidget w = targetWidget;
            if (w != null) w.color = value;
        }
    }

    UIWidget targetWidget
    {
        get { return (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UIWidget>(); }
    }

    protected virtual void Awake()
    {
        UIWidget w = targetWidget;
        if (w != null) mDefaultColor = w.color;
    }
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    [SerializeField] bool mIsEnabled = true;

    public bool isEnabled { get { return mIsEnabled; } set { mIsEnabled = value; } }

    protected virtual void OnClick()
    {
        if (!isEnabled || !enabled) return;
        UIButton prev = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = prev;
    }
}

// Sends a message to a target (or to itself) when clicked.
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        GameObject go = target != null ? target : gameObject;
        go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIToggle : MonoBehaviour
{
    static List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    // Toggles sharing a non-zero group are exclusive: one on clears the others.
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set
        {
            if (mIsActive == value) return;
            mIsActive = value;
            if (value && group != 0)
            {
                foreach (UIToggle t in list.ToArray())
                    if (t != this && t.group == group) t.value = false;
            }
            UIToggle prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    void OnDisable() { list.Remove(this); }

    // A click flips the toggle, except that the checked one of a group stays checked.
    void OnClick()
    {
        if (!enabled) return;
        if (group != 0 && mIsActive) return;
        value = !mIsActive;
    }
}
