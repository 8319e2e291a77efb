/*
 * Activity card for the stage double-gold event: Init wires BtnGo to open the stage map panel, and
 * Refresh only sets a fixed captain icon.
 */
using UnityEngine;

public class GuankaDoubleGoldActivityItemGroup : AbsActivityItemGroup
{
    public UIIcon icon;

    public override void Init()
    {
        // The "BtnGo" child is found by name, so the prefab must contain a child with that name.
        ArenaPanel.Button(gameObject, "BtnGo").onClick = go => ToGuanka();
    }

    public override void Refresh()
    {
        icon.SetIcon(Config.CaptainIconBigPath + "B_shui01");
    }
    
    public override ActivityType GetActivityType()
    {
        return ActivityType.GUANKA_DOUBLE_GOLD;
    }

    public void ToGuanka()
    {
        PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel);
    }
}
