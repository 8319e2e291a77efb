/*
 * Holds one medal suit row: its id, name, type and four tier strings, plus the id and value lists
 * that MedalPool fills from those strings. conventionType is the suit size, from 2 to 5. The two
 * count methods map pieces worn to tiers lit, and a tier index to the pieces it needs.
 * GetFightProperty then sums the stat bonuses of the first lit tiers.
 */
using System.Collections.Generic;

public class MedalSuitInfo
{
    public ushort conventionId;
    public string conventionName;
    public byte conventionType;

    public string twoProperty;
    public string threeProperty;
    public string fourProperty;
    public string fiveProperty;
    /// <summary>
    /// Kept parallel with suitPropertyValueList: entry i of each list describes the same tier, so
    /// both must be appended together.
    /// </summary>
    private List<byte> suitPropertyIdList = new List<byte>();
    private List<int> suitPropertyValueList = new List<int>();

    public void AddSuitPropertyId(byte id)
    {
        suitPropertyIdList.Add(id);
    }

    public List<byte> GetSuitPropertyIdList()
    {
        return suitPropertyIdList;
    }

    public void AddSuitPropertyValue(int val)
    {
        suitPropertyValueList.Add(val);
    }

    public List<int> GetSuitPropertyValueList()
    {
        return suitPropertyValueList;
    }

    /// <summary>
    /// Zero ids are dropped here, and Dictionary.Add throws if two tiers share an id.
    /// </summary>
    public Dictionary<byte, int> GetAllSuitPropertyDic()
    {
        Dictionary<byte, int> dic = new Dictionary<byte, int>();
        for (int i = 0; i < this.suitPropertyIdList.Count; i++)
        {
            if (suitPropertyIdList[i] != 0)
            {
                dic.Add(suitPropertyIdList[i], suitPropertyValueList[i]);
            }
        }
        return dic;
    }

    /// <summary>
    /// Maps pieces worn to tiers lit. A size-5 suit gives 1 for 2 worn, 2 for 3 or 4, and 3 for 5;
    /// a size-4 suit lights one tier per piece from 2 to 4. Counts below 2, counts above the size,
    /// and any other suit type give 0.
    /// </summary>
    public int GetSuitPropLightCount(int wearingCount)
    {
        switch (conventionType)
        {
            case 2:
                if (wearingCount == conventionType)
                {
                    return 1;
                }
                break;
            case 3:
                if (wearingCount == conventionType)
                {
                    return 2;
                }
                else if (wearingCount == 2)
                {
                    return 1;
                }
                break;
            case 4:
                if (wearingCount == conventionType)
                {
                    return 3;
                }
                else if (wearingCount == 3)
                {
                    return 2;
                }
                else if (wearingCount == 2)
                {
                    return 1;
                }
                break;
            case 5:
                if (wearingCount == conventionType)
                {
                    return 3;
                }
                else if (wearingCount == 3 || wearingCount == 4)
                {
                    return 2;
                }
                else if (wearingCount == 2)
                {
                    return 1;
                }
                break;
        }
        return 0;
    }

    /// <summary>
    /// Gives the pieces needed for tier index 0, 1 or 2. A size-5 suit needs 2, 3, then 5, and a
    /// size-2 suit returns 2 for any index. Other indexes and other suit types give 0.
    /// </summary>
    public int GetSuitLightNeedCount(int index)
    {
        switch (conventionType)
        {
            case 2:
                return 2;
            case 3:
                if (index == 0)
                {
                    return 2;
                }
                else if (index == 1)
                {
                    return 3;
                }
                break;
            case 4:
                if (index == 0)
                {
                    return 2;
                }
                else if (index == 1)
                {
                    return 3;
                }
                else if (index == 2)
                {
                    return 4;
                }
                break;
            case 5:
                if (index == 0)
                {
                    return 2;
                }
                else if (index == 1)
                {
                    return 3;
                }
                else if (index == 2)
                {
                    return 5;
                }
                break;
        }
        return 0;
    }

    /// <summary>
    /// Adds the values of the first lightPropCount tiers into one FightProperty, stopping at the
    /// end of either list. Ids outside the six handled stat types add nothing. For example, with
    /// two tiers and a count of 1, only the first tier's value is added.
    /// </summary>
    public FightProperty GetFightProperty(int lightPropCount)
    {
        FightProperty pro = new FightProperty();
        for (int i = 0; i < lightPropCount; i++)
        {
            if (i < suitPropertyIdList.Count && i < suitPropertyValueList.Count)
            {
                byte id = suitPropertyIdList[i];
                switch ((FightPropertyType)id)
                {
                    case FightPropertyType.atk:
                        pro.atk += suitPropertyValueList[i];
                        break;
                    case FightPropertyType.healthVolume:
                        pro.hpVolume += suitPropertyValueList[i];
                        break;
                    case FightPropertyType.crit:
                        pro.crit += suitPropertyValueList[i];
                        break;
                    case FightPropertyType.dodge:
                        pro.dodge += suitPropertyValueList[i];
                        break;
                    case FightPropertyType.hit:
                        pro.hit += suitPropertyValueList[i];
                        break;
                    case FightPropertyType.resistCrit:
                        pro.resistCrit += suitPropertyValueList[i];
                        break;
                }
            }
        }
        return pro;
    }
}
