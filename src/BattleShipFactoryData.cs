/*
 * Holds the per-level state of a ship factory stage. Its static data comes from
 * BattleShipFactoryPool by level, and CompareTo sorts instances by ascending level.
 */
using UnityEngine;
using System;

public class BattleShipFactoryData : IComparable
{
    public byte level;
    public byte fightTime;
    public byte openSign; //0:未开启, 1:开启

    public BattleShipFactoryInfo battleShipFactoryInfo
    {
        get
        {
            return BattleShipFactoryPool.GetBattleShipFactoryInfo(level);
        }
    }

    public bool IsOpen
    {
        get
        {
            if (openSign == 1)
            {
                return true;
            }

            return false;
        }
    }


    /// <summary>
    /// The cast throws if the argument is not a BattleShipFactoryData.
    /// </summary>
    public int CompareTo(object obj)
    {
        BattleShipFactoryData cObj = (BattleShipFactoryData)obj;
        return this.level.CompareTo(cObj.level);
    }

    public bool IsNeedRedPoint()
    {
        // Needs the level to be open and at least one fight remaining.
        if (openSign == 1 && fightTime > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 是否可以扫荡（本地判断）
    /// </summary>
    /// <returns></returns>
    public bool IsCanSaoDang()
    {
        // Only checks that a PlayerPrefs key exists, built from the player id, the text
        // BattleShipFactory and the level; the stored value is never read. Player id 7 at level 2
        // gives the key 7BattleShipFactory2.
        if (PlayerPrefs.HasKey(GameManager.GetInstance().GetPlayer().id+"BattleShipFactory" + level))
        {
            return true;
        }

        return false;
    }
}
