using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Loads the tip table (Data/tip) for lookups by id.
/// </summary>
public class TipPool : IDatabase
{
    private static Dictionary<int, TipInfo> tipTable = new Dictionary<int, TipInfo>();

    public override IEnumerator Read()
    {
        tipTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new TipInfo(), "Data/tip"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            TipInfo info = (TipInfo)obj;
            tipTable[info.id] = info;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    /// <summary>
    /// A copy, so a caller filling in its wildcards leaves the table as it is.
    /// </summary>
    public static TipInfo GetTipInfo(int id)
    {
        TipInfo info;
        if (tipTable.TryGetValue(id, out info))
        {
            TipInfo copy = new TipInfo();
            copy.id = info.id;
            copy.description = info.description;
            return copy;
        }
        return null;
    }
}
