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

    /// <summary>
    /// Wears the medal in the first open slot that is empty; false (nothing sent) when it is
    /// already worn or no open slot is free.
    /// </summary>
    public bool WearMedal(Medals medal)
    {
        if (medal == null || medal.IsWearingMedal)
        {
            return false;
        }
        MedalLimitData slot = wearingMedalsList.Find(d => d.IsOpen && d.wearingMedalId == 0);
        if (slot == null)
        {
            return false;
        }
        MedalAction.GetInstance().ApplyWearMedal(slot.slotId, medal.id);
        return true;
    }

    /// <summary>
    /// The stats of every worn medal added together, by property id.
    /// </summary>
    public SortedDictionary<byte, int> GetWearingProperty()
    {
        SortedDictionary<byte, int> sum = new SortedDictionary<byte, int>();
        foreach (MedalLimitData data in wearingMedalsList)
        {
            Medals medal = GetMedalByWearingId(data.wearingMedalId);
            if (data.wearingMedalId == 0 || medal == null || medal.medalInfo == null)
            {
                continue;
            }
            foreach (byte id in medal.medalInfo.GetBasePropertyDic().Keys)
            {
                int old;
                sum.TryGetValue(id, out old);
                sum[id] = old + medal.GetLevelBasePropById(id);
            }
        }
        return sum;
    }
}
