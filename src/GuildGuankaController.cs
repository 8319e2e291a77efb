using System.Collections.Generic;

/// <summary>
/// The guild's stages: each stage's state (0 = the one being fought) and the health left on it, and
/// the enemy ships of the current stage as the server keeps them between members' fights.
/// </summary>
public class GuildGuankaController : IHandler
{
    public class GuankaData
    {
        public int id;
        public byte State;
        public int hp = 100;
    }

    private Player player;
    public List<GuankaData> GuankaList = new List<GuankaData>();
    public GuankaData curGuankaData;
    public List<GuildGuankaShip> EnemyShipList = new List<GuildGuankaShip>();

    public HandlerType GetHanderType()
    {
        return HandlerType.GuildGuanka;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    /// <summary>
    /// The enemy captains of a stage: the one each enemy ship's table row names.
    /// </summary>
    public List<Officer> GetCaptainList(int guankaId)
    {
        List<Officer> list = new List<Officer>();
        OfficerHandler handler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        if (handler == null)
            return list;
        foreach (GuildGuankaShip s in EnemyShipList)
        {
            WarshipInfo info = s.warshipInfo;
            if (info != null && info.enemyCaptain != 0)
                list.Add(handler.NewOfficer(0, info.enemyCaptain));
        }
        return list;
    }
}
