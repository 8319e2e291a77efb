/*
 * Holds one union's island data for the cross-nation war: name, nation, clear flag, level
 * progress, member list and island list. The island list is split into islands the union owns and
 * islands held by other unions.
 */
using UnityEngine;

public class CrossNationUnionIslands {

    public string unionId;
    public byte unionNationId;
    public string unionName;
    public byte clearSign;
    public byte unionIslandsLv;
    public int currentExp;
    public int maxExp;

    /// <summary>
    /// A plain flag set from outside. Unlike CrossNationIsland.IsSelfUnion, it does not compare
    /// against the player's guild.
    /// </summary>
    bool isSelfUnion = false;

    System.Collections.Generic.List<CrossNationUnionPlayer> crossNationUnionPlayerList = new System.Collections.Generic.List<CrossNationUnionPlayer>();
    System.Collections.Generic.List<CrossNationIsland> crossNationIslandList = new System.Collections.Generic.List<CrossNationIsland>();
    System.Collections.Generic.List<CrossNationIsland> crossNationCaptureIslandList = new System.Collections.Generic.List<CrossNationIsland>();

    public NationInfo nationInfo
    {
        get
        {
            return NationPool.GetNationInfo(unionNationId);
        }
    }

    public string UnionName
    {
        get
        {
            // unionName is split as "server.union". With no dot, both UnionName and
            // UnionServerName are empty.
            string[] nameArr = unionName.Split(new char[]{'.'});
            if (nameArr.Length > 1)
            {
                return nameArr[1];
            }
            return string.Empty;
        }
    }

    public string UnionServerName
    {
        get
        {
            string[] nameArr = unionName.Split(new char[]{'.'});
            if (nameArr.Length > 1)
            {
                return nameArr[0];
            }
            return string.Empty;
        }
    }

    public bool IsSelfUnion
    {
        get
        {
            return isSelfUnion;
        }
        set
        {
            isSelfUnion = value;
        }
    }

    public bool IsClear
    {
        get
        {
            // Only the value 1 counts as cleared; any other byte is false.
            if (clearSign == 1)
            {
                return true;
            }
            return false;
        }
    }

    public System.Collections.Generic.List<CrossNationIsland> GetSelfUnionIslandList()
    {
        // Builds a new list on each call, with the islands whose unionId equals this union's id.
        // GetCaptureUnionIslandList returns the rest, so together the two cover the whole island
        // list.
        System.Collections.Generic.List<CrossNationIsland> retList = new System.Collections.Generic.List<CrossNationIsland>();
        foreach (CrossNationIsland island in crossNationIslandList) 
        {
            if (island.unionId.Equals(unionId))
            {
                retList.Add(island);
            }
        }
        return retList;
    }

    public System.Collections.Generic.List<CrossNationIsland> GetCaptureUnionIslandList()
    {
        System.Collections.Generic.List<CrossNationIsland> retList = new System.Collections.Generic.List<CrossNationIsland>();
        foreach (CrossNationIsland island in crossNationIslandList)
        {
            if (!island.unionId.Equals(unionId))
            {
                retList.Add(island);
            }
        }
        return retList;
    }

    public void SetCrossNationUnionPlayerList(System.Collections.Generic.List<CrossNationUnionPlayer> list)
    {
        // Stores the given list itself, not a copy, so later changes by the caller show up here.
        crossNationUnionPlayerList = list;
    }

    public System.Collections.Generic.List<CrossNationUnionPlayer> GetCrossNationUnionPlayerList()
    {
        return crossNationUnionPlayerList;
    }

    public void SetCrossNationIslandList(System.Collections.Generic.List<CrossNationIsland> list)
    {
        crossNationIslandList = list;
    }

    public System.Collections.Generic.List<CrossNationIsland> GetCrossNationIslandList()
    {
        // Returns the stored list itself; changing it changes this object's data.
        return crossNationIslandList;
    }
}
