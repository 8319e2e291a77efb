/*
 * Static definition of a factory level. Its two id lists are filled through the Add methods and
 * returned by reference, so callers see any later additions.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleShipFactoryInfo
{
    public ushort id;
    public byte level;
    public string enemyShipIds;
    public string dropShow;
    public string describe;
    public byte needLv;
    public int needCredit;
    public byte needRankLv;

    List<ushort> enemyShipIdList = new List<ushort>();
    List<ushort> dropItemIdList = new List<ushort>();

    public void AddEnemyShipId(ushort id)
    {
        enemyShipIdList.Add(id);
    }

    public List<ushort> GetEnemyShipIdList()
    {
        return enemyShipIdList;
    }

    public void AddDropItemId(ushort id)
    {
        dropItemIdList.Add(id);
    }

    public List<ushort> GetDropItemIdList()
    {
        return dropItemIdList;
    }
}
