using System;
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
        throw new Exception("Not Find Receive Function,ID = " + msgId);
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
