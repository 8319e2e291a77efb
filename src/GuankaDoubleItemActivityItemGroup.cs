/*
 * Activity card for the stage double-item event: Init wires BtnGo to open the stage map panel, and
 * Refresh only sets a fixed captain icon.
 */
using UnityEngine;

public class GuankaDoubleItemActivityItemGroup : AbsActivityItemGroup
{
    public UIIcon icon;

    public override void Init()
    {
        // The lambda ignores the clicked object; any click on BtnGo opens the same panel.
        ArenaPanel.Button(gameObject, "BtnGo").onClick = go => ToGuanka();
    }

    public override void Refresh()
    {
        icon.SetIcon(Config.CaptainIconBigPath + "A_shui01");
    }
    
    public override ActivityType GetActivityType()
    {
        return ActivityType.GUANKA_DOUBLE_ITEM;
    }

    public void ToGuanka()
    {
        PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel);
    }
}
