using UnityEngine;

/// <summary>
/// The tutorial overlay: the step's text and a ring over the button the step asks for; clicking
/// that button moves the guide on.
/// </summary>
public class GuidePanel : MonoBehaviour
{
    public static GuidePanel instance;

    public UILabel textLabel;
    public GameObject Ring;
    public GameObject target;

    public static GuidePanel GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// buttonName is a path under the panel named panelName (the UI root's child).
    /// </summary>
    public void Show(GuidePool.GuideItemInfo info, int type, string panelName, string buttonName)
    {
        textLabel.text = info != null ? info.text : string.Empty;
        target = null;
        GameObject panel = GameObject.Find(panelName);
        if (panel != null && !buttonName.Equals("0"))
        {
            Transform t = panel.transform.Find(buttonName);
            target = t != null ? t.gameObject : null;
        }
        if (target == null)
        {
            Ring.SetActive(false);
            return;
        }
        Ring.SetActive(true);
        UIFollowTarget follow = Ring.GetComponent<UIFollowTarget>();
        if (follow == null)
        {
            follow = Ring.AddComponent<UIFollowTarget>();
        }
        follow.target = target.transform;
        follow.enabled = true;
        Ring.transform.position = target.transform.position;
        GuideController guide = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
        guide.SendBtn = target;
        UIEventListener listener = UIEventListener.Get(target);
        listener.onClick -= OnTargetClick;
        listener.onClick += OnTargetClick;
    }

    private void OnTargetClick(GameObject go)
    {
        UIEventListener.Get(go).onClick -= OnTargetClick;
        Ring.SetActive(false);
        GuideController guide = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
        AbsGuide cur = guide.CurGuide;
        if (cur != null && !guide.NeedWaitingMsg)
        {
            cur.DoNextStep();
        }
    }
}
