/*
 * Holds share-mission state read by ShareMissionPanel and sends the player to the screen tied to a
 * chosen mission. The panel reads the public counters CurNums, getStatue and getDiaNums, along
 * with the mission list. ShareMissionItem starts getgocurpanel as a coroutine, and it picks a
 * destination from the mission's id or type id. Other handlers are resolved through GameManager on
 * each access.
 */
using System.Collections;
using System.Collections.Generic;

public class ShareMissionController: IHandler
{
    private bool isEnd;
    public bool isOpen;
    public int CurNums;
    public int getStatue;
    public int getDiaNums;
    public static Dictionary<int, int> shareMissionId = new Dictionary<int, int>(); 
    private List<ShareMissionData> sharemissionData = new List<ShareMissionData>();
    private static ShareMissionController instance;
    private Player player;
    private void Start()
    {
         instance = this;
    }
    public HandlerType GetHanderType()
    {
        return HandlerType.ShareMission;
    }
    public void Init(Player oPlayer)
    {
		player = oPlayer;
        isEnd = true;
    }


    /// <summary>
    /// Ids 1 to 3 are checked first, and typeid 21 applies only when the id is none of them; any
    /// other mission does nothing.
    /// </summary>
    public IEnumerator getgocurpanel(ShareMissionInfo info)
    {
        if(info.id == 1)
        { 
        // Waits until the map panel coroutine finishes, so CheckNormal runs on a panel that has
        // been shown.
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.GuankaMapPanel, false, false));   
        GuankaMapPanel.GetInstance().CheckNormal();
        }
        else if (info.id == 2)
        {
            // Building 4 must be opened. Otherwise the notice text from open-info row 4 is shown
            // as a floating tip instead of opening the arena.
            if (buildingController.GetBuilding(4).GetBuildingState() == BuildingState.OPENED)
            {
                arenaController.ApplySeachPlayer();
                arenaController.ApplySelfFleet();
                PanelManager.GetInstance().ShowPanel(Config.ArenaPanel, false, false);
            }
            else
            {
                string str = ConstructionPool.GetOpenInfo(4).notice;
                TipManager.GetInstance().ShowFloatTip(str);
            }
        }
        else if (info.id == 3)
        {
            schoolController.ApplyRecruitCost();
            schoolController.ApplyLeightenPosition();
            schoolController.ApplyEmployedSailors();
            // After the three school requests are sent, the captain panel is shown by a coroutine
            // running on GameManager.
            GameManager.GetInstance().StartCoroutine(schoolController.ShowCaptainPanelActive());
        }
        else if (info.typeid == 21)
        {
            GameManager.GetInstance().StartCoroutine(activityController.ShowDrink());
        }
    }

    public List<ShareMissionData> GetShareMissionList()
    {
        // Returns the live list, which the panel uses both for item display and for the total
        // count.
        return sharemissionData;
    }
    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }
    private SchoolHandler schoolController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler; }
    }
    private ConstructionController buildingController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController; }
    }
    private ArenaController arenaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController; }
    }
    public bool IsEnd()
    {
        return isEnd;
    }
}


public class ShareMissionData
{
    public int infoid;
    public int eachNums;
  
    public ShareMissionInfo sharemissioninfo
    {
        get
        {
            // Looked up in ShareMissionPool on every access; a missing id logs an error and yields
            // null.
            return ShareMissionPool.getInfo(infoid);
        }
    }
}
