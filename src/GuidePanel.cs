/*
 * Shows one guide step. Show sets the step text, starts the step's plot dialogue if it has one,
 * and finds the target button by panel name and child path. With a target, a ring follows it, the
 * guide controller is told which button was sent, and a one-shot click handler advances the
 * current guide unless the controller is waiting for a message. Dialogue lines advance through the
 * next button, and once the last line is passed the current guide also moves to its next step.
 * Awake sets the static instance, and it is cleared on destroy.
 */
using System.Collections.Generic;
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
    public UILabel nameLabel;
    public UISprite npcSprite;
    public GameObject btnNext;
    private List<DialogueInfo> lines;
    private int line;
    public GameObject target { get; private set; }

    public static GuidePanel GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        UIEventListener.Get(btnNext).onClick = delegate { NextLine(); };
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
        // A plot id of 0 means the step has no dialogue.
        PlotInfo plot = info != null && info.plot != 0 ? PlotPool.GetInfo(info.plot, 1) : null;
        lines = plot != null ? plot.Dialogue_List : null;
        line = 0;
        ShowLine();
        GameObject panel = GameObject.Find(panelName);
        // A button name of "0" means the step points at no button, which hides the ring.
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
        // The ring gets the guide_hand sprite only when it has no sprite yet, so a sprite set on
        // the prefab is kept.
        if (Ring.GetComponent<UISprite>() == null)
            Ring.AddComponent<UISprite>().spriteName = "guide_hand";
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
        // Removing before adding stops a repeated Show on the same button from registering the
        // handler twice, which would advance the guide twice per click.
        listener.onClick -= OnTargetClick;
        listener.onClick += OnTargetClick;
    }

    /// <summary>
    /// A plot step shows its dialogue a line at a time; past the last line the guide moves on.
    /// </summary>
    private void ShowLine()
    {
        bool talking = lines != null && line < lines.Count;
        nameLabel.gameObject.SetActive(talking);
        npcSprite.gameObject.SetActive(talking);
        btnNext.SetActive(talking);
        if (!talking)
            return;
        DialogueInfo d = lines[line];
        // The wildcard name or {defaultName} stands for the player and is shown with the player's
        // name and the player_icon sprite.
        bool mine = d.Name == PlotPool.WILD_CARD[0] || d.Name == "{defaultName}";
        nameLabel.text = mine ? GameManager.GetInstance().GetPlayer().name : d.Name;
        npcSprite.spriteName = mine ? "player_icon" : d.npcImage;
        textLabel.text = d.Words;
    }

    public void NextLine()
    {
        if (lines == null)
            return;
        line++;
        ShowLine();
        if (line >= lines.Count)
        {
            lines = null;
            GuideController guide = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
            if (guide.CurGuide != null)
                guide.CurGuide.DoNextStep();
        }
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
