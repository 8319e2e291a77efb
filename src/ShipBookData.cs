/*
 * Per-player state of one ship book entry: its table id and lit flag, with static data fetched
 * from ShipBookPool on each access.
 */
using UnityEngine;

public class ShipBookData
{
    public ushort infoId;

    private bool isLight = false;

    /// <summary>
    /// 图鉴静态信息
    /// </summary>
    public ShipBookInfo shipBookInfo
    {
        get { return ShipBookPool.GetShipBookInfo(infoId); }
    }

    /// <summary>
    /// 是否已激活
    /// </summary>
    public bool IsLight
    {
        get { return isLight;}
        set { isLight = value; }
    }
}
