using System.Collections.Generic;

/// <summary>
/// The player's medals: those lit (owned), the slots and what is worn in them, and the medal
/// the player picked to look at.
/// </summary>
public class MedalController : IHandler
{
    private bool isInitFinish = false;

    public Medals selectMedal;

    private List<Medals> lightMedalsList = new List<Medals>();
    private List<MedalLimitData> wearingMedalsList = new List<MedalLimitData>();

    public HandlerType GetHanderType()
    {
        return HandlerType.Medal;
    }

    /// <summary>
    /// One empty slot per row of the open-limit table.
    /// </summary>
    public void Init(Player oPlayer)
    {
        wearingMedalsList.Clear();
        foreach (byte id in MedalPool.GetMedalLimitInfoDic().Keys)
        {
            MedalLimitData data = new MedalLimitData();
            data.slotId = id;
            wearingMedalsList.Add(data);
        }
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    public List<Medals> GetLightMedalsList()
    {
        return lightMedalsList;
    }

    public List<MedalLimitData> GetWearingMedalsList()
    {
        return wearingMedalsList;
    }

    public Medals GetMedalByWearingId(ushort medalId)
    {
        return lightMedalsList.Find(m => m.id == medalId);
    }

    /// <summary>
    /// Adds a lit medal, or updates its level when it is already lit.
    /// </summary>
    public void SetLightMedal(ushort id, byte level)
    {
        Medals medal = GetMedalByWearingId(id);
        if (medal == null)
        {
            medal = new Medals();
            medal.id = id;
            lightMedalsList.Add(medal);
        }
        medal.level = level;
        medal.ResetFightProperty();
    }

    /// <summary>
    /// Puts a medal (0 = none) into a slot, adding the slot if the table lacks it.
    /// </summary>
    public void SetWearingMedal(byte slotId, ushort medalId)
    {
        MedalLimitData data = wearingMedalsList.Find(d => d.slotId == slotId);
        if (data == null)
        {
            data = new MedalLimitData();
            data.slotId = slotId;
            wearingMedalsList.Add(data);
        }
        data.wearingMedalId = medalId;
    }

    public void ClearMedals()
    {
        lightMedalsList.Clear();
        foreach (MedalLimitData data in wearingMedalsList)
        {
            data.wearingMedalId = 0;
        }
    }
}
