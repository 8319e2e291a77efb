/*
 * Client side of the world boss network protocol. Each request method builds a ByteBuffer and
 * sends it under a CS message id, and ProcessMessage routes each incoming SC message id to the
 * matching On handler. The handlers read fields in exactly the order the server writes them and
 * store the results on the current player's WorldBossController. They then either refresh the
 * current panel or open a panel. Requests return nothing, so panels learn the outcome only by
 * reading what a later handler left on the controller.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;
using System;

/// <summary>
/// Holds no state of its own besides the shared instance, so every handler's effects live on the
/// controllers it looks up.
/// </summary>
public class WorldBossAction:IAction
{
    private static WorldBossAction instance;

    public WorldBossAction()
    {
    }

    /// <summary>
    /// Creates the shared instance on the first call and returns that same object on every later
    /// call.
    /// </summary>
    public static WorldBossAction GetInstance()
    {
        if (instance == null)
        {
            instance = new WorldBossAction();
        }
        return instance;
    }

    /// <summary>
    /// Looked up from GameManager's current player on every access, so handlers always write to
    /// whichever player is current when a message arrives.
    /// </summary>
    WorldBossController worldBossController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController;
        }
    }

    BattleController battleController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
    }


    /// <summary>
    /// Each handler reads its fields from readBytes in sequence, starting where the buffer
    /// currently stands, so a handler that reads too few or too many fields shifts every field
    /// after it.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case (ushort)GameClientNet.SC.CMSG_BOSS_INFO:
                OnApplyInfo(readBytes);
                break;
            case (ushort)GameClientNet.SC.CMSG_BOSS_TEAM:
                OnApplyTeam(readBytes);
                break;
            case (ushort)GameClientNet.SC.CMSG_BOSS_TOP_RANK:
                OnApplyTopRank(readBytes);
                break;
            case (ushort)GameClientNet.SC.CMSG_BOSS_DAMAGE:
                OnApplyDamage(readBytes);
                break;
            case (ushort)GameClientNet.SC.CMSG_BOSS_FIGHT:
                OnApplyFight(readBytes);
                break;
            case (ushort)GameClientNet.SC.CMSG_BOSS_END_BATTLE:
                OnEndBattleForBoss(readBytes);
                break;
            case (ushort)GameClientNet.SC.CMSG_BOSS_RELIVE:
                OnApplyReLive(readBytes);
                break;
            case (ushort)GameClientNet.SC.CMSG_BOSS_PLAYER_RANK:
                OnApplyRankPlayer(readBytes);
                break;
            case (ushort)GameClientNet.SC.CMSG_BOSS_GUILD_RANK:
                OnApplyRankGuild(readBytes);
                break;
            case (ushort)GameClientNet.SC.CMSG_BOSS_MEMBER:
                OnCheckGuildPlayer(readBytes);
                break;
            case (ushort)GameClientNet.SC.CMSG_BOSS_REWARD:
                OnEndBoss(readBytes);
			    break;

            // An unknown id only logs, and the buffer is left unread.
            default:
			    Debug.Log("NO MSG");
			    break;
        }
    }

    /// <summary>
    /// 请求活动信息
    /// </summary>
    public void ApplyInfo()
    {
        ByteBuffer buffer = new ByteBuffer();
        // Every request except SetTeam writes this constant byte 1 first, before any payload.
        buffer.WriteByte(1);
        GameClientNet.NetMsg.SendMsg((ushort)GameClientNet.CS.CMSG_BOSS_INFO, buffer);
    }

    /// <summary>
    /// 接受活动信息
    /// </summary>
    /// <param name="readByte"></param>
    public void OnApplyInfo(ByteBuffer readByte)
    {
        // Wire order is: state byte, boss id u16, killer name as an Int16-length string, begin
        // time int32, alive time u16, add percent u16, captain id u16, and nation byte.
        byte state;
        readByte.ReadByte(out state);
        ushort bossID;
        readByte.ReadUInt16(out bossID);
        string killName;
        readByte.ReadStringByInt16(out killName);
        int beginTime;
        readByte.ReadInt32(out beginTime);
        ushort aliveTime;
        readByte.ReadUInt16(out aliveTime);
        ushort addPercent;
        readByte.ReadUInt16(out addPercent);
        ushort captainId;
        readByte.ReadUInt16(out captainId);

        byte bossNation;
        readByte.ReadByte(out bossNation);
        
        // BossId, CaptainId and nationId are the inputs that WorldBossController.GetBossInfo and
        // GetEnemyList read when a fight is built.
        worldBossController.BossId = bossID;
        worldBossController.CaptainId = captainId;
        worldBossController.KillerName = killName;
        worldBossController.nationId = bossNation;
        // The cast keeps any byte; a value other than 1 or 2 is not Waiting, so it takes the
        // non-waiting branch below.
        worldBossController.State = (WorldBossController.BossState)state;

        //先处理活动开始时间

        if (worldBossController.State == WorldBossController.BossState.Waiting)
        {
            // While waiting, the start countdown is always kept. It is created from beginTime on
            // first use; later, the existing MyTime's currentTime is overwritten instead of adding
            // another timer through TimeManager.
            if (worldBossController.StartTime == null)
            {
                worldBossController.StartTime = TimeManager.GetInstance().AddTime(beginTime);
            }
            else
            {
                //防止时间未更新
                worldBossController.StartTime.currentTime = beginTime;
            }
        }
        else
        {
            // Outside Waiting, a non-positive beginTime drops the start timer. For example, Fight
            // with beginTime 0 sets StartTime to null, while beginTime 30 creates a timer or
            // resets the existing one to 30.
            if (beginTime <= 0)
            {
                worldBossController.StartTime = null;
            }
            else
            {
                if (worldBossController.StartTime == null)
                {
                    worldBossController.StartTime = TimeManager.GetInstance().AddTime(beginTime);
                }
                else
                {
                    worldBossController.StartTime.currentTime = beginTime;
                }
            }
        }

        //活动时是存活时间 不活动时是倒计时
        if (worldBossController.AliveTime == null)
        {
            // This is the only place AliveTime is created. OnEndBattleForBoss and OnApplyReLive
            // write AliveTime.currentTime directly, so one of them running before this message
            // would throw a NullReferenceException.
            worldBossController.AliveTime = TimeManager.GetInstance().AddTime(aliveTime);
        }
        else
        {
            worldBossController.AliveTime.currentTime = aliveTime;
        }

        // The unsigned value is narrowed to a signed 16-bit field, so anything above 32767 wraps,
        // e.g. 40000 becomes -25536.
        worldBossController.AddPercent = (Int16)addPercent;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
#region 总伤害
    /// <summary>
    /// 总伤害
    /// </summary>
    public void ApplyDamage()
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(1);
        GameClientNet.NetMsg.SendMsg((ushort)GameClientNet.CS.CMSG_BOSS_DAMAGE, buffer);
    }

    public void OnApplyDamage(ByteBuffer buffer)
    {
        // The list is cleared first, so it holds exactly the entries of the latest message. The
        // byte count limits the list to 255 entries, each read as name, behavior byte and damage
        // int32.
        worldBossController.damageList.Clear();
        byte count;
        buffer.ReadByte(out count);
        Debug.Log("Count+++" + count);
        for (int i = 0; i < count; i++)
        {
            BossDamageData data = new BossDamageData();
            buffer.ReadStringByInt16(out data.name);
            byte bState;
            buffer.ReadByte(out bState);
            data.behavior = (BossDamageData.PlayerBehavior)bState;
            buffer.ReadInt32(out data.Damage);

            Debug.Log("Name++++" + data.name + "Damage+++" + data.Damage);
            worldBossController.damageList.Add(data);

            
        }
        // Resets the world boss panel through ReSetPlay before the generic refresh redraws it from
        // the new damageList.
        WorldBossPanel.GetInstance().ReSetPlay();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
#endregion
#region ApplyFight
    /// <summary>
    /// 可战斗状态
    /// </summary>
    public void ApplyFight()
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(1);
        GameClientNet.NetMsg.SendMsg((ushort)GameClientNet.CS.CMSG_BOSS_FIGHT, buffer);
    }

    public void OnApplyFight(ByteBuffer readByte)
    {
        // The boss HP float comes first, then a flag byte. Any non-zero flag allows the kill and
        // calls RandomFire.
        float bossHp;
        readByte.ReadFloat(out bossHp);
        byte iskill;
        readByte.ReadByte(out iskill);
        if (iskill == 0)
        {
            worldBossController.CanKillBoss = false;
        }
        else
        {
            worldBossController.CanKillBoss = true;
            worldBossController.RandomFire();
        }
        Debug.Log("HP+++" + bossHp + "Iskill++" + iskill);
        worldBossController.BossHp = bossHp;
        // The mode must be set before StartBattle so that the battle starts as a world boss
        // battle.
        battleController.battleMode = BattleMode.WorldBoss;
        battleController.StartBattle();
    }

#endregion
#region ApplyEndBattleForBoss
    /// <summary>
    /// 期间时间 伤害量 排名信息 奖励列表
    /// </summary>
    /// <param name="num"></param>
    public void EndBattleForBoss(int num)
    {
        // Payload order: byte 1, num, then the id and onceMaxDamage of the ship returned by
        // GetMyOnceMaxDamageShip, or two zero ints when there is none. The Config.GetMd5Buffer
        // result over everything written so far is appended last, so any new field must be written
        // before it.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(1);
        buffer.WriteInt32(num);
        var ship = battleController.GetMyOnceMaxDamageShip();
        if (ship != null)
        {
            buffer.WriteInt32(ship.id);
            buffer.WriteInt32(ship.onceMaxDamage);
        }
        else
        {
            buffer.WriteInt32(0);
            buffer.WriteInt32(0);
        }

        buffer.WriteByteArray(Config.GetMd5Buffer(buffer));
        GameClientNet.NetMsg.SendMsg((ushort)GameClientNet.CS.CMSG_BOSS_END_BATTLE, buffer);
    }

    public void OnEndBattleForBoss(ByteBuffer buffer)
    {
        // Wire order: time u16, damage int32, rank int32, then a u16 reward count (named nextRank
        // here) followed by id u16 and count u16 pairs.
        worldBossController.EndBattleRewardList.Clear();
        ushort time;
        buffer.ReadUInt16(out time);
        int damage;
        buffer.ReadInt32(out damage);
        int rank;
        buffer.ReadInt32(out rank);
        ushort nextRank;
        buffer.ReadUInt16(out nextRank);
        // Depends on AliveTime having been created by OnApplyInfo.
        worldBossController.AliveTime.currentTime = time;
        worldBossController.DamageValue = damage;
        worldBossController.MyRank = rank;
        Debug.Log("time++" + time + "damage++" + damage + "Rank++" + rank + "Count+++" + nextRank);
        for (int i = 0; i < nextRank; i++)
        {
            RewardData reData = new RewardData();
            // This message carries no reward type, so every entry is tagged BaseInfo before
            // GetRewardInfo resolves it later.
            reData.rewardType = (byte)Config.RewardInfoType.BaseInfo;
            ushort rewardId;
            buffer.ReadUInt16(out rewardId);
            reData.rewardId = rewardId;
            ushort rcount;
            buffer.ReadUInt16(out rcount);
            reData.rewardCount = rcount;
            worldBossController.EndBattleRewardList.Add(reData);
            Debug.Log("Id++" + rewardId + "count+++" + reData.rewardCount);
        }
        // The balance panel's SetResult reads DamageValue, MyRank and EndBattleRewardList, so all
        // three are filled before the panel is shown.
        PanelManager.GetInstance().ShowPanel(Config.WorldBossFightBalancePanel, false, true);
    }
#endregion
#region ApplyReLIve
    /// <summary>
    /// 复活时间 增加的百分比
    /// </summary>
    /// <param name="IsPay"></param>
    public void ApplyReLive(byte IsPay)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(1);
        // IsPay is sent unchanged after the constant byte.
        buffer.WriteByte(IsPay);
        GameClientNet.NetMsg.SendMsg((ushort)GameClientNet.CS.CMSG_BOSS_RELIVE, buffer);
    }

    public void OnApplyReLive(ByteBuffer readByte)
    {
        // Only the new percent arrives. The alive countdown is zeroed locally, which again relies
        // on AliveTime already existing.
        ushort precent;
        readByte.ReadUInt16(out precent);
        worldBossController.AddPercent = (Int16)precent;
        worldBossController.AliveTime.currentTime = 0;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
#endregion
#region 玩家自己的信息
    /// <summary>
    /// 申请玩家自己的队伍阵容
    /// </summary>
    public void ApplyTeam()
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(1);
        GameClientNet.NetMsg.SendMsg((ushort)GameClientNet.CS.CMSG_BOSS_TEAM, buffer);
    }
    /// <summary>
    /// 获取玩家自己的队伍阵容
    /// </summary>
    /// <param name="readByte"></param>
    public void OnApplyTeam(ByteBuffer readByte)
    {
        WarshipController warshipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        // One u16 ship id is read per slot. Zero keeps a null placeholder, so a list index always
        // equals the slot position that GetShipOnTeam reports.
        worldBossController.ShipOnTeamList.Clear();
        byte sum;
        readByte.ReadByte(out sum);
            for (int i = 0; i < sum; i++)
            {
                ushort shipId;
                readByte.ReadUInt16(out shipId);

                if (shipId != 0)
                {
                    AbsWarship ship = warshipController.GetWarship((int)shipId);
                    worldBossController.ShipOnTeamList.Add(ship);
                }
                else
                {
                    worldBossController.ShipOnTeamList.Add(null);
                }
            }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 设置战船
    /// </summary>
    ///<param name="IdList">已设置的战船队伍</param>
    public void SetTeam(List<int> IdList)
    {
        ByteBuffer buffer = new ByteBuffer();
        // Unlike the other requests, there is no leading byte 1. The count is cast to a byte and
        // each id to a short, so only the low 8 and 16 bits are sent.
        buffer.WriteByte((byte)IdList.Count);
        for (int i = 0; i < IdList.Count; i++)
        {
            buffer.WriteInt16((short)IdList[i]);
        }
        GameClientNet.NetMsg.SendMsg((ushort)GameClientNet.CS.CMSG_BOSS_TEAM_CHANGE, buffer);
    }
    public void OnSetTeam()
    {
        
    }

    #endregion
#region 排行榜
    /// <summary>
    /// 玩家公会排行榜
    /// </summary>
    public void ApplyTopRank()
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(1);
        GameClientNet.NetMsg.SendMsg((ushort)GameClientNet.CS.CMSG_BOSS_TOP_RANK, buffer);
    }
    public void OnApplyTopRank(ByteBuffer buffer)
    {
        // New lists are built and swapped in at the end, so the previous MainPlayerList and
        // MainGuildList stay readable during parsing to supply old damage values.
        List<WorldBossGuild> guildList = new List<WorldBossGuild>();
        List<WorldBossPlayer> playerList = new List<WorldBossPlayer>();
        
        //开始读取数据
        byte playerrankCount;
        // Wire order: one byte, boss HP float, a player count byte with name/damage pairs, a guild
        // count byte with name/damage pairs, then own rank and damage int32.
        buffer.ReadByte(out playerrankCount);
        float hp;
        buffer.ReadFloat(out hp);
        byte endank;
        buffer.ReadByte(out endank);
        
        for (int i = 0; i < endank; i++)
        {
            WorldBossPlayer player = new WorldBossPlayer();
            // Old damage is taken by position, not by name. For example, if the previous list had
            // 2 entries, the third player gets playerOldDamage 0, and rank 1 inherits whatever the
            // previous rank 1 had.
            if (worldBossController.MainPlayerList.Count > i)
            {
                player.playerOldDamage = worldBossController.MainPlayerList[i].DamageNum;
            }
            buffer.ReadStringByInt16(out player.Name);
            buffer.ReadInt32(out player.DamageNum);
            // Rank is derived from arrival order, so the server must send entries sorted from
            // first place.
            player.Rank = i + 1;
            playerList.Add(player);
        }

        byte grankCount;
        buffer.ReadByte(out grankCount);
        for (int i = 0; i < grankCount; i++)
        {
            WorldBossGuild guild = new WorldBossGuild();
            if (worldBossController.MainGuildList.Count > i)
            {
                guild.guildOldDamage = worldBossController.MainGuildList[i].damage;
            }
            buffer.ReadStringByInt16(out guild.name);
            buffer.ReadInt32(out guild.damage);
            guild.rank = i + 1;
            guildList.Add(guild);
        }

        // The previous own damage is saved before it is overwritten, mirroring the old-damage
        // fields of the list entries.
        worldBossController.MySelf.playerOldDamage = worldBossController.MySelf.DamageNum;
        buffer.ReadInt32(out worldBossController.MySelf.Rank);
        buffer.ReadInt32(out worldBossController.MySelf.DamageNum);
        // These calls empty the old list objects before the replacements are assigned, so any
        // other holder of the old references now sees empty lists.
        worldBossController.MainPlayerList.Clear();
        worldBossController.MainGuildList.Clear();

            worldBossController.MainPlayerList = playerList;
            worldBossController.MainGuildList = guildList;
            worldBossController.BossHp = hp;
            worldBossController.MySelf.Name = GameManager.GetInstance().GetPlayer().name;
            worldBossController.MySelf.Id = (int)GameManager.GetInstance().GetPlayer().id;
            worldBossController.MySelf.Icon = GameManager.GetInstance().GetPlayer().iconId;
        if (worldBossController.ApplyTopTime == null)
        {
            // Every answer restarts a 6-unit timer and re-enables CanSendTopMsg on the panel if
            // the panel exists.
            worldBossController.ApplyTopTime = TimeManager.GetInstance().AddTime(6);
        }
        else
        {
            worldBossController.ApplyTopTime.currentTime = 6;
        }
        if (WorldBossPanel.GetInstance() != null)
        {
            WorldBossPanel.GetInstance().CanSendTopMsg = true;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    public void ApplyRankPlayer(int num)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(1);
        buffer.WriteByte((byte)num);
        Debug.Log("Num|||||||||" + num);
        GameClientNet.NetMsg.SendMsg((ushort)GameClientNet.CS.CMSG_BOSS_PLAYER_RANK, buffer);
    }
    public void OnApplyRankPlayer(ByteBuffer buffer)
    {
        worldBossController.RankPlayerList.Clear();
        //开始读数据
        ushort maxCount;
        // Page count is a ceiling division with a minimum of one page. With CountNum 5, a maxCount
        // of 12 gives 3, 10 gives 2, and 0 gives 1.
        buffer.ReadUInt16(out maxCount);
        if (maxCount == 0 || maxCount % worldBossController.CountNum != 0)
        {
            worldBossController.PlayerRankPageMaxNum = (maxCount / worldBossController.CountNum) + 1;
        }
        else
        {
            worldBossController.PlayerRankPageMaxNum = (maxCount / worldBossController.CountNum);
        }
        byte pageNum;
        buffer.ReadByte(out pageNum);
        // The server's page number is 1-based. It becomes 0-based for the offset and is stored
        // back 1-based. For page 3 with maxCount 12, the code reads ranks 11 and 12 (start 10, end
        // min(15, 12)).
        pageNum -= 1;
        worldBossController.PlayerRankPageNum = pageNum + 1;
        int startRank = pageNum * worldBossController.CountNum;
        // The number of rows read is computed here rather than sent, so CountNum must equal the
        // server's page size or the buffer falls out of step.
        int endRank = Mathf.Min(startRank + worldBossController.CountNum, maxCount);
        Debug.Log("pageNum++" + pageNum + "MaxCount++" + maxCount+ "worldBossController.PlayerRankPageNum-----" + worldBossController.PlayerRankPageNum);
        for (int i = startRank; i < endRank; i++)
        {
            WorldBossPlayer player = new WorldBossPlayer();
            buffer.ReadInt32(out player.Id);
            buffer.ReadByte(out player.Icon);
            buffer.ReadStringByInt16(out player.Name);
            buffer.ReadByte(out player.Lv);
            buffer.ReadStringByInt16(out player.GuildName);
            buffer.ReadInt32(out player.DamageNum);
            player.Rank = i + 1;
            worldBossController.RankPlayerList.Add(player);
        }

        // Only rank and damage of the own row come from the server. Name, level and icon come from
        // the local player, and GuildName stays unset when MyGuild is null.
        WorldBossPlayer playerMyself = new WorldBossPlayer();
        buffer.ReadInt32(out playerMyself.Rank);
        buffer.ReadInt32(out playerMyself.DamageNum);




            GuildController guildcontroller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
            if (guildcontroller.MyGuild != null)
            {
                playerMyself.GuildName = guildcontroller.MyGuild.Name;
            }
        
        playerMyself.Name = GameManager.GetInstance().GetPlayer().name;
        playerMyself.Lv = GameManager.GetInstance().GetPlayer().level;
        playerMyself.Icon = GameManager.GetInstance().GetPlayer().iconId;
        worldBossController.RankPlayerMySelf = playerMyself;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    public void ApplyRankGuild(int num)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(1);
        buffer.WriteByte((byte)num);
        GameClientNet.NetMsg.SendMsg((ushort)GameClientNet.CS.CMSG_BOSS_GUILD_RANK, buffer);
    }

    public void OnApplyRankGuild(ByteBuffer buffer)
    {
        worldBossController.RankGuildList.Clear();
        //开始读数据
        ushort maxCount;
        buffer.ReadUInt16(out maxCount);
        // Same page arithmetic as OnApplyRankPlayer, sharing CountNum.
        if (maxCount == 0 || maxCount % worldBossController.CountNum != 0)
        {
            worldBossController.GuildRankPageMaxNum = (maxCount / worldBossController.CountNum) + 1;
        }
        else
        {
            worldBossController.GuildRankPageMaxNum = (maxCount / worldBossController.CountNum);
        }

        byte pageNum;
        buffer.ReadByte(out pageNum);
        pageNum -= 1;
        worldBossController.GuildRankPageNum = pageNum + 1;
        int startRank = pageNum * worldBossController.CountNum;
        int endRank = Mathf.Min(startRank + worldBossController.CountNum, maxCount);
        for (int i = startRank; i < endRank; i++)
        {
            WorldBossGuild guild = new WorldBossGuild();
            buffer.ReadInt32(out guild.id);
            buffer.ReadStringByInt16(out guild.name);
            buffer.ReadByte(out guild.lv);
            buffer.ReadInt32(out guild.damage);
            Debug.Log("guildId++" + guild.id + "name+++" + guild.name);
            guild.rank = i + 1;
            worldBossController.RankGuildList.Add(guild);
        }

        WorldBossGuild guildMySelf = new WorldBossGuild();
        // The own-guild row puts rank first, before id, name, level and damage, unlike the list
        // rows, which have no rank field.
        buffer.ReadInt32(out guildMySelf.rank);
        buffer.ReadInt32(out guildMySelf.id);
        buffer.ReadStringByInt16(out guildMySelf.name);
        buffer.ReadByte(out guildMySelf.lv);
        buffer.ReadInt32(out guildMySelf.damage);

        worldBossController.RankGuildMySelf = guildMySelf;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
#endregion
#region CheckGuildPlayer
    public  void  CheckGuildPlayer(int id)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(1);
        // Sent by WorldBossGuildRankItem.Check with the clicked guild's id.
        buffer.WriteInt32(id);
        GameClientNet.NetMsg.SendMsg((ushort)GameClientNet.CS.CMSG_BOSS_MEMBER, buffer);
    }

    public void OnCheckGuildPlayer(ByteBuffer buffer)
    {
        // MemberList is replaced by the latest reply. Each member is read as id, icon, name,
        // level, damage, guild position byte and reward gold int32.
        worldBossController.MemberList.Clear();
        //开始读数据
        byte count;
        buffer.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            WorldBossPlayer player = new WorldBossPlayer();

            buffer.ReadInt32(out player.Id);
            buffer.ReadByte(out player.Icon);
            buffer.ReadStringByInt16(out player.Name);
            buffer.ReadByte(out player.Lv);
            buffer.ReadInt32(out player.DamageNum);
            byte GPosition;
            buffer.ReadByte(out GPosition);
            player.Pos = (GuildPosition)GPosition;
            int goldNum;
            buffer.ReadInt32(out goldNum);
            player.RewardGold = goldNum;
            Debug.Log("player.Id++" + player.Id + "Name+++" + player.Name);
            worldBossController.MemberList.Add(player);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
#endregion
#region EndBoss
    public void OnEndBoss(ByteBuffer buffer)
    {
        // Unlike the end-of-battle rewards, each entry here carries its own type byte, and its
        // count is an int32 rather than a u16.
        worldBossController.KillBossRewardList.Clear();
        byte rewardCount;
        
        buffer.ReadByte(out rewardCount);
        for (int i = 0; i < rewardCount; i++)
        {
            RewardData data = new RewardData();
            buffer.ReadByte(out data.rewardType);
            ushort rewardId;
            buffer.ReadUInt16(out rewardId);
            data.rewardId = (int)rewardId;
            buffer.ReadInt32(out data.rewardCount);
            Debug.Log("Type+++" + data.rewardType + "ID+++" + rewardId + "count+++" + data.rewardCount);

            worldBossController.KillBossRewardList.Add(data);
        }
        ushort guildRank;
        // The u16 after the rewards is stored as GuildRewardNum and the int32 gold as
        // GuildGoldNum, before the kill tip is shown.
        buffer.ReadUInt16(out guildRank);
        int goldNum;
        buffer.ReadInt32(out goldNum);
        worldBossController.GuildGoldNum = goldNum;
        worldBossController.GuildRewardNum = guildRank;
        TipManager.GetInstance().ShowKillBoss();

        PanelManager.GetInstance().RefrushCurrentPanel();
    }
#endregion
}
