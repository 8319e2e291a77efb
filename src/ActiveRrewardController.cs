/*
 * Holds the activity-reward state that ActiveRrewardAction writes: the task list, the box list,
 * the total activity value and the red-dot flag. It is a player handler registered under
 * HandlerType.ActiveRreward, and Init marks it as ready for IsEnd. goToCurPanel maps a task id to
 * that task's screen, sending the needed data requests through other handlers and actions before
 * or while it shows the panel. The other handlers are fetched from the current player on every
 * access instead of being stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class ActiveRrewardController : IHandler
{
    /// <summary>
    /// Set from the final int32 of the full-list message; box claimability compares against it.
    /// </summary>
    public int curAllActiveValue;
    public List<ActiveRrewardDateInfo> activeDateAllList = new List<ActiveRrewardDateInfo>();
    public List<ActiveRrewardBoxInfo> activeboxList = new List<ActiveRrewardBoxInfo>();
    /// <summary>
    /// Assigned only in Start, so Getinstance returns null until Start has run.
    /// </summary>
    public static ActiveRrewardController instance;
    /// <summary>
    /// Written by message 8206, and cleared to 0 when a box claim reply matches a box.
    /// </summary>
    public int isShowPoint;
    private bool isEnd;
    private Player player;
    private ActivityController activityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; }
    }
    private ConstructionController buildingController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController; }
    }
    private ClimbingController climbingController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController; }
    }
    private ArenaController arenaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController; }
    }

    private ShopController shopcontroller
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Shop) as ShopController; }
    }

    private SchoolHandler schoolController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler; }
    }

    private MilitaryRankController militaryRankController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController; }
    }
   
     private ShipFactoryController shipFactoryController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController; }
    }
     private ResourceGuankaController resourceGuankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ResourceGuanka) as ResourceGuankaController; }
    }

    private ChampionGameController championGameController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController; }
    }
    private LimitActivityController limitActivityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController; }
    }
	private ShopNewController shopNewController
	{
		get { return (ShopNewController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShopNew); }
	}

    public static ActiveRrewardController Getinstance()
    {
        return instance;
    }
    public void Start()
    {
        instance = this;
    }

    public HandlerType GetHanderType()
    {
        return HandlerType.ActiveRreward; 
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="oPlayer">O player.</param>
    public void Init(Player oPlayer)
    {
        player = oPlayer;
        // Nothing is loaded here, so initialisation reports finished at once.
        isEnd = true;
    }
    /// <summary>
    /// 是否完成了初始化
    /// </summary>
    /// <returns></returns>
    public bool IsEnd()
    {
        return isEnd;
    }

    /// <summary>
    /// 排列任务顺序
    /// </summary>
    /// <param name="obj"></param>
    public void itemSort(ActiveRrewardDateInfo obj)
    {
        activeDateAllList.Sort();
    }

    /// <summary>
    /// 链接所有面板
    /// </summary>
    public IEnumerator goToCurPanel(ActiveRrewardInfo info)
    {
        // Ids 1 and 2 wait for the map panel coroutine to finish before calling
        // GuankaMapPanel.GetInstance, so the panel exists when CheckNormal or CheckHard runs.
        if (info.id == 1)
        {			
			yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.GuankaMapPanel, false, false));
			GuankaMapPanel.GetInstance().CheckNormal();
        }
       else if (info.id == 2)
        {
			yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.GuankaMapPanel, false, false));
			GuankaMapPanel.GetInstance().CheckHard();
        }
       else if(info.id == 3)
        {
            // The other branches send their data requests and then show the panel without waiting,
            // so the panel opens before the replies arrive.
            militaryRankController.ApplyMilitaryRankData();
            militaryRankController.ApplyMilitaryRankEnemyList();
            PanelManager.GetInstance().ShowPanel(Config.MilitaryRankPanel, false, false);
        }
       else if (info.id == 4)
        {
            // CurType is set first because its value, cast to a byte, is the argument of the info
            // request.
            resourceGuankaController.CurType = ResourceGuankaType.ResourceForCaptain;
            ResourceGuankaAction.GetInstance().ApplyInfo((byte)resourceGuankaController.CurType);
            PanelManager.GetInstance().ShowPanel(Config.ResourceGuankaPanel, true, false);
        }
       else if (info.id == 5)
       {
           shipFactoryController.ApplyShipFactoryData();
           PanelManager.GetInstance().ShowPanel(Config.BattleShipFactoryPanel, false, false);
       }
       else if (info.id == 6)
       {
           climbingController.ApplyClimbingData();
           PanelManager.GetInstance().ShowPanel(Config.ClimbingCheckCampPanel, false, false);
       }
       else if (info.id == 7)
       {
           // Ids 7 and 8 behave the same: the flag is set before the energy-purchase request, as
           // PlayerTitle.OnBuyEnergy also does.
           shopcontroller.isNormalBuyEnergy = true;
           ShopAction.GetInstance().ApplyGemForEnergy();
       }
       else if (info.id == 8)
       {
           shopcontroller.isNormalBuyEnergy = true;
           ShopAction.GetInstance().ApplyGemForEnergy();
       }
       else if (info.id == 9)
       {
           WorldBossAction.GetInstance().ApplyInfo();
           WorldBossAction.GetInstance().ApplyTopRank();
           PanelManager.GetInstance().ShowPanel(Config.WorldBossPanel, false, false);
       }
       else if (info.id == 10)
       {
           // Building 4 must be OPENED. Otherwise the arena is not shown, and the building's
           // unlock notice from ConstructionPool appears as a floating tip.
           if (buildingController.GetBuilding(4).GetBuildingState() == BuildingState.OPENED)
           {          
               arenaController.ApplySeachPlayer();
               arenaController.ApplySelfFleet();
               PanelManager.GetInstance().ShowPanel(Config.ArenaPanel, false, false);
           }
           else
           {
               string desstring = ConstructionPool.GetOpenInfo(4).notice;
               TipManager.GetInstance().ShowFloatTip(desstring);
           }
       }
       else if (info.id == 11)
       {
           championGameController.EnterChampionGame();
       }
        else if (info.id		== 12)
	    {
            // Ids 12, 13 and 19 send the same three school requests and differ only in which panel
            // coroutine is started on GameManager.
            schoolController.ApplyRecruitCost();
            schoolController.ApplyLeightenPosition();
            schoolController.ApplyEmployedSailors();
            GameManager.GetInstance().StartCoroutine(schoolController.ShowCaptainPanelActive());
	    }
        else if (info.id		== 13)
	    {
            schoolController.ApplyRecruitCost();
            schoolController.ApplyLeightenPosition();
            schoolController.ApplyEmployedSailors();
            GameManager.GetInstance().StartCoroutine(schoolController.ShowSailorPanelActive());
	    }
        else if (info.id		== 14)
        {
            limitActivityController.currentLimitActivityType = ActivityType.FRUIT_MACHINE;
            PanelManager.GetInstance().ShowPanel(Config.LimitActivityPanel, false, false);
        }
        else if (info.id		== 15)
        {
			// Opens the activity panel on the MONTH_CHECK activity, run as a coroutine on
			// GameManager.
			GameManager.GetInstance ().StartCoroutine (activityController.ShowActivityPanel(ActivityController.ActivityPanelType.Activity,ActivityType.MONTH_CHECK ));
        }
        else if (info.id		== 16)
        {
            GameManager.GetInstance().StartCoroutine(activityController.ShowHonours());
        }
        else if (info.id == 17)
        {
			// Ids 17 and 18 both request shop list 1 and the player's goods; 17 shows the shop
			// panel directly, while 18 goes through the shop controller's coroutine.
			ShopAction.GetInstance().ApplyShopList(1);
			ShopAction.GetInstance().GetPlayerGoods();

            PanelManager.GetInstance().ShowPanel(Config.ShopPanel, false, false);
        }
        else if (info.id == 18)
        {
            ShopAction.GetInstance().ApplyShopList(1); 
            ShopAction.GetInstance().GetPlayerGoods();

            GameManager.GetInstance().StartCoroutine(shopcontroller.ShowShopPanelActive());
        }
        else if (info.id == 19)
        {
            schoolController.ApplyRecruitCost();
            schoolController.ApplyLeightenPosition();
            schoolController.ApplyEmployedSailors();
            GameManager.GetInstance().StartCoroutine(schoolController.ShowCaptainPanelActiveShop());
        }
    }
}
