/*
 * Holds one node of the institute tech tree: the child project types it leads to and, in a
 * parallel list, the parent level each child needs. Loading code fills both lists through the Add
 * methods, and GetLv pairs them by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProjectTreeInfo
{
	public ushort id;
    public byte institutetechType;
    public string nextInstitutetechType;
    public string nextNeedLv;
    List<byte> nextProjectTypeList = new List<byte>();
    List<byte> nextNeedLvList = new List<byte>();

    public void AddNextProjectType(byte projectType)
    {
        nextProjectTypeList.Add(projectType);
    }

    public List<byte> GetNextProjectTypeList()
    {
        return nextProjectTypeList;
    }

    public void AddNextNeedLv(byte lv)
    {
        nextNeedLvList.Add(lv);
    }

    public List<byte> GetNextNeedLvList()
    {
        return nextNeedLvList;
    }

    /// <summary>
    /// Both lists must be filled in the same order. With next types [3,5] and levels [2,4],
    /// GetLv(5) returns 4; a type not in the list gives index -1, and the indexer throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public byte GetLv(byte type)
    {
        int index = nextProjectTypeList.IndexOf(type);
        return nextNeedLvList[index];
    }
}
