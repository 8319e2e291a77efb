/*
 * Read loads the two tables through XmlHelper one after the other, each after the previous
 * coroutine finishes, into static dictionaries that it clears first, so ReRead rebuilds
 * everything. Projects are keyed by row id. GetProjectInfo finds a row by type and level with a
 * linear scan and returns null when none matches. Tree rows are keyed by type, with a later row of
 * the same type replacing the earlier one, and each row gets its opened types and needed levels
 * filled from its $-separated fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The institute projects (Data/institutetech, one row per type and level) and the project tree
/// (Data/institutetechTree: the types each type opens, and at which level).
/// </summary>
public class InstitutePool : IDatabase
{
    private static Dictionary<int, ProjectInfo> projectInfoDic = new Dictionary<int, ProjectInfo>();
    private static Dictionary<byte, ProjectTreeInfo> projectTreeDic = new Dictionary<byte, ProjectTreeInfo>();

    public override IEnumerator Read()
    {
        projectInfoDic.Clear();
        projectTreeDic.Clear();

        ProjectInfo info = new ProjectInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/institutetech"));
        List<object> datas = XmlHelper.GetInstance().alList;
        foreach (object obj in datas)
        {
            info = (ProjectInfo)obj;
            // Add throws on a repeated id and stops the read, unlike the tree table below, which
            // overwrites.
            projectInfoDic.Add(info.id, info);
        }

        ProjectTreeInfo tree = new ProjectTreeInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(tree, "Data/institutetechTree"));
        datas = XmlHelper.GetInstance().alList;
        foreach (object obj in datas)
        {
            tree = (ProjectTreeInfo)obj;
            // "nextType$nextType" paired with "lv$lv": the types this one opens and the level it
            // must reach for each.
            if (!string.IsNullOrEmpty(tree.nextInstitutetechType) && !string.IsNullOrEmpty(tree.nextNeedLv))
            {
                string[] types = tree.nextInstitutetechType.Split('$');
                string[] lvs = tree.nextNeedLv.Split('$');
                // Pairs are taken up to the shorter list: types "3$4$5" with levels "10$20" add 3
                // at 10 and 4 at 20 and drop 5. A part that is not a number from 0 to 255 throws.
                for (int i = 0; i < types.Length && i < lvs.Length; i++)
                {
                    tree.AddNextProjectType(byte.Parse(types[i]));
                    tree.AddNextNeedLv(byte.Parse(lvs[i]));
                }
            }
            projectTreeDic[tree.institutetechType] = tree;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static ProjectInfo GetProjectInfoById(int id)
    {
        ProjectInfo info;
        projectInfoDic.TryGetValue(id, out info);
        return info;
    }

    public static ProjectInfo GetProjectInfo(byte type, byte lv)
    {
        foreach (ProjectInfo info in projectInfoDic.Values)
        {
            if (info.type == type && info.lv == lv)
                return info;
        }
        return null;
    }

    public static ProjectTreeInfo GetProjectTreeInfo(byte type)
    {
        ProjectTreeInfo tree;
        projectTreeDic.TryGetValue(type, out tree);
        return tree;
    }

    public static Dictionary<byte, ProjectTreeInfo> GetProjectTreeDic()
    {
        // Returns the live dictionary, not a copy.
        return projectTreeDic;
    }

    /// <summary>
    /// The lowest row of each project type, sorted by type.
    /// </summary>
    public static List<ProjectInfo> GetFirstLevelList()
    {
        SortedDictionary<byte, ProjectInfo> first = new SortedDictionary<byte, ProjectInfo>();
        foreach (ProjectInfo info in projectInfoDic.Values)
        {
            ProjectInfo old;
            // Keeps the smallest lv for each type: rows of type 2 at levels 3 and 1 leave the
            // level-1 row.
            if (!first.TryGetValue(info.type, out old) || info.lv < old.lv)
                first[info.type] = info;
        }
        return new List<ProjectInfo>(first.Values);
    }
}
