/*
 * Holds one captain kind's table row, plus lists that OfficerPool fills from its joined strings.
 * The promotion tables are private and read by star index; their getters return 0 past the end
 * rather than throwing. GetSpellIdList and GetSpellInfoList turn the spells string into ids and
 * then into the SpellInfo entries that exist.
 */
using System.Collections.Generic;

/// <summary>
/// One row of Data/captain. The string fields are parsed by OfficerPool into the lists below.
/// </summary>
public class OfficerInfo
{
    public int id;
    public string name;
    public string explain;
    public string icon;
    public byte quality;
    public byte famousQuality;
    public byte nationality;
    public int recruitFee;
    public int consumeItemId;
    public int rankNeedCyId;
    // Skill ids joined by '$'; specialSpell is the captain's own skill.
    public string spells = string.Empty;
    public int specialSpell;
    public int promotionFiveLevelSpell;
    public string openSpellNeedGolds = string.Empty;
    public string openSpellNeedItems = string.Empty;
    public string promotionNeedItemNums;
    public string promotionNeedCaptainNums;
    public string baseValue = string.Empty;
    public string baseSpecialValue = string.Empty;

    public int basePropAttack;
    public int basePropHp;
    /// <summary>
    /// These three lists are read by index through the getters below, which return 0 past the end.
    /// </summary>
    public List<int> upStarNeedGoldList = new List<int>();
    public List<int> upStarNeedItemIdList = new List<int>();
    public List<int> upStarNeedItemNumList = new List<int>();
    /// <summary>
    /// Entry n is the count to go from star n to n + 1, so entries must be added in star order.
    /// </summary>
    private List<ushort> promotionNeedItemNumList = new List<ushort>();
    private List<byte> promotionNeedCaptainNumList = new List<byte>();
    private List<SpecialProperty> specialPropList = new List<SpecialProperty>();

    public void AddPromotionNeedItemNums(ushort num)
    {
        promotionNeedItemNumList.Add(num);
    }

    public void AddpromotionNeedCaptainNums(byte num)
    {
        promotionNeedCaptainNumList.Add(num);
    }

    /// <summary>
    /// Items needed to promote from star starLv to starLv + 1; 0 past the table.
    /// </summary>
    public int GetPromoteNeedItemNum(byte starLv)
    {
        // For example, with the list [10, 20, 40], star 1 gives 20 and star 3 gives 0.
        return starLv < promotionNeedItemNumList.Count ? promotionNeedItemNumList[starLv] : 0;
    }

    public int GetPromoteNeedCaptainNum(byte starLv)
    {
        // Read the same way as the item counts: by star index, with 0 past the table.
        return starLv < promotionNeedCaptainNumList.Count ? promotionNeedCaptainNumList[starLv] : 0;
    }

    public int GetUpStarNeedItemId(int index)
    {
        return index < upStarNeedItemIdList.Count ? upStarNeedItemIdList[index] : 0;
    }

    public int GetUpStarNeedItemNum(int index)
    {
        return index < upStarNeedItemNumList.Count ? upStarNeedItemNumList[index] : 0;
    }

    /// <summary>
    /// Takes "propertyId$value"; a piece without '$' keeps a zero entry so indexes stay aligned.
    /// </summary>
    public void AddSpecialProp(string str)
    {
        SpecialProperty prop = new SpecialProperty();
        string[] arr = str.Split('$');
        // int.Parse throws when a piece containing '$' is not numeric.
        if (arr.Length > 1)
        {
            prop.propertyId = int.Parse(arr[0]);
            prop.addPropertyValue = int.Parse(arr[1]);
        }
        specialPropList.Add(prop);
    }

    public List<SpecialProperty> GetSpecialPropList()
    {
        return specialPropList;
    }

    public List<int> GetSpellIdList()
    {
        List<int> ids = new List<int>();
        // Empty, non-numeric and zero pieces are skipped; for example, "101$0$$205" gives [101,
        // 205].
        foreach (string s in spells.Split('$'))
        {
            int id;
            if (int.TryParse(s, out id) && id != 0)
                ids.Add(id);
        }
        return ids;
    }

    public List<SpellInfo> GetSpellInfoList()
    {
        List<SpellInfo> list = new List<SpellInfo>();
        foreach (int id in GetSpellIdList())
        {
            SpellInfo info = SpellPool.GetInfo(id);
            // Ids that SpellPool does not know are dropped, so this list can be shorter than
            // GetSpellIdList.
            if (info != null)
                list.Add(info);
        }
        return list;
    }

    public SpellInfo GetSpecialSkill()
    {
        // specialSpell is passed as it is, even when it is 0.
        return SpellPool.GetInfo(specialSpell);
    }

    public string GetQualitySpriteName()
    {
        return Config.GetQualityForSpriteName(quality);
    }
}
