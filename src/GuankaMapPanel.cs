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
    public GuankaLevel curLevel = GuankaLevel.Normal;

    public static GuankaMapPanel GetInstance()
    {
        return instance;
    }

    public override IEnumerator Init()
    {
        instance = this;
        yield return GameManager.GetInstance().StartCoroutine(base.Init());
    }

    public override void Refresh()
    {
        base.Refresh();
        GuankaController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        labMapName.text = controller.CurrentMapInfo != null ? controller.CurrentMapInfo.name : string.Empty;
        labStar.text = controller.GetGuankaStar().ToString();
        normalToggle.value = curLevel == GuankaLevel.Normal;
        hardToggle.value = curLevel != GuankaLevel.Normal;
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
