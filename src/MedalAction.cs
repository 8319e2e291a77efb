using System;
using GameClientNet;
using Util;

/// <summary>
/// Medal messages. The medals themselves arrive inside the player data (WarshipAction), which
/// hands that part of its buffer to OnApplyMedalData.
/// </summary>
public class MedalAction : IAction
{
    private static MedalAction instance;

    public static MedalAction GetInstance()
    {
        if (instance == null)
        {
            instance = new MedalAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 46502:
                OnApplyMedalData(readBytes, GameManager.GetInstance().GetPlayer());
                PanelManager.GetInstance().RefrushCurrentPanel();
                break;
            case 46504:
                OnWearMedal(readBytes);
                break;
            default:
                throw new Exception("Not Find Receive Function,ID = " + msgId);
        }
    }

    /// <summary>
    /// The player's own medals; the reply is laid out as in OnApplyMedalData.
    /// </summary>
    public void ApplyMedalData()
    {
        NetMsg.SendMsg(46501, new ByteBuffer());
    }

    /// <summary>
    /// Puts a medal (0 takes it off) into a slot.
    /// </summary>
    public void ApplyWearMedal(byte slotId, ushort medalId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(slotId);
        buffer.WriteUInt16(medalId);
        NetMsg.SendMsg(46503, buffer);
    }

    /// <summary>
    /// Reply: result (0 done), slot, medal id.
    /// </summary>
    private void OnWearMedal(ByteBuffer readBytes)
    {
        byte result, slotId;
        ushort medalId;
        readBytes.ReadByte(out result);
        if (result != 0)
        {
            UnityEngine.Debug.LogWarning("WearMedal failed: " + result);
            return;
        }
        readBytes.ReadByte(out slotId);
        readBytes.ReadUInt16(out medalId);
        MedalController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Medal) as MedalController;
        controller.SetWearingMedal(slotId, medalId);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Lit medals: count (int16), then id (uint16) and level (byte) each; worn medals: count
    /// (byte), then slot (byte) and medal id (uint16, 0 = empty) each.
    /// </summary>
    public void OnApplyMedalData(ByteBuffer readBytes, Player player)
    {
        MedalController controller = player.GetHandler(HandlerType.Medal) as MedalController;
        controller.ClearMedals();
        short lightCount;
        readBytes.ReadInt16(out lightCount);
        for (int i = 0; i < lightCount; i++)
        {
            ushort id;
            byte level;
            readBytes.ReadUInt16(out id);
            readBytes.ReadByte(out level);
            controller.SetLightMedal(id, level);
        }
        byte wearCount;
        readBytes.ReadByte(out wearCount);
        for (int i = 0; i < wearCount; i++)
        {
            byte slotId;
            ushort medalId;
            readBytes.ReadByte(out slotId);
            readBytes.ReadUInt16(out medalId);
            controller.SetWearingMedal(slotId, medalId);
        }
    }
}
