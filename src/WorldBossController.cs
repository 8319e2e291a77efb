/*
 * Holds the world boss state of one player: server values written by WorldBossAction's handlers,
 * MyTime timers, ranking pages and the local team layout. ShipOnTeamList is indexed by slot, with
 * null for empty slots. CheckTeam loads it from PlayerPrefs once the player has edited it, and
 * from the ship house team otherwise. Each edit method writes the layout back under player-id keys
 * and then refreshes the panel. GetBossInfo and GetEnemyList turn BossId, nationId and CaptainId
 * into the single NPC enemy of a world boss battle.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossController : IHandler
{

    public bool CanKillBoss;
    public float BossHp;
    public int mFireNum;
    public int fFireNum;


    public int PlayerRankPageNum;
    public int PlayerRankPageMaxNum;

    public int GuildRankPageNum;
    public int GuildRankPageMaxNum;


    

    WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }

    ShipHouseController shiphouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }

    OfficerHandler captainController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        }
    }

    public enum BossState
    {
        Waiting = 1,//空闲
        Fight = 2,
    }
        Player player;
        public MyTime AliveTime;
        public MyTime StartTime;
        public MyTime ApplyTopTime;
        public MyTime ApplyDamageTime;
        public short AddPercent;
        public int DamageValue;
        public int MyRank;
        public int GuildRewardNum;
        public int GuildGoldNum;
        public int BossId;
        public int CaptainId;
        public byte nationId;
        public string KillerName = string.Empty;


        public WorldBossGuild CurGuild;



        /// <summary>
        /// Page size for both ranking handlers' page counts and offsets; it must match the server's
        /// page size.
        /// </summary>
        public int CountNum = 5;

        //由服务器决定
        public BossState State = BossState.Waiting;
        //保存个人的奖励
        public List<RewardData> EndBattleRewardList = new List<RewardData> { };
        //本服最后一次击杀奖励
        public List<RewardData> KillBossRewardList = new List<RewardData> { };
        public WorldBossPlayer MySelf = new WorldBossPlayer();
        public WorldBossPlayer RankPlayerMySelf = new WorldBossPlayer();
        public WorldBossGuild RankGuildMySelf = new WorldBossGuild();
        public List<BossDamageData> damageList = new List<BossDamageData> { };
        //显示队伍
        public List<AbsWarship> ShipOnTeamList = new List<AbsWarship> { };
        //显示全部排名
        public List<WorldBossPlayer> RankPlayerList = new List<WorldBossPlayer> { };
        public List<WorldBossGuild> RankGuildList = new List<WorldBossGuild> { };

        public List<WorldBossPlayer> MainPlayerList = new List<WorldBossPlayer> { };
        public List<WorldBossGuild> MainGuildList = new List<WorldBossGuild> { };

        
        //我查看的公会和奖励
        public List<RewardData> RewardList = new List<RewardData> { };
        public List<WorldBossPlayer> MemberList = new List<WorldBossPlayer> { };
        
        public WorldBossController()
        {
        }
        public HandlerType GetHanderType()
        {
            return HandlerType.WorldBoss;
        }

        public void Init(Player oPlayer)
        {
            this.player = oPlayer;
        }

        public bool IsEnd()
        {
            return true;
        }

        public OfficerInfo GetCaptain()
        {
            return OfficerPool.GetInfo(CaptainId);
        }

        public WorldBossInfo GetBossInfo()
        {
            // Calls Init with the current nationId on every call, so call this only after
            // OnApplyInfo has set BossId and nationId.
            WorldBossInfo mBossInfo = WarshipPool.GetWorldBossInfo(BossId);
            mBossInfo.Init(nationId);
            return mBossInfo;
        }

        public List<AbsWarship> GetEnemyList()
        {
            WarshipInfo mWarshipInfo = GetBossInfo().warshipInfo;
            // A new NPC ship is built from the boss's warship info with its default units. An
            // officer built from CaptainId with all default spells is attached, and it is returned
            // as the only enemy.
            AbsWarship ship = warshipController.NewWarShip(mWarshipInfo.id, null, mWarshipInfo);
            ship.GetUnitCollection().InitDefaultUnit();
            ship.isNPC = true;
            Officer officer = captainController.NewOfficer(1, CaptainId);
            officer.AddAllDefaultSpell();
            ship.SetCaptain(officer);
            return new List<AbsWarship>() { ship };
        }
        public void Relive(bool IsPay)
        {
        }
    public void RandomFire()
    {
        // Unity's integer Random.Range excludes the upper bound, so fFireNum is 2 to 9.
        fFireNum = Random.Range(2, 10);
    }

    public void ChangeShipToFree(int pos,int id)
    {
        // Counts the empty slots. If all but one slot are empty, the last ship cannot be removed:
        // with 5 slots and 4 nulls, 5 - 1 == 4 shows the tip and returns with nothing changed.
        int num = 0;
        foreach (AbsWarship warship in ShipOnTeamList)
        {
            if (warship == null)
                num++;
        }
        if (ShipOnTeamList.Count - 1 == num)
        {
            TipManager.GetInstance().ShowTip(27317, null, null, null, null);
            return;
        }
        // Only the presence of this marker key is checked by CheckTeam, which switches to the
        // saved layout once any edit has happened.
        PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "SetBossTeam", 100);
        AbsWarship warship1 = warshipController.GetWarship(id);
        ShipOnTeamList[pos] = null;
        List<int> tidList = new List<int>();
        // Saves slots 0 to 4, so ShipOnTeamList must have at least five entries here.
        for (int i = 0; i < 5; i++)
        {
            if (ShipOnTeamList[i] != null)
            {
                tidList.Add(ShipOnTeamList[i].id);
                PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "WorldBossTeam" + i.ToString(), ShipOnTeamList[i].id);
            }
            else
            {
                tidList.Add(0);
                PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "WorldBossTeam" + i.ToString(), 0);
            } 
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void CheckTeam()
    {
        ShipOnTeamList.Clear();
        // The saved ids are resolved through WarshipController, and id 0 restores an empty slot.
        // Without the marker, the ship house team is copied position by position.
        if (PlayerPrefs.HasKey(GameManager.GetInstance().GetPlayer().id + "SetBossTeam"))
        {
            for (int i = 0; i < 5; i++)
            {
                int id = PlayerPrefs.GetInt(GameManager.GetInstance().GetPlayer().id + "WorldBossTeam" + i);
                if (id != 0)
                {
                    AbsWarship warship = warshipController.GetWarship(id);
                    ShipOnTeamList.Add(warship);
                }
                else
                {
                    ShipOnTeamList.Add(null);
                }
                
            }
        }
        else
        {
            ShipTeamList shipteam = shiphouseController.WarShipTeam;
            for (int i = 0; i < shipteam.TeamList.Count; i++)
            {

                ShipTeamPos ship = shipteam.TeamList[i];
                ShipOnTeamList.Add(ship.ship);
            }
        }
        
    }
    public List<ShipTeamPos> GetShipOnTeam()
    {
        List<ShipTeamPos> Info = new List<ShipTeamPos>();
        for (int j = 0;j < ShipOnTeamList.Count;j++)
        {
            
            ShipTeamPos teamPos = new ShipTeamPos();
            teamPos.pos = (byte)j;
            teamPos.ship = ShipOnTeamList[j];
            Info.Add(teamPos);
        }
        
        return Info;
    }

    /// <returns>按照舰船等级排序舰船组</returns>
    public List<AbsWarship> GetShipFree()
    {
        // A ship counts as free when it is not in any slot. Sort uses AbsWarship's default
        // comparison, which List.Sort requires to exist.
        List<AbsWarship> warlist = warshipController.GetWarshipList(true);
        List<AbsWarship> selflist = new List<AbsWarship>();
        for(int i = 0; i < warlist.Count; i++)
        {
            if (!ShipOnTeamList.Contains(warlist[i]))
            {
                selflist.Add(warlist[i]);
            }
        }
        selflist.Sort();
        return selflist;

    }
    public void ChangeShipPos(int pos1, int pos2)
    {
        // Swaps the two slots (including null ones), then rewrites every slot's saved id so
        // PlayerPrefs matches the list.
        PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "SetBossTeam", 100);
        AbsWarship ship = ShipOnTeamList[pos2];
        ShipOnTeamList[pos2] = ShipOnTeamList[pos1];
        ShipOnTeamList[pos1] = ship;
        
        for (int i = 0; i < ShipOnTeamList.Count; i++)
        {
            if (ShipOnTeamList[i] != null)
            {
                PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "WorldBossTeam" + i, ShipOnTeamList[i].id);
            }
            else
            {
                PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "WorldBossTeam" + i, 0);
            }
            
        }

//重刷面板
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    public void ChangeShipToWar(AbsWarship ship, int pos)
    {
        PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "SetBossTeam", 100);
        // The ship that held the slot is simply overwritten. It becomes free again because
        // GetShipFree filters by the current team.
        ShipOnTeamList[pos] = ship;
        for (int i = 0; i < ShipOnTeamList.Count; i++)
        {
            if (ShipOnTeamList[i] != null)
            {
                PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "WorldBossTeam" + i, ShipOnTeamList[i].id);
            }
            else
            {
                PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "WorldBossTeam" + i, 0);
            }
        }

//重刷面板
        PanelManager.GetInstance().RefrushCurrentPanel();

    }
}
