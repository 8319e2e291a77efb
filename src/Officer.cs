using System.Collections.Generic;
using Util;

/// <summary>
/// A captain the player owns (or an enemy's, built from a reply). Its table row, rank row, fight
/// values and skills come from infoId, rankLv, learnLv and level.
/// </summary>
public class Officer : System.IComparable<Officer>
{
    public const int MaxRankLv = 11;
    public const int MaxLearnLv = 3;
    public const int MaxPromotionStarLv = 5;

    public int id;
    public int infoId;
    public byte level = 1;
    public int currentExp;
    // Level and exp before the last gain, for the battle report's exp animation.
    public byte LastLv = 1;
    public int LastExp;
    public byte star;
    public byte promotionStarlv;
    public byte learnLv;
    public byte rankLv = 1;
    public AbsWarship ship;
    // Set in a fight when the ship's command tower falls.
    public bool isDead;
    private List<SpellForPlayer> spellList = new List<SpellForPlayer>();

    public OfficerInfo officerInfo
    {
        get { return OfficerPool.GetInfo(infoId); }
    }

    public CaptainRankInfo captainRankInfo
    {
        get
        {
            OfficerInfo info = officerInfo;
            return OfficerPool.GetCaptainRankInfo(rankLv, info != null ? info.famousQuality : (byte)0);
        }
    }

    public int nextExp
    {
        get
        {
            OfficerExpInfo info = OfficerPool.GetCaptainExpInfo(level);
            return info != null ? info.exp : 0;
        }
    }

    public bool IsMaxLevel
    {
        get { return OfficerPool.GetCaptainExpInfo((byte)(level + 1)) == null; }
    }

    public bool IsMaxPrometionLv
    {
        get { return promotionStarlv >= MaxPromotionStarLv; }
    }

    public bool isMaxRankLv
    {
        get { return rankLv >= MaxRankLv; }
    }

    public bool IsLearnEnable
    {
        get { return !isMaxRankLv && learnLv < MaxLearnLv; }
    }

    public bool IsPromoteRankEnable
    {
        get
        {
            CaptainRankInfo rank = captainRankInfo;
            return !isMaxRankLv && learnLv >= MaxLearnLv && rank != null && level >= rank.rankNeedLv;
        }
    }

    public byte maxStar
    {
        get
        {
            OfficerInfo info = officerInfo;
            return (byte)(info != null ? info.upStarNeedGoldList.Count : 0);
        }
    }

    public int attackProp
    {
        get
        {
            OfficerInfo info = officerInfo;
            CaptainRankInfo rank = captainRankInfo;
            int value = info != null ? info.basePropAttack : 0;
            if (rank != null)
                value += rank.promoteAttack + rank.lvAddAttack * (learnLv + level - 1);
            return value;
        }
    }

    public int hpVolumeProp
    {
        get
        {
            OfficerInfo info = officerInfo;
            CaptainRankInfo rank = captainRankInfo;
            int value = info != null ? info.basePropHp : 0;
            if (rank != null)
                value += rank.promoteHp + rank.lvAddHp * (learnLv + level - 1);
            return value;
        }
    }

    /// <summary>
    /// The index-th special property of the captain; 0 until its rank adds that property.
    /// </summary>
    public int GetSpecialProp(int index)
    {
        OfficerInfo info = officerInfo;
        CaptainRankInfo rank = captainRankInfo;
        if (info == null || rank == null || index >= info.GetSpecialPropList().Count)
            return 0;
        SpecialProperty baseProp = info.GetSpecialPropList()[index];
        SpecialProperty add = rank.GetPromoteAddSpecialProperty(baseProp.propertyId);
        if (add == null)
            return 0;
        return baseProp.addPropertyValue + add.addPropertyValue;
    }

    public void SetLevelAndExp(byte lv, int exp)
    {
        LastLv = level;
        LastExp = currentExp;
        level = lv;
        currentExp = exp;
    }

    public void AddReceiveSpellInList(int skillId, byte isOpen, byte spellLv)
    {
        SpellForPlayer spell = SpellFactory.CreatSpell(skillId);
        if (spell == null)
            return;
        spell.id = skillId;
        spell.level = spellLv;
        spell.isOpen = isOpen;
        spellList.Add(spell);
    }

    /// <summary>
    /// Reads a byte count, then per skill: int16 id, byte level, byte open.
    /// </summary>
    public void AddReceiveSkill(ByteBuffer buffer)
    {
        spellList.Clear();
        byte count;
        buffer.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            short skillId;
            byte spellLv, isOpen;
            buffer.ReadInt16(out skillId);
            buffer.ReadByte(out spellLv);
            buffer.ReadByte(out isOpen);
            if (skillId != 0)
                AddReceiveSpellInList(skillId, isOpen, spellLv);
        }
    }

    /// <summary>
    /// Gives the captain every skill of its table row, open at level 1.
    /// </summary>
    public void AddAllDefaultSpell()
    {
        spellList.Clear();
        OfficerInfo info = officerInfo;
        if (info == null)
            return;
        if (info.specialSpell != 0)
            AddReceiveSpellInList(info.specialSpell, 1, 1);
        foreach (int spellId in info.GetSpellIdList())
            AddReceiveSpellInList(spellId, 1, 1);
    }

    /// <summary>
    /// Takes the levels and open states of the same skills from another captain; at the top star
    /// the promotion skill joins.
    /// </summary>
    public void CopySkill(List<SpellForPlayer> list, byte starLv)
    {
        foreach (SpellForPlayer from in list)
        {
            SpellForPlayer to = spellList.Find(s => s.id == from.id);
            if (to != null)
            {
                to.level = from.level;
                to.isOpen = from.isOpen;
            }
        }
        OfficerInfo info = officerInfo;
        if (info != null && starLv >= MaxPromotionStarLv && info.promotionFiveLevelSpell != 0
            && spellList.Find(s => s.id == info.promotionFiveLevelSpell) == null)
        {
            AddReceiveSpellInList(info.promotionFiveLevelSpell, 1, 1);
        }
    }

    /// <summary>
    /// Lists order: higher quality first, then more promotion stars, higher level, older id.
    /// </summary>
    public int CompareTo(Officer other)
    {
        int q1 = officerInfo != null ? officerInfo.quality : 0;
        int q2 = other.officerInfo != null ? other.officerInfo.quality : 0;
        if (q1 != q2)
            return q2.CompareTo(q1);
        if (promotionStarlv != other.promotionStarlv)
            return other.promotionStarlv.CompareTo(promotionStarlv);
        if (level != other.level)
            return other.level.CompareTo(level);
        return id.CompareTo(other.id);
    }

    public List<SpellForPlayer> GetSpellList()
    {
        return spellList;
    }

    public List<SpellForPlayer> GetCaptianSkillListNoSpecial()
    {
        OfficerInfo info = officerInfo;
        int special = info != null ? info.specialSpell : 0;
        return spellList.FindAll(s => s.id != special);
    }

    public List<SpellForPlayer> GetEquipSpellList()
    {
        return spellList.FindAll(s => s.isOpen != 0);
    }

    public List<SpellForPlayer> GetEquipSpellListNoSpecial()
    {
        return GetCaptianSkillListNoSpecial().FindAll(s => s.isOpen != 0);
    }
}
