/*
 * Keeps the client-side lit state of every ship book entry and turns it into combined fight
 * properties. Init creates one unlit ShipBookData per row of the ShipBookPool table. Replies
 * decoded by ArtBookAction then call LightArtBook, which sets entries lit and calls
 * WarshipController.RefreshSpellBuff. Ids lit by a single-item reply are also kept in lightIdList.
 * ShipBookItem reads that list to show a new-ship sign and removes an id once its detail is
 * opened. Panels read the live lists directly.
 */
using System.Collections.Generic;

public class ArtBookController : IHandler
{
    /// <summary>
    /// 添加战舰卡片时刷新技能
    /// </summary>
    public bool IsLightShipBook = false;
    /// <summary>
    /// Holds one entry per table row, in the table's enumeration order. Entries are created once in
    /// Init and are only ever switched from unlit to lit.
    /// </summary>
    private List<ShipBookData> shipBookDataList = new List<ShipBookData>();
    /// <summary>
    /// Holds ids lit one at a time during play; ShipBookItem removes ids from this same list.
    /// </summary>
    private List<ushort> lightIdList = new List<ushort>();

    private bool isInitFinish;

    /// <summary>
    /// 获取句柄类型
    /// </summary>
    public HandlerType GetHanderType()
    {
        return HandlerType.ArtBook;
    }

    /// <summary>
    /// 初始化控制器
    /// </summary>
    /// <param name="oPlayer"></param>
    public void Init(Player oPlayer)
    {
        // Must run before any lookup here, because the list starts empty and is filled only from
        // the pool table.
        Dictionary<ushort, ShipBookInfo> AllShipbookInfoList = ShipBookPool.GetShipBookTable();
        foreach (ShipBookInfo shipBookInfo in AllShipbookInfoList.Values)
        {
            ShipBookData data = new ShipBookData();
            data.infoId = shipBookInfo.id;
            shipBookDataList.Add(data);
        }

        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    private WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    /// <summary>
    /// 激活图鉴
    /// </summary>
    /// <param name="bookType"> 图鉴类型 </param>
    public void ApplyLightArtBookList(ArtBookType bookType)
    {
        ArtBookAction.GetInstance().ApplyLightArtBookList((byte)bookType);
    }

    /// <summary>
    /// 接收 激活的图鉴列表
    /// </summary>
    /// <param name="bookTypeId"> 图鉴类型 </param>
    /// <param name="idList">infoId列表 </param>
    public void OnApplyLightArtBookList(byte bookTypeId, List<ushort> idList)
    {
        // Whole-list replies touch neither lightIdList nor IsLightShipBook, so entries lit this
        // way get no new-ship sign.
        LightArtBook((ArtBookType)bookTypeId, idList);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }


    /// <summary>
    /// 点亮图鉴
    /// </summary>
    public void OnApplyLightArtBook(byte bookTypeId, ushort artBookItemId)
    {
        List<ushort> idList = new List<ushort>();
        idList.Add(artBookItemId);
        LightArtBook((ArtBookType)bookTypeId, idList);
        // Added after LightArtBook, so the entry is already lit when panels check the id; an id
        // lit twice is stored twice.
        this.lightIdList.AddRange(idList);
        IsLightShipBook = true;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 更改图鉴属性点亮状态
    /// </summary>
    /// <param name="type"></param>
    /// <param name="idList"></param>
    public void LightArtBook(ArtBookType type, List<ushort> idList)
    {
        // Only the WARSHIP type changes state; ids of any other type are ignored.
        switch (type)
        {
            case ArtBookType.WARSHIP:
                foreach (ShipBookData shipBookData in shipBookDataList)
                {
                    // Ids with no matching entry are skipped, and duplicates in idList just set
                    // the same flag again.
                    if (idList.Contains(shipBookData.infoId))
                    {
                        shipBookData.IsLight = true;
                    }
                }

                // Spell buffs are recomputed with the owned and in-team warships even when no
                // entry matched.
                WarshipController.RefreshSpellBuff(warshipController.GetWarshipList(true), warshipController.GetInTeamWarShip());
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 获得图鉴属性
    /// </summary>
    public FightPropertyTable GetFightProperty()
    {
        // Starts from an empty table and merges in the property table of each lit entry, so with
        // no lit entries the result stays empty.
        FightPropertyTable table = new FightPropertyTable();
        foreach (ShipBookData shipBookData in shipBookDataList)
        {
            if (shipBookData.IsLight)
            {
                table.MergeTable(shipBookData.shipBookInfo.GetFightProperty());
            }
        }

        return table;
    }

    public ShipBookData GetShipBookData(ushort infoId)
    {
        foreach (ShipBookData shipBookData in shipBookDataList)
        {
            if (shipBookData.infoId == infoId)
            {
                return shipBookData;
            }
        }

        return null;
    }

    public List<ShipBookData> GetShipBookDataList()
    {
        // Returns the live list, not a copy, so callers see later lit changes.
        return shipBookDataList;
    }

    public List<ShipBookData> GetLightShipBookList()
    {
        List<ShipBookData> lightList = new List<ShipBookData>();
        foreach (ShipBookData shipBookData in shipBookDataList)
        {
            if (shipBookData.IsLight)
            {
                lightList.Add(shipBookData);
            }
        }

        return lightList;
    }

    public List<ushort> GetLightIdList()
    {
        return lightIdList;
    }

    /// <summary>
    /// 根据战舰ID来查找对应的图鉴
    /// </summary>
    public ShipBookData GetShipBookDataByShipId(ushort warshipId)
    {
        foreach (ShipBookData shipBookData in shipBookDataList)
        {
            // Returns the first entry whose warship id matches, or null when none does.
            if (shipBookData.shipBookInfo.warShipId == warshipId)
            {
                return shipBookData;
            }
        }

        return null;
    }
}
