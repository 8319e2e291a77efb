/*
 * Holds one warship type's configuration: combat stats, equipment ids, prices, repair costs,
 * ship-soul ids and per-unit-type slot counts. Its helpers look up unit slot info by type and
 * choose flag and ship-type sprite names. The flag sprites depend on the review-mode flag and, for
 * Germany, on the account's area type.
 */
using System.Collections.Generic;

using UnityEngine;


public class WarshipInfo
{
	public FightProperty fightProperty;
	public int id;//ID

	public string chineseName;//CN名
	public int ingroup;//组命名
	public byte nationality;//国籍
	public int lv;//初始等级
	public int maxLevel;//最大等级
	public WarshipType typeId;//军舰类型
	public int weight;//吨位
	public int cc;//携带人数
	public int bulletWeight;//炮弹重量
	public int mainTurretNum;//主炮炮塔数
	public int mainGunId;//主炮
	public int assistGunId;//副炮
	public int isolationRoomId;//隔离室
	public int mainArmorId;//主舷装甲
	public int waterArmorId;//水下装甲
	public int deckId;//甲板
	public int commanderTowerId;//指挥塔
	public int boilerId;//锅炉
	public int steamTurbineId;//蒸汽涡轮
	public int radarId;//雷达
	public int rangeFinderId;//指挥仪
	public int fireCommandAnalyzerId;//火控分析仪
	public int radarInterferenceId;//雷达干扰
	public string icon;//头像
	public string model;//模型
	public string aircraftModel;//飞机模型

	public string explain;//背景描述

	public int buyNeedGold;//购买需要金币
	public int buyNeedDiamond;//购买需要钻石
	public int sellReceiveGold;//出售收益金币
	public int isCanBeSold;//是否可出售

	public string buyNeedCurrencyTypeIds;
	public string buyNeedCurrencyNums;
	public List<Currency> buyNeedCurrencyList;
    public int needCostValue;

	public int repairNeedGold;//所需修理金币数

	public int reformSpecialProperty;
	public string reformName;

	public int durability;//耐久度
	public int repairAtOnceNeedDiamond;//立即修理需求
	public int repairNeedTime;//修理所需时间

	public string repairNeedCurrencyTypeIds;
	public string repairNeedCurrencyNums;
	public List<Currency> RepairNeedCurrencyList;

	public int baseCombat;
	public int allCombat;

	public int fightLevel;

	public int enemyCaptain;
	public int spellLevel;
	public int spell;

    public int cvCarryAtkPercent;

	public string noteOne;
	public string noteTwo;
	public string mainTurretNums;

    public string warshipGhostIds;

    public string sModel = string.Empty;
    public List<int> warshipGhostIdLists = new List<int>();
    public TargetFilterType targetFilterType = TargetFilterType.EnemyOne;
    
	/// <summary>
	/// One entry per unit type; the lookups below stop at the first entry whose type matches.
	/// </summary>
	private List<UnitOfWarshipInfo> unitOfWarshipInfo = new List<UnitOfWarshipInfo>();

	public List<UnitOfWarshipInfo> GetUnitOfWarshipInfo ()
	{
		return unitOfWarshipInfo;
	}
	
	public void SetUnitOfWarshipInfo (List<UnitOfWarshipInfo> unitOfWarshipInfo)
	{
		// Stores the given list itself, so later changes made through the caller's reference show
		// up here.
		this.unitOfWarshipInfo = unitOfWarshipInfo;
	}
	/// <summary>
	/// Returns null when no entry has the requested type.
	/// </summary>
	public UnitOfWarshipInfo GetUnitOfWarshipInfoByType (UnitType unitType)
	{
		foreach (UnitOfWarshipInfo temp in unitOfWarshipInfo) {
			if (temp.type == unitType) {
				return temp;
			}
		}
		return null;
	}	
	/// <summary>
	/// Keeps pro, then sets its hpVolume to its hp and its critHurt to 20000, replacing whatever
	/// pro held in those two fields.
	/// </summary>
	public void SetFightProperty(FightProperty pro){
                this.fightProperty = pro;
		this.fightProperty.hpVolume = this.fightProperty.hp;
                this.fightProperty.critHurt = 20000;
	}

	/// <summary>
	/// Returns the num of the first matching entry, or 0 when the type has none.
	/// </summary>
	public int GetUnitCount (UnitType tUnitType)
	{
		foreach (UnitOfWarshipInfo temp in unitOfWarshipInfo) {
			if (temp.type == tUnitType) {
				return temp.num;
			}
		}
		return 0;
	}

	/// <summary>
	/// Review mode selects the alternate sprite set for every nation. Germany has two normal-mode
	/// sprites, chosen by area type. Nations without a case give an empty name.
	/// </summary>
	public string GetCountrySpriteName ()
	{
		switch ((NationType)nationality) {
		case NationType.JAPAN:
            return AccountControl.isExamineMode ? "GQ_S_RB" : "TY_GQ_01";
		case NationType.GERMANY:
                if(AccountControl.GetInstance().GetAreaType() == AreaType.Germany)
                {
                    return AccountControl.isExamineMode ? "GQ_S_DG" : "TY_GQ_04_2";
                }
                else
                {
                    return AccountControl.isExamineMode ? "GQ_S_DG" : "TY_GQ_04";
                }
		case NationType.UK:
            return AccountControl.isExamineMode ? "GQ_S_YG" : "TY_GQ_03";
		case NationType.USA:
                return AccountControl.isExamineMode ? "GQ_S_MG" : "TY_GQ_02";
            case NationType.RUSS:
                return AccountControl.isExamineMode ? "GQ_S_ELS" : "TY_GQ_10";
		default:
			return string.Empty;
		}
	}

    /// <summary>
    /// Same mapping with the dark sprite names, except that RUSS has no case here and so falls to
    /// the empty default.
    /// </summary>
    public string GetCountrySpriteNameDark()
    {
        switch ((NationType)nationality)
        {
            case NationType.JAPAN:
                return AccountControl.isExamineMode ? "GQ_S_RB_H" : "TY_GQ_01_h";
            case NationType.GERMANY:
                if (AccountControl.GetInstance().GetAreaType() == AreaType.Germany)
                {
                    return AccountControl.isExamineMode ? "GQ_S_DG_H" : "TY_GQ_04_2_h";
                }
                else
                {
                    return AccountControl.isExamineMode ? "GQ_S_DG_H" : "TY_GQ_04_h";
                }
            case NationType.UK:
                return AccountControl.isExamineMode ? "GQ_S_YG_H" : "TY_GQ_03_h";
            case NationType.USA:
                return AccountControl.isExamineMode ? "GQ_S_MG_H" : "TY_GQ_02_h";
            default:
                return string.Empty;
        }
    }
    public string GetShipTypeSpritename()
    {
        switch (typeId)
        {
            case WarshipType.BATTLAIR:
                return "chuanku39";
            case WarshipType.DESTROYER:
                return "chuanku40";
            case WarshipType.LCRUISER:
                return "chuanku41";
            case WarshipType.LCARRIER:
                return "chuanku_cv_1";
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// Carriers return the same name as in the normal mapping; the other types use their dark
    /// names.
    /// </summary>
    public string GetShipTypeSpritenameDark()
    {
        switch (typeId)
        {
            case WarshipType.BATTLAIR:
                return "chuanku39_h";
            case WarshipType.DESTROYER:
                return "chuanku40_h";
            case WarshipType.LCRUISER:
                return "chuanku41_h";
            case WarshipType.LCARRIER:
                return "chuanku_cv_1";
            default:
                return string.Empty;
        }
    }
}
