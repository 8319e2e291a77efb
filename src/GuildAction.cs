using UnityEngine;
using GameClientNet;
using Util;

/// <summary>
/// Guild requests and replies. A reply starts with a result byte, 0 meaning success.
/// </summary>
public class GuildAction : IAction
{
    private static GuildAction instance;

    public static GuildAction GetInstance()
    {
        if (instance == null)
        {
            instance = new GuildAction();
        }
        return instance;
    }

    private GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 46002:
                OnCreateGuild(readBytes);
                break;
            case 46004:
                OnContribution(readBytes);
                break;
            case 46006:
                OnSetGuilder(readBytes);
                break;
            case 46008:
                OnGuildInfo(readBytes);
                break;
            case 46010:
                OnApplyList(readBytes);
                break;
            case 46012:
                OnApplyJoin(readBytes);
                break;
            case 46014:
                OnHandleApply(readBytes);
                break;
            case 46016:
                OnTechnology(readBytes);
                break;
            case 46018:
                OnGuildList(readBytes);
                break;
        }
    }

    /// <summary>
    /// flag 0: the gold was paid at once; 1: paid after the player confirmed the diamond cover.
    /// </summary>
    public void CreateGuild(string name, byte flag)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteStringByInt16(name);
        buffer.WriteByte(flag);
        NetMsg.SendMsg(46001, buffer);
    }

    /// <summary>
    /// Reply: result, int32 guild id, name, byte level.
    /// </summary>
    private void OnCreateGuild(ByteBuffer readBytes)
    {
        byte result;
        readBytes.ReadByte(out result);
        if (result != 0)
        {
            Debug.LogWarning("CreateGuild failed: " + result);
            return;
        }
        Guild guild = new Guild();
        byte level;
        readBytes.ReadInt32(out guild.id);
        readBytes.ReadStringByInt16(out guild.Name);
        readBytes.ReadByte(out level);
        guild.Level = level;
        guild.NowNumber = 1;
        guild.PresidentName = GameManager.GetInstance().GetPlayer().name;
        GuildPlayer self = new GuildPlayer();
        self.id = (int)GameManager.GetInstance().GetPlayer().id;
        self.Name = guild.PresidentName;
        self.Level = GameManager.GetInstance().GetPlayer().level;
        self.Combat = GameManager.GetInstance().GetPlayer().fightPower;
        self.Position = GuildPosition.President;
        guild.GetPlayerList().Add(self);
        guildController.OnCreateGuild(guild);
    }

    public void SendContribution(short tecId, byte currencyType, byte flag)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt16(tecId);
        buffer.WriteByte(currencyType);
        buffer.WriteByte(flag);
        NetMsg.SendMsg(46003, buffer);
    }

    /// <summary>
    /// Reply: result, int16 technology id, int32 its new total, byte currency type, byte times done.
    /// </summary>
    private void OnContribution(ByteBuffer readBytes)
    {
        byte result, type, times;
        short tecId;
        int nowNum;
        readBytes.ReadByte(out result);
        if (result != 0)
        {
            Debug.LogWarning("Contribution failed: " + result);
            return;
        }
        readBytes.ReadInt16(out tecId);
        readBytes.ReadInt32(out nowNum);
        readBytes.ReadByte(out type);
        readBytes.ReadByte(out times);
        guildController.OnContribution(tecId, nowNum, type, times);
    }

    /// <summary>
    /// Hands the presidency to the player with this id.
    /// </summary>
    public void SetGuilder(int playerId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(playerId);
        NetMsg.SendMsg(46005, buffer);
    }

    private void OnSetGuilder(ByteBuffer readBytes)
    {
        byte result;
        int playerId;
        readBytes.ReadByte(out result);
        if (result != 0)
        {
            Debug.LogWarning("SetGuilder failed: " + result);
            return;
        }
        readBytes.ReadInt32(out playerId);
        guildController.OnSetGuilder(playerId);
    }

    public void RequestGuildInfo()
    {
        NetMsg.SendMsg(46007, new ByteBuffer());
    }

    /// <summary>
    /// Reply: byte has guild (0 none); then int32 id, name, byte level, announcement, int16
    /// member count, members as in ReadPlayer with a byte position after each.
    /// </summary>
    private void OnGuildInfo(ByteBuffer readBytes)
    {
        byte has, level, pos;
        short count;
        readBytes.ReadByte(out has);
        if (has == 0)
        {
            guildController.OnGuildInfo(null);
            return;
        }
        Guild guild = new Guild();
        readBytes.ReadInt32(out guild.id);
        readBytes.ReadStringByInt16(out guild.Name);
        readBytes.ReadByte(out level);
        readBytes.ReadStringByInt16(out guild.Announcement);
        guild.Level = level;
        readBytes.ReadInt16(out count);
        for (int i = 0; i < count; i++)
        {
            GuildPlayer p = ReadPlayer(readBytes);
            readBytes.ReadByte(out pos);
            p.Position = (GuildPosition)pos;
            guild.GetPlayerList().Add(p);
        }
        guildController.OnGuildInfo(guild);
    }

    /// <summary>
    /// A player: int32 id, name, int16 level, byte icon, int32 combat.
    /// </summary>
    private GuildPlayer ReadPlayer(ByteBuffer readBytes)
    {
        GuildPlayer p = new GuildPlayer();
        short level;
        readBytes.ReadInt32(out p.id);
        readBytes.ReadStringByInt16(out p.Name);
        readBytes.ReadInt16(out level);
        readBytes.ReadByte(out p.IconId);
        readBytes.ReadInt32(out p.Combat);
        p.Level = level;
        return p;
    }

    public void RequestApplyList()
    {
        NetMsg.SendMsg(46009, new ByteBuffer());
    }

    /// <summary>
    /// Reply: int16 count, then the players asking to join.
    /// </summary>
    private void OnApplyList(ByteBuffer readBytes)
    {
        short count;
        readBytes.ReadInt16(out count);
        System.Collections.Generic.List<GuildPlayer> list = new System.Collections.Generic.List<GuildPlayer>();
        for (int i = 0; i < count; i++)
        {
            list.Add(ReadPlayer(readBytes));
        }
        guildController.OnApplyList(list);
    }

    public void ApplyJoin(int guildId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(guildId);
        NetMsg.SendMsg(46011, buffer);
    }

    /// <summary>
    /// Reply: result (0 the request is filed, 1 the guild is full), int32 guild id.
    /// </summary>
    private void OnApplyJoin(ByteBuffer readBytes)
    {
        byte result;
        int guildId;
        readBytes.ReadByte(out result);
        readBytes.ReadInt32(out guildId);
        guildController.OnApplyJoin(guildId, result == 0 ? GuildState.HasApply : GuildState.Full);
    }

    /// <summary>
    /// Accepts (agree 1) or refuses (0) a player's request to join.
    /// </summary>
    public void HandleApply(int playerId, byte agree)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(playerId);
        buffer.WriteByte(agree);
        NetMsg.SendMsg(46013, buffer);
    }

    /// <summary>
    /// Reply: result, int32 player id, byte agree.
    /// </summary>
    private void OnHandleApply(ByteBuffer readBytes)
    {
        byte result, agree;
        int playerId;
        readBytes.ReadByte(out result);
        if (result != 0)
        {
            Debug.LogWarning("HandleApply failed: " + result);
            return;
        }
        readBytes.ReadInt32(out playerId);
        readBytes.ReadByte(out agree);
        guildController.OnHandleApply(playerId, agree == 1);
    }

    public void RequestTechnology()
    {
        NetMsg.SendMsg(46015, new ByteBuffer());
    }

    /// <summary>
    /// Reply: int16 technology being contributed to, int32 its total, byte count, then currency
    /// type and contributions made today, a byte each.
    /// </summary>
    private void OnTechnology(ByteBuffer readBytes)
    {
        short tecId;
        int nowNum;
        byte count, type, times;
        readBytes.ReadInt16(out tecId);
        readBytes.ReadInt32(out nowNum);
        readBytes.ReadByte(out count);
        System.Collections.Generic.Dictionary<int, int> timesByType = new System.Collections.Generic.Dictionary<int, int>();
        for (int i = 0; i < count; i++)
        {
            readBytes.ReadByte(out type);
            readBytes.ReadByte(out times);
            timesByType[type] = times;
        }
        guildController.OnTechnology(tecId, nowNum, timesByType);
    }

    public void RequestGuildList()
    {
        NetMsg.SendMsg(46017, new ByteBuffer());
    }

    /// <summary>
    /// Reply: int16 count, then per guild int32 id, name, byte level, int16 members, int16 max
    /// members, byte state (GuildState: 0 full, 1 not asked, 2 asked).
    /// </summary>
    private void OnGuildList(ByteBuffer readBytes)
    {
        short count, now, max;
        byte level, state;
        readBytes.ReadInt16(out count);
        System.Collections.Generic.List<Guild> list = new System.Collections.Generic.List<Guild>();
        for (int i = 0; i < count; i++)
        {
            Guild guild = new Guild();
            readBytes.ReadInt32(out guild.id);
            readBytes.ReadStringByInt16(out guild.Name);
            readBytes.ReadByte(out level);
            readBytes.ReadInt16(out now);
            readBytes.ReadInt16(out max);
            readBytes.ReadByte(out state);
            guild.Level = level;
            guild.NowNumber = now;
            guild.MaxNumber = max;
            guild.State = (GuildState)state;
            list.Add(guild);
        }
        guildController.OnGuildList(list);
    }
}
