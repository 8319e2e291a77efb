using System.Collections.Generic;

/// <summary>
/// State of the cross-nation union war: the union and island being looked at, the selected
/// player with his fleet, the enemy fleet of the next fight, plunder tokens and cooldowns.
/// </summary>
public class CrossNationUnionWarController : IHandler
{
    private bool isInitFinish = false;

    /// <summary>
    /// Whether the last enemy read had the ship soul open (set by WarshipAction).
    /// </summary>
    public static bool enemyPlayerIsOpenShipSoul = false;
    /// <summary>
    /// Set when the war ends during a fight; the battle calls EndWar once it is over.
    /// </summary>
    public static bool isWarEnd = false;

    public CrossNationUnionIslands selectUnionIslands = new CrossNationUnionIslands();
    public CrossNationIsland selectIsland = new CrossNationIsland();
    public CrossNationUnionPlayer selectUnionPlayer;
    public List<AbsWarship> selectPlayerShipList = new List<AbsWarship>();

    public int plunderToken;
    public int groupTokenNum;
    public int plunderTokenPrice;
    public int resetCDTimeCost;
    public int mayPlunderOil;
    public List<Currency> plunderConsumeList = new List<Currency>();

    public MyTimeByDouble fightCdTime = new MyTimeByDouble();
    public MyTimeByDouble plunderTokenRecoverTime = new MyTimeByDouble();
    public MyTimeByDouble storeTime = new MyTimeByDouble();

    private List<CrossNationUnionIslands> unionIslandsList = new List<CrossNationUnionIslands>();
    private List<AbsWarship> enemyShipList = new List<AbsWarship>();
    private List<int> enemyShipHpPercentList = new List<int>();

    public HandlerType GetHanderType()
    {
        return HandlerType.CrossNationUnionWar;
    }

    public void Init(Player oPlayer)
    {
        if (TimeManager.GetInstance() != null)
        {
            fightCdTime = TimeManager.GetInstance().AddTimeByDouble(0);
            plunderTokenRecoverTime = TimeManager.GetInstance().AddTimeByDouble(0);
            storeTime = TimeManager.GetInstance().AddTimeByDouble(0);
        }
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    /// <summary>
    /// Leaves the war: back to the war map, which is closed now.
    /// </summary>
    public static void EndWar()
    {
        isWarEnd = false;
        PanelManager.GetInstance().ShowPanel(Config.CrossNationUnionWarPanel, false, false);
    }

    public List<AbsWarship> GetEnemyShipList()
    {
        return enemyShipList;
    }

    public List<int> GetEnemyShipHpPercentList()
    {
        return enemyShipHpPercentList;
    }

    public void SetEnemyShipHpPercentList(List<int> list)
    {
        enemyShipHpPercentList = list;
    }

    /// <summary>
    /// An NPC defender has no fleet to show.
    /// </summary>
    public void ResetShipList()
    {
        selectPlayerShipList.Clear();
    }

    public List<CrossNationUnionIslands> GetUnionIslandsList()
    {
        return unionIslandsList;
    }

    public void OnApplyUnionIslandsList(List<CrossNationUnionIslands> list)
    {
        unionIslandsList = list;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyUnionDetail(CrossNationUnionIslands islands)
    {
        selectUnionIslands = islands;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyPlayerShipList(List<AbsWarship> ships)
    {
        selectPlayerShipList = ships;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyPlunderConsume(int oil, List<Currency> consume)
    {
        mayPlunderOil = oil;
        plunderConsumeList = consume;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyPlunderToken(int token, int recoverSeconds)
    {
        plunderToken = token;
        plunderTokenRecoverTime.currentTimeByDouble = recoverSeconds;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyFightCdTime(int seconds)
    {
        fightCdTime.currentTimeByDouble = seconds;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Starts the fight against the ships the server sent, each with its hp percent.
    /// </summary>
    public void OnApplyFight(BattleMode mode, List<AbsWarship> ships, List<int> hpPercents)
    {
        enemyShipList = ships;
        enemyShipHpPercentList = hpPercents;
        BattleController battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        battleController.battleMode = mode;
        battleController.StartBattle();
    }

    /// <summary>
    /// The war is over: at once on the map, after the fight in a battle.
    /// </summary>
    public void OnWarEnd(bool inBattle)
    {
        if (inBattle)
        {
            isWarEnd = true;
        }
        else
        {
            EndWar();
        }
    }
}
