/*
 * Per-level state of blueprint drawing; its static data comes from BattleShipFactoryPool by level.
 */
using UnityEngine;

public class DrawBlueMapData
{
    public byte level;
    public byte freeTime;
    public ushort costDiamond;
    public ushort tenCostDiamond;
    public byte openSign;

    public DrawBlueMapInfo drawBlueMapInfo
    {
        get
        {
            return BattleShipFactoryPool.GetDrawBlueMapInfo(level);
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

    public bool IsNeedRedPoint()
    {
        // The red point needs the level to be open and at least one free draw left.
        if (openSign == 1 && freeTime > 0)
        {
            return true;
        }

        return false;
    }
}
