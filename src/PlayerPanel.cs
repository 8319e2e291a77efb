using System.Collections;
using UnityEngine;

/// <summary>
/// The main screen over the island.
/// </summary>
public class PlayerPanel : BasePanel
{
    public static PlayerPanel instance;
    public IslandPanel islandPanel;
    public GameObject btnGrowUp;
    public GameObject btnZCG;
    public LimitActivityButtonItem btnActiveRreward;
    public bool IsLookingBuild;
    private bool guideChecked;

    public override IEnumerator Init()
    {
        instance = this;
        UIEventListener.Get(btnGrowUp).onClick = go => OnActivityPage(ActivityController.ActivityPanelType.GrowUp);
        UIEventListener.Get(btnZCG).onClick = go => OnActivityPage(ActivityController.ActivityPanelType.ZCG);
        yield break;
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().ShowPlayerTitle(false);
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        islandPanel.ShowBuildings();
        if (!IsLookingBuild)
            islandPanel.buildItem.gameObject.SetActive(false);
    }

    /// <summary>
    /// Once the server's guide progress is in, the main screen resumes the first unfinished guide.
    /// </summary>
    void Update()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        GuideController guide = player != null ? player.GetHandler(HandlerType.GUIDE) as GuideController : null;
        if (guideChecked || guide == null || !guide.initfinish || GuidePool.GetQueueInfo(0) == null)
            return;
        guideChecked = true;
        AbsGuide next = guide.GetGuideQueue();
        if (next != null)
            guide.DoGuide(next.GetGuideType());
    }

    /// <summary>
    /// The bar building opens the activities.
    /// </summary>
    public void OnActivity()
    {
        PanelManager.GetInstance().ShowPanel(Config.ActivityPanel, false, false);
    }

    /// <summary>
    /// The grow-up events (level, stage star, arena rank and building rewards) or the paid cards and the fund.
    /// </summary>
    public void OnActivityPage(ActivityController.ActivityPanelType type)
    {
        ActivityController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        StartCoroutine(controller.ShowActivityPanel(type, ActivityType.NULL));
    }

    public override void Destory()
    {
        if (instance == this)
            instance = null;
        base.Destory();
    }
}
