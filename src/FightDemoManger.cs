using System.Collections.Generic;

/// <summary>
/// The demo fight shown to a new player: both fleets' ship and captain ids, the enemy captains made
/// from them, and the plot that plays over it.
/// </summary>
public class FightDemoManger
{
    private static FightDemoManger instance;
    public short[] MyShipIDs = new short[0];
    public short[] EnemyShipIDs = new short[0];
    public short[] MyCaptainIDs = new short[0];
    public short[] EnemyCaptainIDs = new short[0];
    private List<Officer> captains;

    public static FightDemoManger GetInstance()
    {
        if (instance == null)
            instance = new FightDemoManger();
        return instance;
    }

    /// <summary>
    /// One enemy captain per enemy ship (made on first use).
    /// </summary>
    public List<Officer> captain_list
    {
        get
        {
            if (captains == null || captains.Count != EnemyShipIDs.Length)
            {
                captains = new List<Officer>();
                OfficerHandler handler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
                for (int i = 0; i < EnemyShipIDs.Length; i++)
                {
                    int infoId = i < EnemyCaptainIDs.Length ? EnemyCaptainIDs[i] : 0;
                    captains.Add(handler.NewOfficer(0, infoId));
                }
            }
            return captains;
        }
    }

    public void StartPlot()
    {
        PlotController plot = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PLOT) as PlotController;
        plot.PlayPlot = true;
    }
}
