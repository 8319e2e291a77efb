using System.Collections.Generic;

/// <summary>
/// The props the player has put in effect for his next fights; a prop with a skill gives that skill
/// to the attacking fleet in each battle.
/// </summary>
public class PropController : IHandler
{
    private Player player;
    private List<AbsPropDelay> propList = new List<AbsPropDelay>();

    public HandlerType GetHanderType()
    {
        return HandlerType.Prop;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    public List<AbsPropDelay> GetPropList()
    {
        return propList;
    }
}
