/*
 * Loads the shop goods table into a static dictionary shared by all instances and answers lookups
 * by id. Read clears the table, waits for XmlHelper to load the rows, then splits each row's two
 * '$'-joined number strings into int lists. ReRead simply runs Read again.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The shop goods table (Data/shopGoods), rows by id.
/// </summary>
public class ShopGoodsPool : IDatabase
{
    private static Dictionary<int, MallGoodsInfo> table = new Dictionary<int, MallGoodsInfo>();

    public override IEnumerator Read()
    {
        table.Clear();
        MallGoodsInfo info = new MallGoodsInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/shopGoods"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            info = (MallGoodsInfo)obj;
            info.GoodsNum_List = ParseList(info.goodsNums);
            info.CurrencyNum_list = ParseList(info.currencyNums);
            // A row whose id repeats overwrites the earlier one.
            table[info.id] = info;
        }
    }

    private static List<int> ParseList(string str)
    {
        List<int> list = new List<int>();
        // Pieces that are not whole numbers are dropped: "10$20$x" gives [10, 20], and null gives
        // an empty list.
        foreach (string s in (str ?? string.Empty).Split('$'))
        {
            int v;
            if (int.TryParse(s, out v))
            {
                list.Add(v);
            }
        }
        return list;
    }

    public static MallGoodsInfo GetMallGoodsInfo(int id)
    {
        MallGoodsInfo info;
        // An unknown id returns null.
        table.TryGetValue(id, out info);
        return info;
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }
}
