/*
 * Encodes the player requests (login, create, rename, function-state and energy queries) as
 * ByteBuffers sent through NetMsg, and decodes the replies that ProcessMessage dispatches by id.
 * Login and creation share one reply reader. On success it replaces the GameManager player, fills
 * it from the buffer, builds its handlers and opens the main panel. Later replies and pushes
 * update the current player in place and refresh the title or panel. ByteBuffer reads are
 * sequential, so each reader must consume fields in exactly the order the server wrote them.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;

/// <summary>
/// Player login, creation, renaming, function switches, energy and currency updates.
/// Requests are odd ids from 41001, each reply the next even id; 41012 and 41014 are pushed.
/// </summary>
public class PlayerAction : IAction
{
    private static PlayerAction instance;

    public static PlayerAction GetInstance()
    {
        if (instance == null)
        {
            instance = new PlayerAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        // Ids without a case are ignored.
        switch (msgId)
        {
            // The login (41001) reply and the creation (41003) reply share the same layout.
            case 41002:
            case 41004:
                OnInitPlayer(readBytes);
                break;
            case 41006:
                OnSetPlayerName(readBytes);
                break;
            case 41008:
                OnApplyFunctionShieldState(readBytes);
                break;
            case 41010:
                OnApplyRecoverEnergy(readBytes);
                break;
            case 41012:
                OnCurrencyChange(readBytes);
                break;
            case 41014:
                OnPlayerChange(readBytes);
                break;
        }
    }

    public void InitPlayer(uint udid, string mess)
    {
        ByteBuffer buffer = new ByteBuffer();
        // The cast reinterprets the bits, so a udid above int.MaxValue is sent as a negative Int32
        // with the same bits.
        buffer.WriteInt32((int)udid);
        buffer.WriteStringByInt16(mess);
        GameClientNet.NetMsg.SendMsg(41001, buffer);
    }

    public void RegistPlayer(uint udid, string name, byte school, string mess)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32((int)udid);
        buffer.WriteStringByInt16(name);
        buffer.WriteByte(school);
        buffer.WriteStringByInt16(mess);
        GameClientNet.NetMsg.SendMsg(41003, buffer);
    }

    public void SetPlayerName(string name)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteStringByInt16(name);
        GameClientNet.NetMsg.SendMsg(41005, buffer);
    }

    public void ApplyFunctionShieldState()
    {
        GameClientNet.NetMsg.SendMsg(41007, new ByteBuffer());
    }

    public void ApplyRecoverEnergy()
    {
        GameClientNet.NetMsg.SendMsg(41009, new ByteBuffer());
    }

    /// <summary>
    /// Result byte: 1 = the player follows, 0 = no player yet (the create panel opens), any other
    /// value is the tip id's offset (the name is taken, ...).
    /// </summary>
    private void OnInitPlayer(ByteBuffer readBytes)
    {
        byte result;
        readBytes.ReadByte(out result);
        if (result == 0)
        {
            LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
            PanelManager.GetInstance().ShowPanel(nameof(CreatePlayerPanel), false, true);
            return;
        }
        // The offset is added as an int, so a result of 5 shows tip 41005.
        if (result != 1)
        {
            LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
            TipManager.GetInstance().ShowTip(41000 + result);
            return;
        }
        // The old player and its handlers are discarded before the new one is read, so nothing
        // from an earlier login carries over.
        GameManager.GetInstance().ClearPlayer();
        Player player = GameManager.GetInstance().NewPlayer();
        ReadPlayer(readBytes, player);
        // The recover seconds come after the player block, so ReadPlayer must consume its whole
        // layout, currencies included, before this read.
        int recoverSecond;
        readBytes.ReadInt32(out recoverSecond);
        // Handlers are created only after the profile and currencies are filled in, so their Init
        // sees the loaded values.
        player.InitHandlers();
        LoadingControl.GetInstance().EndLoading(LoadingType.Type_MainMenu);
        PanelManager.GetInstance().ShowPanel(Config.PlayerPanel, false, true);
        GameManager.GetInstance().OnLoginSendMsg();
        // Zero or less means energy is full, and no timer starts.
        if (recoverSecond > 0)
        {
            GameManager.GetInstance().StartCurrencyRecoverTimer(recoverSecond);
        }
    }

    /// <summary>
    /// id, name, icon, level, exp, vip level, fight power, energy / max, arena rank, military
    /// rank, then the currencies as a count of (type, amount).
    /// </summary>
    private void ReadPlayer(ByteBuffer readBytes, Player player)
    {
        int id;
        readBytes.ReadInt32(out id);
        // The value is read signed and reinterpreted as uint, so -1 becomes 4294967295.
        player.id = (uint)id;
        readBytes.ReadStringByInt16(out player.name);
        readBytes.ReadByte(out player.iconId);
        readBytes.ReadByte(out player.level);
        readBytes.ReadInt32(out player.LastExp);
        readBytes.ReadInt32(out player.vipLevel);
        readBytes.ReadInt32(out player.fightPower);
        readBytes.ReadInt32(out player.Energy);
        readBytes.ReadInt32(out player.MaxEnergy);
        readBytes.ReadInt32(out player.arenaRanking);
        readBytes.ReadInt32(out player.playerMilitaryRank);
        ReadCurrencies(readBytes, player);
    }

    private void ReadCurrencies(ByteBuffer readBytes, Player player)
    {
        byte count;
        // The count is a byte, so one message carries at most 255 entries, each a type byte
        // followed by an Int32 amount. Types not listed keep their current value.
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            byte type;
            int amount;
            readBytes.ReadByte(out type);
            readBytes.ReadInt32(out amount);
            // An unknown type is dropped by SetCurrentCurrencyNum, but its Int32 has already been
            // read, so the buffer stays aligned.
            player.SetCurrentCurrencyNum(type, amount);
        }
    }

    private void OnSetPlayerName(ByteBuffer readBytes)
    {
        byte result;
        readBytes.ReadByte(out result);
        string name;
        // The name is read even on failure, so the whole reply is consumed; it is applied only
        // when the result is 1.
        readBytes.ReadStringByInt16(out name);
        if (result != 1)
        {
            TipManager.GetInstance().ShowTip(41000 + result);
            return;
        }
        GameManager.GetInstance().GetPlayer().name = name;
        PlayerTitle.GetInstance().Refresh();
    }

    private void OnApplyFunctionShieldState(ByteBuffer readBytes)
    {
        Player player = GameManager.GetInstance().GetPlayer();
        byte count;
        // Only the listed types are updated. Types never sent keep reading as Close.
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            byte type;
            byte state;
            readBytes.ReadByte(out type);
            readBytes.ReadByte(out state);
            // The raw bytes are cast without range checks, so an unknown code is stored as its
            // numeric value.
            player.SetOpenFunctionState((FunctionShieldType)type, (FunctionShieldState)state);
        }
    }

    /// <summary>
    /// energy, max energy, seconds until the next point (0: full, no timer).
    /// </summary>
    private void OnApplyRecoverEnergy(ByteBuffer readBytes)
    {
        Player player = GameManager.GetInstance().GetPlayer();
        readBytes.ReadInt32(out player.Energy);
        readBytes.ReadInt32(out player.MaxEnergy);
        int second;
        readBytes.ReadInt32(out second);
        if (second > 0)
        {
            GameManager.GetInstance().StartCurrencyRecoverTimer(second);
        }
        PlayerTitle.GetInstance().Refresh();
    }

    private void OnCurrencyChange(ByteBuffer readBytes)
    {
        // Only the listed currencies are overwritten.
        ReadCurrencies(readBytes, GameManager.GetInstance().GetPlayer());
        PlayerTitle.GetInstance().Refresh();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// level, exp, vip level, fight power, energy / max; a level up may offer the rating tip.
    /// </summary>
    private void OnPlayerChange(ByteBuffer readBytes)
    {
        Player player = GameManager.GetInstance().GetPlayer();
        // The level before the update, kept to detect a rise: going from 9 to 11 passes 9 to
        // ShowCommentTip.
        int perLevel = player.level;
        readBytes.ReadByte(out player.level);
        readBytes.ReadInt32(out player.LastExp);
        readBytes.ReadInt32(out player.vipLevel);
        readBytes.ReadInt32(out player.fightPower);
        readBytes.ReadInt32(out player.Energy);
        readBytes.ReadInt32(out player.MaxEnergy);
        // Only a rise triggers the tip; an equal or lower level does not.
        if (player.level > perLevel)
        {
            GameManager.GetInstance().ShowCommentTip((byte)perLevel);
        }
        PlayerTitle.GetInstance().Refresh();
    }
}
