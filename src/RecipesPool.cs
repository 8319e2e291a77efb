/*
 * Loads recipe rows from "Data/recipes" and turns their '$'-separated id and count strings into
 * int lists. Rows that share an id are grouped into one list, so one id can hold several levels.
 * GetInfo then picks a row by id and level. The table is static and stays empty until Read
 * completes.
 */
using System.Collections;
using System.Collections.Generic;

public class RecipesPool : IDatabase
{
    private static Dictionary<int, List<recipesInfo>> tabel = new Dictionary<int, List<recipesInfo>>();

    public override IEnumerator Read()
    {
        tabel.Clear();

        recipesInfo newObj = new recipesInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObj, "Data/recipes"));
        List<object> datas = XmlHelper.GetInstance().alList;
        foreach (object obj in datas)
        {
            newObj = (recipesInfo)obj;
            newObj.CurrencyList = Currency.GetCurrencyListByString(newObj.upLevelNeedCurrencyTypeIds, newObj.upLevelNeedCurrencyNums);
            newObj.IDs = GetStringToInt(newObj.needElementId);
            newObj.Nums = GetStringToInt(newObj.needElementNum);

            // Rows with the same id are appended in load order instead of replacing each other.
            // This is what lets GetInfo choose among levels.
            if (tabel.ContainsKey(newObj.id))
            {
                tabel[newObj.id].Add(newObj);
            }
            else
            {
                List<recipesInfo> temp = new List<recipesInfo>();
                temp.Add(newObj);
                tabel.Add(newObj.id, temp);
            }
        }
    }
    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    /// <summary>
    /// Returns the first row in the id's list whose level equals LV. An unknown id or a missing
    /// level gives null.
    /// </summary>
    public static recipesInfo GetInfo(int ID, int LV)
    {
        if (tabel.ContainsKey(ID))
        {
            for (int i = 0; i < tabel[ID].Count; i++)
            {
                if (tabel[ID][i].level == LV)
                {
                    return tabel[ID][i];
                }
            }
        }

        return null;
    }

    public List<int> GetStringToInt(string id)
    {
        List<int> tabelId = new List<int>();
        // For example, "3$0$5" splits into "3", "0" and "5". The "0" pieces are skipped, giving
        // [3, 5]. int.Parse throws on any piece that is not a number, including the empty one in
        // "3$$5".
        string[] HaveID = id.Split('$');
        for (int i = 0; i < HaveID.Length; i++)
        {
            if (!HaveID[i].Equals("0"))
            {
                int T = int.Parse(HaveID[i]);
                tabelId.Add(T);
            }
        }
        return tabelId;
    }
}
