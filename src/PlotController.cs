using System.Collections.Generic;

/// <summary>
/// The story: whether a plot is playing, and the friend ship it lends the player (the first ship of
/// the ship table) for the guide.
/// </summary>
public class PlotController : IHandler
{
    private Player player;
    public bool PlayPlot;

    public HandlerType GetHanderType()
    {
        return HandlerType.PLOT;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    public AbsWarship GetFriendShip()
    {
        WarshipController wc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        List<AbsWarship> friends = wc.GetFriendList();
        if (friends.Count > 0)
            return friends[0];
        List<int> ids = WarshipPool.GetTable();
        return ids.Count > 0 ? wc.AddFriendShip(ids[0]) : null;
    }
}
