/// <summary>
/// The player's state of one institute project: its current row (infoId), and the countdown of
/// a research in progress (isResearching) or queued (isWaiting).
/// </summary>
public class ProjectData
{
    public ushort infoId;
    public bool isResearching;
    public bool isWaiting;
    public MyTime surplusSecond = new MyTime();

    public ProjectInfo projectInfo
    {
        // Looked up in InstitutePool on every access; null when infoId has no row.
        get { return InstitutePool.GetProjectInfoById(infoId); }
    }

    public bool isMaxLevel
    {
        // Max level means the current row's nextLevelId has no row of its own. A project with no
        // current row never counts as max.
        get { return projectInfo != null && InstitutePool.GetProjectInfoById(projectInfo.nextLevelId) == null; }
    }

    private InstituteController instituteController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController; }
    }

    /// <summary>
    /// The main base level, prestige and parent projects' levels are all met.
    /// </summary>
    public bool IsResearchAllowed
    {
        get
        {
            ProjectInfo info = projectInfo;
            if (info == null || isMaxLevel)
                return false;
            Player player = GameManager.GetInstance().GetPlayer();
            ConstructionController buildings = player.GetHandler(HandlerType.BUILDING) as ConstructionController;
            Construction mainBase = buildings.GetBuilding((int)BuildingType.MAINBASE);
            // A missing main base, or one without building info, counts as level 0. Any project
            // needing a main base level above 0 is then refused.
            int mainBaseLv = mainBase != null && mainBase.GetBuildingInfo() != null ? mainBase.GetBuildingInfo().level : 0;
            if (mainBaseLv < info.mainBaseLv || player.prestige < info.needPrestige)
                return false;
            // Each parent type must reach the level its tree row asks for this type. If parent 2's
            // tree requires level 3 for info.type, parent 2 at level 2 blocks research.
            foreach (byte parentType in instituteController.GetParentTypeList(info.type))
            {
                ProjectData parent = instituteController.GetProjectDataType(parentType);
                ProjectTreeInfo tree = InstitutePool.GetProjectTreeInfo(parentType);
                // A missing parent, parent row or tree blocks research instead of being skipped.
                if (parent == null || parent.projectInfo == null || tree == null || parent.projectInfo.lv < tree.GetLv(info.type))
                    return false;
            }
            return true;
        }
    }

    public bool IsResourceEnough
    {
        get
        {
            ProjectInfo info = projectInfo;
            if (info == null)
                return false;
            CurrencyController currencyController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
            // Each cost line's restAmount is the amount required by the row. An empty cost list
            // counts as enough.
            foreach (Currency need in info.GetCurrencyList())
            {
                if (currencyController.GetCurrencyAmount(need.type) < need.restAmount)
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Reports the countdown of this project as over.
    /// </summary>
    public void ApplyCompleteResearch()
    {
        // Nothing is reported when infoId has no row.
        if (projectInfo != null)
            instituteController.ApplyCompleteResearch(projectInfo.type, false);
    }
}
