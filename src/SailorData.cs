/*
 * Holds one owned sailor. Its table data comes from SailorPool through infoId. Upgrade stats build
 * up in a running total plus a per-level history. The fight stats the sailor adds come only from
 * that upgrade total. Sailors sort by quality first, then by level or id, depending on the sort
 * state the sailor controller holds when the sort runs.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One sailor the player owns. level counts the stat upgrades, currentLv is the sailor's level;
/// shipId is the warship it serves on (0 when free).
/// </summary>
public class SailorData : IComparable<SailorData>
{
    public int id;
    public ushort infoId;
    public byte level;
    public byte currentLv;
    public ushort shipId;
    /// <summary>
    /// Not changed by the shown methods.
    /// </summary>
    public SailorProperty upgradeProperty = new SailorProperty();
    public SailorProperty totalUpgradeProperty = new SailorProperty();
    /// <summary>
    /// Keyed by upgrade level, so a later entry for the same level replaces the earlier one.
    /// </summary>
    private Dictionary<byte, SailorProperty> upgradePropTable = new Dictionary<byte, SailorProperty>();

    public SailorInfo sailorInfo
    {
        // Looked up on every read, so changing infoId switches the table data at once.
        get { return SailorPool.GetSailorInfo(infoId); }
    }

    public void AddUpgradeProp(SailorProperty prop)
    {
        totalUpgradeProperty.Add(prop);
        // The history keeps a copy, so later changes to the caller's prop do not alter the stored
        // entry. The entry is keyed by the current level value.
        SailorProperty copy = new SailorProperty();
        copy.Add(prop);
        upgradePropTable[level] = copy;
    }

    public void SetUpgradePropTable(byte upgradeLv, SailorProperty prop)
    {
        // Stores the given object itself, with no copy, unlike AddUpgradeProp.
        upgradePropTable[upgradeLv] = prop;
    }

    public SailorProperty GetUpgradeProp(byte upgradeLv)
    {
        SailorProperty prop;
        // A level with no entry returns null.
        upgradePropTable.TryGetValue(upgradeLv, out prop);
        return prop;
    }

    public FightPropertyTable GetFightProperty()
    {
        FightPropertyTable table = new FightPropertyTable();
        table.atk = totalUpgradeProperty.atk;
        table.hpVolume = totalUpgradeProperty.hpVolume;
        table.hit = totalUpgradeProperty.hit;
        table.dodge = totalUpgradeProperty.dodge;
        table.crit = totalUpgradeProperty.crit;
        table.resistCrit = totalUpgradeProperty.resistCrit;
        return table;
    }

    /// <summary>
    /// The ship house lists by quality then level; the school lists by quality then newest.
    /// </summary>
    public int CompareTo(SailorData other)
    {
        // A null other sorts after this sailor.
        if (other == null)
            return -1;
        // Missing table data counts as quality 0. Higher quality comes first because q2 is
        // compared to q1.
        int q1 = sailorInfo != null ? sailorInfo.quality : 0;
        int q2 = other.sailorInfo != null ? other.sailorInfo.quality : 0;
        if (q1 != q2)
            return q2.CompareTo(q1);
        SailorController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        // In the ship-house order, the higher level comes first. For example, two quality-3
        // sailors at levels 5 and 8 sort with the level-8 sailor first.
        if (controller != null && controller.sailorSortState == SailorSortState.SHIP_HOUSE && currentLv != other.currentLv)
            return other.currentLv.CompareTo(currentLv);
        // Ties, and every school-order case of equal quality, put the larger id first.
        return other.id.CompareTo(id);
    }
}
