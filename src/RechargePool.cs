using System.Collections;
using System.Collections.Generic;

public class RechargePool : IDatabase
{
    private static Dictionary<int, ChongZhiInfo> rechargeTable = new Dictionary<int, ChongZhiInfo>();
    private static Dictionary<int, ChongZhiInfo> rechargeIosTable = new Dictionary<int, ChongZhiInfo>();

    //读取充值表 
    public override IEnumerator Read()
    {
        rechargeIosTable.Clear();
        rechargeTable.Clear();

        ChongZhiInfo tmpObj = new ChongZhiInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(tmpObj, "Data/recharge"));
        List<object> datas = XmlHelper.GetInstance().alList;

        foreach (object obj in datas)
        {
            tmpObj = (ChongZhiInfo)obj;

            if (tmpObj.platform == RechargePlatform.Android)
            {
                rechargeTable.Add(tmpObj.rechargeType, tmpObj);
            }
            else if (tmpObj.platform == RechargePlatform.Ios)
            {
                rechargeIosTable.Add(tmpObj.rechargeType, tmpObj);
            }
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static ChongZhiInfo GetChongZhiInfo(int id)
    {
        RechargePlatform Platform = RechargePlatform.Android;
#if UNITY_IOS
        Platform = RechargePlatform.Ios;
#else
        Platform = RechargePlatform.Android;
#endif
        if (Platform == RechargePlatform.Android)
        {
            if (rechargeTable.ContainsKey(id))
            {
                return rechargeTable[id];
            }
        }
        else if (Platform == RechargePlatform.Ios)
        {
            if (rechargeIosTable.ContainsKey(id))
            {
                return rechargeIosTable[id];
            }
        }

        return null;
    }

    public static Dictionary<int, ChongZhiInfo> GetRechargeTable()
    {

        RechargePlatform Platform = RechargePlatform.Android;
#if UNITY_IOS
          Platform = RechargePlatform.Ios;
#else
        Platform = RechargePlatform.Android;

#endif
        if (Platform == RechargePlatform.Android)
        {
            return rechargeTable;
        }
        else if (Platform == RechargePlatform.Ios)
        {
            return rechargeIosTable;
        }

        return rechargeTable;
    }
}
