/*
 * Loads the nickname table and picks random name parts from it by id ranges. Read stores every row
 * twice: in a dictionary keyed by id for lookups, and in a list kept in file order. GetSecondName
 * uses the id of the last list entry as the top of its range, so that order matters.
 * RandomFamilyName and RandomFirstName use the first group of range constants, while GetFirstName
 * and GetSecondName use the second.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// 昵称池
/// </summary>
public class NicknamePool : IDatabase
{
    /// <summary>
    /// 姓表取值
    /// </summary>
    const int familyNameStart = 1;

    /// <summary>
    /// 姓结束
    /// </summary>
    const int familyNameEnd = 351;

    /// <summary>
    /// 名表取值
    /// </summary>
    const int firstNameStart = 10001;

    /// <summary>
    /// 名结束
    /// </summary>
    const int firstNameEnd = 10048;

    /// <summary>
    /// 名2
    /// </summary>
    const int SecondNameStart = 10000;
    const int FamilyNameStart = 0;
    const int FamilyNameEnd = 300;

    /// <summary>
    /// 昵称数据表
    /// </summary>
    static Dictionary<int, NicknameInfo> nicknameTable = new Dictionary<int, NicknameInfo>();

    /// <summary>
    /// Same rows as nicknameTable, in the order the file lists them.
    /// </summary>
    static List<NicknameInfo> nicknameList = new List<NicknameInfo>();

    /// <summary>
    /// 读表
    /// </summary>
    public override IEnumerator Read()
    {
        nicknameTable.Clear();
        nicknameList.Clear();
        NicknameInfo info = new NicknameInfo();

       yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/" + "nickname"));
        List<object> datas = XmlHelper.GetInstance().alList;

        foreach (object data in datas)
        {
            info = (NicknameInfo)data;
            // A repeated id makes Add throw.
            nicknameTable.Add((int)info.id, info);
        }

        for (int i = 0; i < datas.Count; i++)
        {
            info = (NicknameInfo)datas[i];
            nicknameList.Add(info);
        }
    }

    /// <summary>
    /// 重载表
    /// </summary>
    public override IEnumerator ReRead()
    {
        nicknameTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(Read());
        
    }

    /// <summary>
    /// 从昵称数据表中读取指定id的昵称
    /// </summary>
    /// <param name="id">昵称id号</param>
    /// <returns>指定昵称</returns>
    public static NicknameInfo GetNicknameInfo(ushort id)
    {
        if (nicknameTable.ContainsKey((int)id))
        {
            return nicknameTable[(int)id];
        }

        return null;
    }

    /// <summary>
    /// 从姓氏库中随机取得一个姓氏
    /// </summary>
    /// <returns></returns>
    public static string RandomFamilyName()
    {
        // The int overload of Random.Range excludes its upper bound, so ids 1 to 350 can be drawn.
        // An id with no row gives an empty string rather than another draw.
        int randomValue = UnityEngine.Random.Range(familyNameStart, familyNameEnd);
        if (nicknameTable.ContainsKey((ushort)randomValue))
        {
            return nicknameTable[(ushort)randomValue].txt;
        }
        return string.Empty;
    }

    /// <summary>
    /// 从名表中随机取得一个名字
    /// </summary>
    /// <returns></returns>
    public static string RandomFirstName()
    {
        // Draws ids 10001 to 10047, as the upper bound is excluded; a missing id returns an empty
        // string.
        int randomValue = UnityEngine.Random.Range(firstNameStart, firstNameEnd);
        if (nicknameTable.ContainsKey((ushort)randomValue))
        {
            return nicknameTable[(ushort)randomValue].txt;
        }
        return string.Empty;
    }

    public static string GetSecondName()
    {
        // The range runs from 10000 up to, but not including, the id of the last loaded row. For
        // example, a last id of 10048 gives draws from 10000 to 10047.
        int id = UnityEngine.Random.Range(SecondNameStart, (int)nicknameList[nicknameList.Count - 1].id );

        int error = 0;
        // Redraws at most 100 more times while the id has no row, then uses the last draw as it
        // is.
        while(!nicknameTable.ContainsKey(id) && error<100)
        {
            id = UnityEngine.Random.Range(SecondNameStart, (int)nicknameList[nicknameList.Count - 1].id);
            error++;
        }
        return nicknameTable[id].txt;
    }

    public static string GetFirstName()
    {
        // Draws ids 0 to 299 and keeps redrawing, with no limit, until one exists in the table.
        int id = UnityEngine.Random.Range(FamilyNameStart, FamilyNameEnd);
        while(!nicknameTable.ContainsKey(id))
        {
            id = UnityEngine.Random.Range(FamilyNameStart, FamilyNameEnd);
        }
        return nicknameTable[id].txt;
    }
}
