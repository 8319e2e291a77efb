/*
 * Holds the academy state that the school screens read: recruit costs by tier index, the lit
 * recruit tiers, the captains and sailors from recent recruits, the free diamond count and the
 * chance-bar value. Server replies arrive through the Set and On methods, which replace or extend
 * these fields and refresh the panel. Requests go out through SchoolAction. The Show coroutines
 * wait for the school or captain panel to open before telling it which tab or captain to show, so
 * the panel exists when it is called.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The academy: recruit costs by tier, the lit recruit tiers, the captains just recruited, the
/// free diamond recruits left and the chance bar; it opens the school screens.
/// </summary>
public class SchoolHandler : IHandler
{
    private Player player;
    /// <summary>
    /// Keyed by typeIndex, so a duplicate tier in one reply keeps the last entry.
    /// </summary>
    private Dictionary<byte, CaptainRecruitCostData> recruitCostDic = new Dictionary<byte, CaptainRecruitCostData>();
    private List<CaptainLightenData> lightenDataList = new List<CaptainLightenData>();
    /// <summary>
    /// Replaced on each recruit, so it holds only the latest batch.
    /// </summary>
    private List<Officer> academyCaptainList = new List<Officer>();
    /// <summary>
    /// Sailors are added on every recruit and replaced only by SetEmployedSailors, so the list
    /// grows across recruits until the next full reply.
    /// </summary>
    private List<SailorData> employedSailorList = new List<SailorData>();

    public Officer curCaptain;
    public OfficialPosition manageOfficer = OfficialPosition.Captain;
    public int dimFreeNum;
    /// <summary>
    /// A percentage. SchoolPanel divides it by 100 for the slider.
    /// </summary>
    public int NowSliderValue;

    public HandlerType GetHanderType()
    {
        return HandlerType.School;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    public CaptainRecruitCostData GetCaptainRecruitCostData(byte typeIndex)
    {
        CaptainRecruitCostData data;
        recruitCostDic.TryGetValue(typeIndex, out data);
        return data;
    }

    public void SetRecruitCost(List<CaptainRecruitCostData> list)
    {
        recruitCostDic.Clear();
        foreach (CaptainRecruitCostData data in list)
            recruitCostDic[data.typeIndex] = data;
    }

    public List<CaptainLightenData> GetLightenDataList()
    {
        // The stored list itself, not a copy.
        return lightenDataList;
    }

    public void SetLightenData(List<CaptainLightenData> list)
    {
        lightenDataList = list;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public List<SailorData> GetEmployedSailorList()
    {
        return employedSailorList;
    }

    public void SetEmployedSailors(List<SailorData> list)
    {
        employedSailorList = list;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public List<Officer> GetAcademyCaptainList()
    {
        return academyCaptainList;
    }

    /// <summary>
    /// Captains from the last recruit; they also join the officer list.
    /// </summary>
    public void OnRecruit(List<Officer> captains, List<SailorData> sailors)
    {
        academyCaptainList = captains;
        // Each captain is also registered with the officer handler, so it appears outside the
        // academy too.
        OfficerHandler officerHandler = player.GetHandler(HandlerType.Officer) as OfficerHandler;
        foreach (Officer o in captains)
            officerHandler.AddOfficer(o);
        SailorController sailorController = player.GetHandler(HandlerType.Sailor) as SailorController;
        foreach (SailorData s in sailors)
        {
            // AddNewSailor refreshes the panel once per sailor, and this method refreshes again at
            // the end.
            sailorController.AddNewSailor(s);
            employedSailorList.Add(s);
        }
        // The last captain of the batch becomes the one the detail view opens. An empty batch
        // keeps the previous one.
        if (captains.Count > 0)
            curCaptain = captains[captains.Count - 1];
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public Officer GetCapFromAcademy(int capId)
    {
        // Searches only the latest batch, and an id not in it gives null.
        return academyCaptainList.Find(o => o.id == capId);
    }

    /// <summary>
    /// The school opens with the level its open setting names.
    /// </summary>
    public bool CheckOpenSchool()
    {
        ConstructionOpenInfo info = ConstructionPool.GetOpenInfo((int)BuildingType.CAPTAINSCHOOL);
        // With no open setting for the school building, the school counts as open. Otherwise the
        // player's level must be at least the setting's lv, so level 10 opens a school set to 10.
        return info == null || player.level >= info.lv;
    }

    public void ApplyRecruitCost()
    {
        SchoolAction.GetInstance().ApplyRecruitCost();
    }

    public void ApplyLeightenPosition()
    {
        SchoolAction.GetInstance().ApplyLeightenPosition();
    }

    public void ApplyEmployedSailors()
    {
        SchoolAction.GetInstance().ApplyEmployedSailors();
    }

    public void ApplySpecialRecruit(byte recruitType)
    {
        SchoolAction.GetInstance().ApplySpecialRecruit(recruitType);
    }

    public IEnumerator ShowCaptainPanel()
    {
        // The tab is chosen only after the panel coroutine ends, when SchoolPanel.GetInstance
        // returns the opened panel.
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, true, false));
        SchoolPanel panel = SchoolPanel.GetInstance();
        if (panel != null)
            panel.OnCheckCaptains();
    }

    public IEnumerator ShowSailorPanel()
    {
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, true, false));
        SchoolPanel panel = SchoolPanel.GetInstance();
        if (panel != null)
            panel.OnCheckSailors();
    }

    // The "Active" openings come from activity and mission links and keep the current window.
    public IEnumerator ShowCaptainPanelActive()
    {
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, false, false));
        SchoolPanel panel = SchoolPanel.GetInstance();
        if (panel != null)
            panel.OnCheckCaptains();
    }

    public IEnumerator ShowSailorPanelActive()
    {
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, false, false));
        SchoolPanel panel = SchoolPanel.GetInstance();
        if (panel != null)
            panel.OnCheckSailors();
    }

    /// <summary>
    /// Opens the captain tab on the diamond recruit.
    /// </summary>
    public IEnumerator ShowCaptainPanelActiveShop()
    {
        // The tab opening runs to the end first, so the special tier is shown on a panel that
        // exists.
        yield return GameManager.GetInstance().StartCoroutine(ShowCaptainPanelActive());
        SchoolPanel panel = SchoolPanel.GetInstance();
        if (panel != null)
            panel.ShowSpecialRecruit();
    }

    /// <summary>
    /// Opens the captain management screen on curCaptain.
    /// </summary>
    public IEnumerator ShowForOneCaptainDetail()
    {
        // Set before the panel opens, so the panel sees the captain role from its first refresh.
        manageOfficer = OfficialPosition.Captain;
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ManagCaptainSailorPanel, false, false));
        ManagCaptainSailorPanel panel = ManagCaptainSailorPanel.GetInstance();
        // Nothing is shown if no recruit has set a captain yet.
        if (panel != null && curCaptain != null)
            panel.ShowDetail(curCaptain);
    }
}
