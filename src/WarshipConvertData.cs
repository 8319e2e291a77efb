/// <summary>
/// 船图转换后数据
/// </summary>
public class WarshipConvertData
{
    /// <summary>
    /// This is the key for warshipConvertInfo, which is looked up from BattleShipFactoryPool on
    /// every access rather than stored.
    /// </summary>
    public ushort blueMapId;

    private bool isHave;

    public WarshipConvertInfo warshipConvertInfo
    {
        get { return BattleShipFactoryPool.GetWarshipConvertInfo(blueMapId); }
    }

    /// <summary>
    /// The controller switches this to true when a reply reports the blueprint as owned, researched
    /// or converted.
    /// </summary>
    public bool IsHave
    {
        get { return isHave; }
        set { isHave = value; }
    }

    public bool IsCanDev
    {
        // True when the backpack holds an item whose id equals blueMapId.
        get
        {
            if (backpackController.GetData(blueMapId) != null)
                return true;
            return false;
        }
    }

    public bool IsCanBuild
    {
        // True only while the player has no warship with this blueprint's warshipId.
        get
        {
            if (warshipController.GetWarship(warshipConvertInfo.warshipId) == null)
                return true;
            return false;
        }
    }

    public bool IsCanVoncert
    {
        // True when the backpack holds at least needPageNum of the needPageId item. For example,
        // 30 needed and 32 held gives true, and a missing entry gives false.
        get
        {
            BackpackData data = backpackController.GetData(warshipConvertInfo.needPageId);
            if (data != null)
            {
                if (data.num >= warshipConvertInfo.needPageNum)
                    return true;
            }
            return false;
        }
    }

    public bool IsNeedRedPoint()
    {
        // The red point shows when the blueprint can be researched but is not yet owned.
        return IsCanDev && !IsHave;
    }

    private BackpackController backpackController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
    }

    private WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }
}
