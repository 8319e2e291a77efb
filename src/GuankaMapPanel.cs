using System.Collections;
using UnityEngine;

/// <summary>
/// The stage map: the current map's name, the stars won, and a normal or hard tab.
/// </summary>
public class GuankaMapPanel : BasePanel
{
    private static GuankaMapPanel instance;

    public UILabel labMapName;
    public UILabel labStar;
    public UIToggle normalToggle;
    public UIToggle hardToggle;
    public GameObject btnFight;
    public GuankaLevel curLevel = GuankaLevel.Normal;

    public static GuankaMapPanel GetInstance()
    {
        return instance;
    }

    public override IEnumerator Init()
    {
        instance = this;
        UIEventListener.Get(btnFight).onClick = delegate { Fight(); };
        // The two tabs are one group: a tap on either keeps one on.
        normalToggle.group = hardToggle.group = 1160;
        EventDelegate.Add(normalToggle.onChange, delegate { if (UIToggle.current.value) CheckNormal(); });
        EventDelegate.Add(hardToggle.onChange, delegate { if (UIToggle.current.value) CheckHard(); });
        yield return GameManager.GetInstance().StartCoroutine(base.Init());
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().ShowPlayerTitle(false);
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        GuankaController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        // The map Fight() starts: the last stage opened.
        labMapName.text = controller.MapList.Count > 0 ? controller.MapList[controller.MapList.Count - 1].name : string.Empty;
        labStar.text = controller.GetGuankaStar().ToString();
        normalToggle.value = curLevel == GuankaLevel.Normal;
        hardToggle.value = curLevel != GuankaLevel.Normal;
    }

    /// <summary>
    /// Fights the last stage opened.
    /// </summary>
    public void Fight()
    {
        GuankaController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        if (controller.MapList.Count > 0)
            controller.StartGuanka(controller.MapList[controller.MapList.Count - 1].id);
    }

    public void CheckNormal()
    {
        curLevel = GuankaLevel.Normal;
        Refresh();
    }

    public void CheckHard()
    {
        curLevel = GuankaLevel.Hard;
        Refresh();
    }

    public override void Destory()
    {
        instance = null;
        base.Destory();
    }
}
