/*
 * Activity card for climbing double gold. Init wires BtnGo to ToGuanka, and Refresh sets a fixed
 * captain icon. ToGuanka checks the player's level against the open info fetched with id 20: if
 * the level is high enough it requests climbing data and opens the camp-check panel, otherwise it
 * shows that info's notice.
 */
using UnityEngine;

public class ClimbingDoubleGoldActivityItemGroup : AbsActivityItemGroup
{
    public UIIcon icon;

    ClimbingController climbingController
    {
        // The controller is looked up from the player's handlers on every access instead of being
        // cached.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController; }
    }

    public override void Init()
    {
        ArenaPanel.Button(gameObject, "BtnGo").onClick = go => ToGuanka();
    }

    public override void Refresh()
    {
        icon.SetIcon(Config.CaptainIconBigPath + "A_pao01");
    }
    
    public override ActivityType GetActivityType()
    {
        return ActivityType.CLIMBING_DOUBLE_GOLD;
    }

    public void ToGuanka()
    {
        ConstructionOpenInfo info = ConstructionPool.GetOpenInfo(20);
        if (GameManager.GetInstance().GetPlayer().level >= info.lv)
        {
            // The data request is made before the panel is shown, so the panel opens after the
            // request has been sent.
            climbingController.ApplyClimbingData();
            PanelManager.GetInstance().ShowPanel(Config.ClimbingCheckCampPanel);
        }
        else
        {
            TipManager.GetInstance().ShowFloatTip(info.notice);
        }
    }
}
