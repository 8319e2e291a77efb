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
}
