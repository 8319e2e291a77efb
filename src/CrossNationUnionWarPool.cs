/*
 * Loads island level-up rows from an XML data file into static tables and serves them through
 * static getters. Read clears the tables, waits for a coroutine to parse the file, then reads the
 * helper's shared result list; getters return null for absent keys.
 */
using System.Collections;
using System.Collections.Generic;

public class CrossNationUnionWarPool : IDatabase
{
    static Dictionary<int, CrossNationIslandInfo> crossNationIslandTable = new Dictionary<int, CrossNationIslandInfo>();
    static Dictionary<ushort, CrossNationUnionWarMissionInfo> crossNationMissionTable = new Dictionary<ushort, CrossNationUnionWarMissionInfo>();

    public override IEnumerator Read()
    {
        // Clearing first lets Read run again without duplicate-key errors from the Add calls
        // below.
        crossNationIslandTable.Clear();
        crossNationMissionTable.Clear();

        CrossNationIslandInfo crossNationIslandInfo = new CrossNationIslandInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(crossNationIslandInfo, "Data/lianmengIslandLvUp"));
        // The result list is shared helper state, so it is read only after the yield above
        // returns.
        List<object> data = XmlHelper.GetInstance().alList;
        foreach (object document in data)
        {
            crossNationIslandInfo = (CrossNationIslandInfo)document;
            // Add throws if two rows share a level.
            crossNationIslandTable.Add((int)crossNationIslandInfo.level, crossNationIslandInfo);
        }
    }

    public override IEnumerator ReRead()
    {
        // Waits for Read, so ReRead finishes once the tables are refilled.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static CrossNationIslandInfo GetCrossNationIslandInfo(int unionIslandLv)
    {
        if (crossNationIslandTable.ContainsKey(unionIslandLv))
        {
            return crossNationIslandTable[unionIslandLv];
        }

        return null;
    }

    public static CrossNationUnionWarMissionInfo GetCrossNationMissionTable(ushort id)
    {
        if (crossNationMissionTable.ContainsKey(id))
        {
            return crossNationMissionTable[id];
        }

        return null;
    }
}
