/*
 * Loads building-unlock rows from "Data/openSetting" into a static table keyed by id and reports
 * which buildings unlock at a given level. IsFunctionOpen maps some building types to
 * function-shield flags and asks the current player whether each is open.
 * GetBuildingOpenListByLevel combines that check with each row's level requirement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ConstructionPool : IDatabase
{
    private static Dictionary<int, ConstructionOpenInfo> tableBuildingOpenInfo = new Dictionary<int, ConstructionOpenInfo>();

    public override IEnumerator Read()
    {
        tableBuildingOpenInfo.Clear();

        ConstructionOpenInfo newObj2 = new ConstructionOpenInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObj2, "Data/openSetting"));
        List<object> datas2 = XmlHelper.GetInstance().alList;
        foreach (object obj in datas2)
        {
            newObj2 = (ConstructionOpenInfo)obj;
            tableBuildingOpenInfo.Add(newObj2.id, newObj2);
        }
        yield break;
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    /// <summary>
    /// Row ids are cast to BuildingType. For level 10, the result holds rows with limitType 1 and
    /// lv 10 whose function is open, in dictionary enumeration order.
    /// </summary>
    public static List<ConstructionOpenInfo> GetBuildingOpenListByLevel(int level)
    {
        List<ConstructionOpenInfo> list = new List<ConstructionOpenInfo>();
        foreach (ConstructionOpenInfo value in tableBuildingOpenInfo.Values)
        {
            if (value != null)
            {
                if (IsFunctionOpen((BuildingType)value.id))
                {
                    //有建筑等级要求的方可直接转化为升级解锁界面
                    if (value.limitType == 1 && value.lv == level)
                    {
                        list.Add(value);
                        continue;
                    }
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Types not listed here return true without asking the player. Listed types count as open only
    /// when the player's state is Open, so the player must already exist.
    /// </summary>
    public static bool IsFunctionOpen(BuildingType type)
    {
        FunctionShieldType shieldType;
        switch (type)
        {
            case BuildingType.CaptainRank:
                shieldType = FunctionShieldType.CaptainRank;
                break;
            case BuildingType.CaptainRecord:
                shieldType = FunctionShieldType.CaptainRecord;
                break;
            case BuildingType.CrossServerWar:
                shieldType = FunctionShieldType.CrossServerWar;
                break;
            case BuildingType.General_Soul_Shop:
                shieldType = FunctionShieldType.CaptainShop;
                break;
            case BuildingType.Medal:
                shieldType = FunctionShieldType.Medal;
                break;
            case BuildingType.MilitaryRank:
                shieldType = FunctionShieldType.MilitaryRank;
                break;
            case BuildingType.WarshipReform:
                shieldType = FunctionShieldType.WarShipReform;
                break;
            default:
                return true;
        }
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(shieldType);
        if (state == FunctionShieldState.Open)
        {
            return true;
        }
        return false;
    }

    public static ConstructionOpenInfo GetOpenInfo(int id)
    {
        if (tableBuildingOpenInfo.ContainsKey(id))
        {
            return tableBuildingOpenInfo[id];
        }
        // Logs the missing id and returns null.
        Debug.LogError("can't find buildingTpye with Id++" + id);
        return null;
    }
}
