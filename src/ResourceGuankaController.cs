using System.Collections.Generic;

/// <summary>
/// Resource levels: the type on screen and the level being fought.
/// </summary>
public class ResourceGuankaController : IHandler
{
    private bool isInitFinish = false;

    public ResourceGuankaType CurType = ResourceGuankaType.ResourceForBuilding;
    public ResourceGuankaInfo CurInfo;

    public HandlerType GetHanderType()
    {
        return HandlerType.ResourceGuanka;
    }

    public void Init(Player oPlayer)
    {
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    /// <summary>
    /// The enemy captains of level `id`: each enemy ship's default captain, in ship order.
    /// </summary>
    public List<Officer> GetOfficerList(int id)
    {
        List<Officer> list = new List<Officer>();
        OfficerHandler officerHandler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        foreach (int shipId in ResourceGuankaPool.GetShipIds(id))
        {
            WarshipInfo info = WarshipPool.GetWarshipInfo(shipId);
            Officer officer = info != null ? officerHandler.NewOfficerByInfo(info) : null;
            if (officer != null)
            {
                list.Add(officer);
            }
        }
        return list;
    }
}
