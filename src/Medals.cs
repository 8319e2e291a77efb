/*
 * Represents one owned medal by id and level, and looks up its static row in MedalPool on each
 * access. Its stats are the row's base values plus every level-up bonus up to its level; they are
 * computed once and cached until ResetFightProperty clears them. The status properties check the
 * player's medal controller for worn and lit medals. IsLightEnabled checks the row's level, rank
 * and currency conditions against the player.
 */
using System.Collections.Generic;

public class Medals
{
    public ushort id;
    public byte level;

    /// <summary>
    /// Cache filled by CalculateProperty; it goes stale after a change to level or id unless
    /// ResetFightProperty is called.
    /// </summary>
    private FightProperty fightProperty;

    public MedalInfo medalInfo
    {
        // Looked up anew on every read, so it follows a MedalPool reload.
        get { return MedalPool.GetMedalInfo(id); }
    }

    public bool IsWearingMedal
    {
        get
        {
            // Worn means some wearing slot holds this medal id; lit means an entry with the same
            // id is in the controller's lit list.
            List<MedalLimitData> dataList = medalController.GetWearingMedalsList();
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].wearingMedalId == id)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool IsUnlockMedal
    {
        get
        {
            List<Medals> lightList = medalController.GetLightMedalsList();
            for (int i = 0; i < lightList.Count; i++)
            {
                if (this.id == lightList[i].id)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool IsLightEnabled
    {
        get
        {
            // Conditions are read by position. Type 1 needs the player's level, and type 2 their
            // military rank, to reach the paired amount; other types are not checked.
            List<int> conditionList = medalInfo.GetBuyConditionList();
            List<int> conditionNumList = medalInfo.GetBuyConditionNumList();
            for (int i = 0; i < conditionList.Count; i++)
            {
                if (conditionList[i] == 1)
                {
                    if (conditionNumList[i] > GameManager.GetInstance().GetPlayer().level)
                    {
                        return false;
                    }
                }
                else if (conditionList[i] == 2)
                {
                    if (conditionNumList[i] > GameManager.GetInstance().GetPlayer().playerMilitaryRank)
                    {
                        return false;
                    }
                }
            }

            // The row's currency id is cast to a currency type, and the owned amount must cover
            // the row's cost; for example, a cost of 50 with 40 owned returns false.
            int curAmount = currencyController.GetCurrencyAmount((Currency.CURRENCY_TYPE)medalInfo.exchangeNeedCurrencyIds);
            if (medalInfo.exchangeNeedCurrencyNums > curAmount)
            {
                return false;
            }
            return true;
        }
    }

    public int GetLevelBasePropById(byte id)
    {
        // Returns the levelled value truncated to int, but only for ids present in the base table;
        // any other id gives 0.
        if (medalInfo.GetBasePropertyDic().ContainsKey(id))
        {
            switch ((FightPropertyType)id)
            {
                case FightPropertyType.atk:
                    return (int)GetFightProperty().atk;
                case FightPropertyType.healthVolume:
                    return (int)GetFightProperty().hpVolume;
                case FightPropertyType.crit:
                    return (int)GetFightProperty().crit;
                case FightPropertyType.dodge:
                    return (int)GetFightProperty().dodge;
                case FightPropertyType.hit:
                    return (int)GetFightProperty().hit;
                case FightPropertyType.resistCrit:
                    return (int)GetFightProperty().resistCrit;
            }
        }
        return 0;
    }

    public void ResetFightProperty()
    {
        this.fightProperty = null;
    }

    public FightProperty GetFightProperty()
    {
        if (this.fightProperty == null)
        {
            CalculateProperty();
        }
        return this.fightProperty;
    }

    public void CalculateProperty()
    {
        this.fightProperty = new FightProperty();
        // Each stat starts from its base value and adds the bonus for every level from 1 up to the
        // current level at this medal's quality. For example, base 100 at level 2, with bonuses of
        // 5 at level 1 and 7 at level 2, gives 112. Level 0 adds nothing, and a missing level-up
        // row adds 0.
        foreach (byte id in this.medalInfo.GetBasePropertyDic().Keys)
        {
            float promotePoint = 0;
            if (this.level - 1 >= 0)
            {
                for (int i = 0; i < this.level; i++)
                {
                    MedalLvUpInfo medalLvUpInfo = MedalPool.GetMedalLvUpInfo(this.medalInfo.medalQuality, (byte)(i + 1));
                    if (medalLvUpInfo != null)
                    {
                        promotePoint += medalLvUpInfo.GetPropById(id);
                    }
                }
            }

            switch ((FightPropertyType)id)
            {
                case FightPropertyType.atk:
                    this.fightProperty.atk = this.medalInfo.GetBasePropertyDic()[id] + promotePoint;
                    break;
                case FightPropertyType.healthVolume:
                    this.fightProperty.hpVolume = this.medalInfo.GetBasePropertyDic()[id] + promotePoint;
                    break;
                case FightPropertyType.crit:
                    this.fightProperty.crit = this.medalInfo.GetBasePropertyDic()[id] + promotePoint;
                    break;
                case FightPropertyType.dodge:
                    this.fightProperty.dodge = this.medalInfo.GetBasePropertyDic()[id] + promotePoint;
                    break;
                case FightPropertyType.hit:
                    this.fightProperty.hit = this.medalInfo.GetBasePropertyDic()[id] + promotePoint;
                    break;
                case FightPropertyType.resistCrit:
                    this.fightProperty.resistCrit = this.medalInfo.GetBasePropertyDic()[id] + promotePoint;
                    break;
            }
        }
    }

    /// <summary>
    /// Builds the map-table stats from the row's map property alone, with no level bonuses and no
    /// caching.
    /// </summary>
    public FightProperty GetBookFightProperty()
    {
        FightProperty pro = new FightProperty();
        foreach (byte id in this.medalInfo.GetMapPropertyDic().Keys)
        {
            switch ((FightPropertyType)id)
            {
                case FightPropertyType.atk:
                    pro.atk = this.medalInfo.GetMapPropertyDic()[id];
                    break;
                case FightPropertyType.healthVolume:
                    pro.hpVolume = this.medalInfo.GetMapPropertyDic()[id];
                    break;
                case FightPropertyType.crit:
                    pro.crit = this.medalInfo.GetMapPropertyDic()[id];
                    break;
                case FightPropertyType.dodge:
                    pro.dodge = this.medalInfo.GetMapPropertyDic()[id];
                    break;
                case FightPropertyType.hit:
                    pro.hit = this.medalInfo.GetMapPropertyDic()[id];
                    break;
                case FightPropertyType.resistCrit:
                    pro.resistCrit = this.medalInfo.GetMapPropertyDic()[id];
                    break;
            }
        }
        return pro;
    }

    /// <summary>
    /// Fetched from the current player on every use rather than held, so it follows whichever
    /// player GameManager returns.
    /// </summary>
    private MedalController medalController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Medal) as MedalController; }
    }

    private CurrencyController currencyController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController; }
    }
}
