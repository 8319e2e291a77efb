/// <summary>
/// Activity card for the HONG_BAO event: Init wires BtnGo to open the stage map panel, and Refresh
/// has nothing to update.
/// </summary>
public class HongBaoActivityItemGroup : AbsActivityItemGroup
{
    public override void Init()
    {
        ArenaPanel.Button(gameObject, "BtnGo").onClick = go => ToGuanka();
    }

    public override void Refresh()
    {
    }
    
    public override ActivityType GetActivityType()
    {
        return ActivityType.HONG_BAO;
    }

    public void ToGuanka()
    {
        PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel);
    }
}
