using System.Collections.Generic;

/// <summary>
/// The player being checked from a ranking: his id and the combat power of each of his ships.
/// </summary>
public class RankController : IHandler
{
    private bool isInitFinish = false;

    public int CheckPlayerId;
    public List<int> CombatList = new List<int>();

    public HandlerType GetHanderType()
    {
        return HandlerType.Rank;
    }

    public void Init(Player oPlayer)
    {
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }
}
