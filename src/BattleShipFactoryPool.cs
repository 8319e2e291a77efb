/*
 * Fills four static lookup tables in a fixed order: factory data by level, warship blueprint
 * conversions by blueprint id, drawing-map data by level, and cv page conversions by required item
 * id. Each step starts a helper load, waits for it, then walks the helper's alList before the next
 * load begins. Factory and conversion rows carry '$'-separated strings, which are parsed into ids,
 * currencies and amounts on the row objects. Lookups return null for missing keys.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class BattleShipFactoryPool : IDatabase
{
    private static Dictionary<byte, BattleShipFactoryInfo> battleShipFactoryTable = new Dictionary<byte, BattleShipFactoryInfo>();
	private static Dictionary<ushort, WarshipConvertInfo> factoryBlueMapTable = new Dictionary<ushort, WarshipConvertInfo>();
    private static Dictionary<byte, DrawBlueMapInfo> drawBlueMapTable = new Dictionary<byte, DrawBlueMapInfo>();
	private static Dictionary<int, CvPageConvertInfo> cvPageConvertMapTable = new Dictionary<int, CvPageConvertInfo>();

	public override IEnumerator Read()
    { 
		// Only three tables are cleared here. The cv page table is cleared inside
		// ReadCvPageConvert.
		factoryBlueMapTable.Clear();
        battleShipFactoryTable.Clear();
        drawBlueMapTable.Clear();
        BattleShipFactoryInfo newFactory = new BattleShipFactoryInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newFactory, "Data/warshipFactory"));
		List<object> datas = XmlHelper.GetInstance().alList;
        foreach(var d in datas) {
            newFactory = (BattleShipFactoryInfo)d;
            // A value such as "101$102" adds ships 101 and 102. An empty or non-numeric part makes
            // ushort.Parse throw FormatException, which ends Read.
            string[] shipIdStrs = newFactory.enemyShipIds.Split('$');
            foreach (string value in shipIdStrs)
            {
                newFactory.AddEnemyShipId(ushort.Parse(value));
            }
            string[] itemIdStrs = newFactory.dropShow.Split('$');
            foreach (string value in itemIdStrs)
            {
                newFactory.AddDropItemId(ushort.Parse(value));
            }
            // A repeated level throws ArgumentException, unlike the mapping and cv page tables
            // below, which keep the first row.
            battleShipFactoryTable.Add(newFactory.level, newFactory);
        }
        WarshipConvertInfo newInfo = new WarshipConvertInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newInfo, "Data/warshipConvert"));
        List<object> blueMapDatas = XmlHelper.GetInstance().alList;
		foreach(object obj in blueMapDatas) {
            newInfo = (WarshipConvertInfo)obj;
            // The two strings are parallel lists: the i-th type pairs with the i-th amount. For
            // example, "1$2" with "500$20" gives type 1 with 500 and type 2 with 20. If there are
            // fewer amounts than types, indexing throws IndexOutOfRangeException.
            string[] currencyIdStr = newInfo.buyNeedCurrencyTypeIds.Split('$');
            string[] currencyNumStr = newInfo.buyNeedCurrencyNums.Split('$');
            for (int i = 0; i < currencyIdStr.Length; i++)
            {
                Currency currency = new Currency();
                // The part is parsed as a byte and then cast to the enum, so values outside 0 to
                // 255 fail to parse.
                currency.type =(Currency.CURRENCY_TYPE)byte.Parse(currencyIdStr[i]);
                currency.restAmount = int.Parse(currencyNumStr[i]);
                newInfo.AddCurrency(currency);
            }
			factoryBlueMapTable.Add(newInfo.blueprintId, newInfo);
		}
        DrawBlueMapInfo drawBlueMapInfo = new DrawBlueMapInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(drawBlueMapInfo, "Data/mapping"));
        List<object> drawMapDatas = XmlHelper.GetInstance().alList;
        foreach (object obj in drawMapDatas)
        {
            drawBlueMapInfo = (DrawBlueMapInfo)obj;
            // Only the first row for each level is kept. Later rows with the same level are
            // skipped without error.
            if (!drawBlueMapTable.ContainsKey(drawBlueMapInfo.level))
            {
                drawBlueMapTable.Add(drawBlueMapInfo.level, drawBlueMapInfo);
            }
        }
		// The cv page load runs as the last step, so Read and ReRead finish only after all four
		// tables are filled.
		yield return GameManager.GetInstance ().StartCoroutine (ReadCvPageConvert ());
    }
	/// <summary>
	/// Being public, it can also be started on its own. It clears and refills only the cv page
	/// table.
	/// </summary>
	public  IEnumerator ReadCvPageConvert()
	{
		cvPageConvertMapTable.Clear();
		CvPageConvertInfo cvPageConvertInfo = new CvPageConvertInfo();
		yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(cvPageConvertInfo, "Data/cvPageConvert"));
		List<object> datas = XmlHelper.GetInstance().alList;
		foreach (object obj in datas)
		{
			cvPageConvertInfo = (CvPageConvertInfo)obj;
			// Rows are keyed by convertNeedItemId and the first one wins, so GetCvPageConvertInfo
			// takes that item id, not a row id.
			if (!cvPageConvertMapTable.ContainsKey(cvPageConvertInfo.convertNeedItemId))
			{
				cvPageConvertMapTable.Add(cvPageConvertInfo.convertNeedItemId, cvPageConvertInfo);
			}
		}
	}
    /// <summary>
    /// Waits for Read, so this returns once the tables are refilled.
    /// </summary>
    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static BattleShipFactoryInfo GetBattleShipFactoryInfo(byte level)
    {
        if (battleShipFactoryTable.ContainsKey(level))
        {
            return battleShipFactoryTable[level];
        }

        return null;
    }
	public static WarshipConvertInfo GetWarshipConvertInfo(ushort blueMapId){
		if (factoryBlueMapTable.ContainsKey (blueMapId)) {
			return factoryBlueMapTable [blueMapId];
		}

		return null;
	}
	public static Dictionary<ushort, WarshipConvertInfo> GetFactoryBlueMapTable(){
		// Returns the live dictionary, not a copy.
		return factoryBlueMapTable;
	}
    public static DrawBlueMapInfo GetDrawBlueMapInfo(byte level)
    {
        if (drawBlueMapTable.ContainsKey(level))
        {
            return drawBlueMapTable[level];
        }
        return null;
    }
	public static CvPageConvertInfo GetCvPageConvertInfo(int id)
	{
		if (cvPageConvertMapTable.ContainsKey (id)) {
			return cvPageConvertMapTable [id];
		}
		return null;
	}
	public static List<CvPageConvertInfo> GetCvPageConvertInfoList(){
		// Each call builds a new list in dictionary enumeration order. Changing the list leaves
		// the table alone, but the entries are shared.
		List<CvPageConvertInfo> lists = new List<CvPageConvertInfo>();
		foreach (var info in cvPageConvertMapTable.Values) {
			lists.Add (info);
		}
		return lists;

	}
}
