/*
 * Holds the client-side arena state and passes on every arena request. Each Apply method forwards
 * a request through ArenaAction. The matching On method handles the reply: it copies the server's
 * data into this object's lists and fields, and most of them then ask PanelManager to redraw the
 * current panel. Panels and items read the state back through the getters, which return the live
 * lists and not copies. A challenge runs as ApplyChallenge, then OnApplyChallenge, which starts
 * the battle or, with no enemy ships, ends the fight at once, then ApplyEndChallenge and
 * OnApplyEndChallenge, which opens the result panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaController : IHandler
{
	private bool isInitFinish = false;
	/// <summary>
	/// Like the two properties after it, this looks the handler up again on every access, so it
	/// reflects the player's current handler and yields null when that handler is not of the
	/// expected type.
	/// </summary>
	private BattleController battleController
	{
		get
		{
			BattleController bat = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
			return bat;
		}
	}
	private WarshipController warShipController
	{
		get
		{
			WarshipController warship = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
			return warship;
		}
	}
	private ShipHouseController shipHouseController
	{
		get
		{
			ShipHouseController warship = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
			return warship;
		}
	}

	private List<ArenaPlayerInfo> arenaPlayerList = new List<ArenaPlayerInfo>();
	/// <summary>
	/// Id of the ship in the fleet slot the player last tapped, set by
	/// ArenaFleetItem.OnClickShipPos, or 0 when that slot was empty; ApplyChangeSelfFleet uses it
	/// to find which slot to replace.
	/// </summary>
	public int tmpChangeShipId;
	public List<ushort> selfWarshipIdList = new List<ushort>();
	private List<ushort> enemyWarshipIdlist = new List<ushort>();
	private List<int> enemyShipFightPowerList = new List<int>();
	private List<int> enemyShipReformIdList = new List<int>();
	private List<AbsWarship> enemyWarshipList = new List<AbsWarship>();
	/// <summary>
	/// Remaining challenge count as the server reports it, set by the search reply and by the
	/// buy-challenges reply.
	/// </summary>
	private byte challengeTime;
	/// <summary>
	/// Cooldown timer created in Init; the replies overwrite its currentTime, and the red-point
	/// check treats zero or less as no cooldown running.
	/// </summary>
	private MyTime challengeCdTime;
	public ushort challengeTimePrice;
	public bool isPlayerWin;
	public int gotDiamond;
	public int bestRainging;
	public int gotGold;
	public ushort gotPvpPoint;
	/// <summary>
	/// Player id of the rival picked in ApplyChallenge; it is sent with the fight result and used
	/// to find that rival's entry in arenaPlayerList.
	/// </summary>
	private int challengeEnemyId = 0;
	private List<ArenaPlayerInfo> arenaPlayerRankingList = new List<ArenaPlayerInfo>();
	public HandlerType GetHanderType()
	{
		return HandlerType.Arena;
	}

	public void Init(Player oPlayer)
	{
		// The timer must exist before any reply arrives, since OnApplySeachPlayer and
		// OnApplyBuyingChallengeCdTime write straight into it.
		challengeCdTime = TimeManager.GetInstance().AddTime(0);
		isInitFinish = true;
	}

	public bool IsEnd()
	{
		return isInitFinish;
	}

	public void ApplySeachPlayer()
	{
		ArenaAction.GetInstance().ApplySeachPlayer();
	}

	public void OnApplySeachPlayer(byte challengeTime, int challengeCdTime, List<ArenaPlayerInfo> arenaPlayerList)
	{
		this.challengeTime = challengeTime;
		this.challengeCdTime.currentTime = challengeCdTime;
		// The rival list is replaced and not appended to, so a new search drops the previous
		// rivals.
		this.arenaPlayerList.Clear();
		this.arenaPlayerList.AddRange(arenaPlayerList);
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	public void ApplySelfFleet()
	{
		ArenaAction.GetInstance().ApplySelfFleet();
	}

	public void OnApplySelfFleet(List<ushort> warshipIdList)
	{
		selfWarshipIdList.Clear();
		selfWarshipIdList.AddRange(warshipIdList);
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	/// <summary>
	/// Builds a copy of the fleet with the tapped slot's ship swapped for changeShipId and sends
	/// only the copy; selfWarshipIdList changes only when OnApplySelfFleet runs. For example, fleet
	/// [12, 7, 0] with tmpChangeShipId 7 and changeShipId 30 sends [12, 30, 0]. A tapped empty slot
	/// gives tmpChangeShipId 0, which replaces the first 0 in the list. If the tapped id is in no
	/// slot, 30 is appended: [12, 7, 0, 30]. Only the first match is replaced.
	/// </summary>
	public void ApplyChangeSelfFleet(int changeShipId)
	{
		List<ushort> tfleetList = new List<ushort>();
		tfleetList.AddRange(selfWarshipIdList);
		if (selfWarshipIdList.Contains((ushort)tmpChangeShipId))
		{
			int index = selfWarshipIdList.IndexOf((ushort)tmpChangeShipId);
			tfleetList[index] = (ushort)changeShipId;
		}
		else
		{
			tfleetList.Add((ushort)changeShipId);
		}
		ArenaAction.GetInstance().ApplyChangeSelfFleet(tfleetList);
	}

	/// <summary>
	/// Sends the list as it stands, so callers such as ArenaPanel.Synchronous edit
	/// selfWarshipIdList in place before calling this.
	/// </summary>
	public void ApplySaveSelfFleet()
	{
		ArenaAction.GetInstance().ApplyChangeSelfFleet(selfWarshipIdList);
	}

	public void ApplyCheckEnemyFleet(int playerRanking)
	{
		ArenaAction.GetInstance().ApplyCheckEnemyFleet(playerRanking);
	}

	public void OnApplyCheckEnemyFleet(List<ushort> warshipIdList, List<int> fightPowerList, List<int> reformIdList)
	{
		enemyWarshipIdlist.Clear();
		enemyWarshipIdlist.AddRange(warshipIdList);
		enemyShipFightPowerList.Clear();
		enemyShipFightPowerList.AddRange(fightPowerList);
		enemyShipReformIdList.Clear();
		enemyShipReformIdList.AddRange(reformIdList);
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	public void ApplyChallenge(int playerRanking,int playerId)
	{
		// The rival's id is stored before the request goes out because the challenge reply does
		// not carry it, and ApplyEndChallenge needs it.
		challengeEnemyId = playerId;
		ArenaAction.GetInstance().ApplyChallenge(playerRanking);
	}

	/// <summary>
	/// The battle mode is set before the ships are checked. With an empty ship list no battle
	/// starts: the fight is reported at once as a player win and a tip is shown.
	/// </summary>
	public void OnApplyChallenge(List<AbsWarship> shipList,bool tIsRobot)
	{
		enemyWarshipList.Clear();
		battleController.battleMode = BattleMode.ArenaFight;
		isRobot = tIsRobot;
		if(shipList.Count >0)
		{
			enemyWarshipList.AddRange(shipList);
			battleController.StartBattle();
		}
		else
		{
			ApplyEndChallenge(true);
			TipManager.GetInstance().ShowTip(TipEnum.ARENA_NO_MAN);
		}
	}

	public void ApplyEndChallenge(bool isPlayerWin)
	{
		ArenaAction.GetInstance().ApplyEndChallenge(challengeEnemyId,isPlayerWin);
	}

	/// <summary>
	/// Stores the result for ArenaFightBalancePanel.Refresh to read, then opens that panel.
	/// </summary>
	public void OnApplyEndChallenge(bool isPlayerWin,int diamond,int bestRanking,ushort pvpPoint,int gold)
	{
		this.isPlayerWin = isPlayerWin;
		this.gotDiamond = diamond;
		this.bestRainging = bestRanking;
		this.gotPvpPoint = pvpPoint;
		this.gotGold = gold;
		PanelManager.GetInstance().ShowPanel(Config.ArenaFightBalancePanel, false, true);
	}

	public void ApplyChallegeTimeDiamond()
	{
		ArenaAction.GetInstance().ApplyChallegeTimeDiamond();
	}

	public void OnApplyChallegeTimeDiamond(ushort diamond)
	{
		this.challengeTimePrice = diamond;
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	public void ApplyBuyingChallegeTime()
	{
		ArenaAction.GetInstance().ApplyBuyingChallegeTime();
	}

	public void OnApplyBuyingChallegeTime(byte count)
	{
		this.challengeTime = count;
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	public void ApplyArenaPlayerRanking()
	{
		ArenaAction.GetInstance().ApplyArenaPlayerRanking();
	}

	public void OnApplyArenaPlayerRanking(List<ArenaPlayerInfo> arenaPlayerRankingList)
	{
		this.arenaPlayerRankingList.Clear();
		this.arenaPlayerRankingList.AddRange(arenaPlayerRankingList);
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	public void ApplyBuyingChallengeCdTime()
	{
		ArenaAction.GetInstance().ApplyBuyingChallengeCdTime();
	}

	public void OnApplyBuyingChallengeCdTime(int challengeCdTime)
	{
		this.challengeCdTime.currentTime = challengeCdTime;
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	#region get （数据）
	/// <summary>
	/// Finds the challenged rival by challengeEnemyId in the latest search result; returns null
	/// when no entry matches, for example after a new search dropped that rival.
	/// </summary>
	public ArenaPlayerInfo GetFightArenaPlayerInfo()
	{
		foreach(ArenaPlayerInfo arena in arenaPlayerList)
		{
			if(arena.playerId == challengeEnemyId)
			{
				return arena;
			}
		}
		return null;
	}
	public List<ArenaPlayerInfo> GetArenaPlayerList()
	{
		return arenaPlayerList;
	}
	public byte GetChallengeTime()
	{
		return challengeTime;
	}

	public MyTime GetChallengeCdTime()
	{
		return challengeCdTime;
	}

	public List<ushort> GetSelfWarshipIdList()
	{
		return selfWarshipIdList;
	}

	public List<ushort> GetEnemyWarshipIdlist()
	{
		return enemyWarshipIdlist;
	}

	public List<int> GetEnemyShipFightPowerList()
	{
		return enemyShipFightPowerList;
	}

	public List<int> GetEnemyShipReformIdList()
	{
		return enemyShipReformIdList;
	}

	public List<AbsWarship> GetEnemyWarshipList()
	{
		return enemyWarshipList;
	}

	public List<ArenaPlayerInfo> GetArenaPlayerRankingList()
	{
		return arenaPlayerRankingList;
	}

	/// <summary>
	/// Slots follow the order of the fleet ids: each slot's pos equals its list index, the ship
	/// comes from the warship handler, and only slot 0 is marked as the main ship.
	/// </summary>
	public ShipTeamList GetSelfArenaShipTeamList()
	{
		ShipTeamList tShipTeamList = new ShipTeamList();
		for( int i = 0; i < selfWarshipIdList.Count; i++)
		{
			ShipTeamPos tShipTeamPos = new ShipTeamPos();
			tShipTeamPos.pos = (byte)i;
			tShipTeamPos.ship = warShipController.GetWarship(selfWarshipIdList[i]);
			if(i == 0)
			{
				tShipTeamPos.isMainShip = true;
			}
			tShipTeamList.TeamList.Add(tShipTeamPos);
		}
		return tShipTeamList;
	}
	#endregion

	public bool IsNeedRedPoint()
	{
		// The red point shows only when all three hold: the player's level has reached the opening
		// level of the FIGHTHOUSE building type, at least one challenge is left, and no cooldown
		// is running.
		if( GameManager.GetInstance().GetPlayer().level >= ConstructionPool.GetOpenInfo((int)BuildingType.FIGHTHOUSE).lv && challengeTime > 0 &&challengeCdTime.currentTime <= 0 )
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Builds a fresh team on each call, so the power follows the current fleet ids.
	/// </summary>
	public int GetSelfArenaShipTeamFightPower ()
	{
		ShipTeamList ShipTeam  = GetSelfArenaShipTeamList();
		return ShipTeam.fightPower;
	}
	/// <summary>
	/// Set from each challenge reply in OnApplyChallenge.
	/// </summary>
	public bool isRobot;
	/// <summary>
	/// Goods picked through ArenaPanel.Buy, kept here until ArenaPanel.OnBuy sends the purchase.
	/// </summary>
	public ShopGoodsForPlayer CurGoods;
}
