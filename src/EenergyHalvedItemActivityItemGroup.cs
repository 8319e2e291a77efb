/*
 * Activity card for the energy-halved event. Init wires BtnGo to open the stage map, and Refresh
 * sets a fixed icon and shows the current ENERGY_HALVED discount from the limit-activity
 * controller as a negative percentage.
 */
using UnityEngine;

public class EenergyHalvedItemActivityItemGroup : AbsActivityItemGroup
{
    public UIIcon icon;
    public UILabel discountLabel;

    LimitActivityController limitActivityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController; }
    }

    public override void Init()
    {
        ArenaPanel.Button(gameObject, "BtnGo").onClick = go => ToGuanka();
    }

    public override void Refresh()
    {
        icon.SetIcon(Config.CaptainIconBigPath + "B_shui01");
        // The code treats the discount as parts of 10000 and uses integer division. A value of
        // 5000 shows "-50%", and 7550 gives 2450/100 = 24, so it shows "-24%".
        discountLabel.text = "-" + (10000 - limitActivityController.GetDisCount(ActivityType.ENERGY_HALVED))/100 + "%";
    }
    
    public override ActivityType GetActivityType()
    {
        return ActivityType.ENERGY_HALVED;
    }

    public void ToGuanka()
    {
        PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel);
    }
}
