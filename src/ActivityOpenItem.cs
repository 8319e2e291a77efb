/*
 * Turns one activity type into a clickable list entry. SetItemType is called by the panel's item
 * pool with a boxed byte. It picks an icon name and a config text for the type and fills the
 * labels. It then shows or hides the red point from the activity controller's claim state and
 * points the click message at the open or grow-up activity panel. Awake makes sure the toggle and
 * the button message exist, since SetItemType and ActivityPanel rely on both.
 */
using UnityEngine;

public class ActivityOpenItem : MonoBehaviour
{
    /// <summary>
    /// Set by SetItemType; ActivityPanel compares it with its viewed type to pick the toggled entry
    /// and the content group.
    /// </summary>
    public ActivityType activityType;
    public UIIcon icon;
    public UILabel nameLabel;
    /// <summary>
    /// Active only while the controller reports a new claim for this type, re-evaluated on each
    /// SetItemType call.
    /// </summary>
    public GameObject RedPoint;
    /// <summary>
    /// Picks which panel receives the click message: Open targets the activity panel, any other
    /// value the grow-up panel.
    /// </summary>
    public ActivityController.ActivityPanelType panelType = ActivityController.ActivityPanelType.Open;


    /// <summary>
    /// Second icon and label, filled only by the two-part entries (arena rank, stage stars, player
    /// level, build level, VIP exp) and only when assigned in the inspector.
    /// </summary>
    public UIIcon icon2;
    public UILabel nameLabel2;

    /// <summary>
    /// Used in place of nameLabel for the America area on the two-part entries; nameLabel_US itself
    /// is not null-checked there, so those entries need it assigned.
    /// </summary>
    public UILabel nameLabel_US;
    public UILabel nameLabel2_US;

    void Awake()
    {
        // ActivityPanel.RefreshActivity reads the UIToggle, and the UIButtonMessage sends
        // OnClickActivity to the target chosen in SetItemType; both are added only when missing,
        // so an existing setup is kept.
        if (!GetComponent<UIToggle>()) gameObject.AddComponent<UIToggle>();
        if (!GetComponent<UIButtonMessage>()) gameObject.AddComponent<UIButtonMessage>().functionName = "OnClickActivity";
    }

    public byte GetActivityTypeId()
    {
        return (byte)activityType;
    }

    /// <summary>
    /// The (byte) unbox needs a boxed byte, as the panel pool passes; a boxed int would throw
    /// InvalidCastException. A type with no case below keeps the default icon and leaves
    /// nameLabel's text unchanged.
    /// </summary>
    public void SetItemType(object type)
    {
        activityType = (ActivityType)((byte)type);
        // Default icon name, used for any type without its own case.
        string iconName = "huodong_x_n1";
        switch (activityType)
        {
            case ActivityType.Regression_SEVEN_DAY:
                iconName = "huodong_x_n16";
                nameLabel.text = Config.ConfigString[6672];
                break;
            case ActivityType.SEVEN_DAY:
                iconName = "huodong_x_n1";
                nameLabel.text = Config.ConfigString[1619];
                break;
            case ActivityType.CLAIM_ENERGY:
                iconName = "huodong_x_n2";
                nameLabel.text = Config.ConfigString[1622];
                break;
            case ActivityType.ARENA_RANK:
                iconName = "xshd_jjc_1";
                nameLabel.text = Config.ConfigString[2010];
                if (icon2 != null)
                {
                    icon2.SetIcon(Config.ActivityIconPath + "xshd_jjc_2");
                }
                if (nameLabel2 != null)
                {
                    nameLabel2.text = Config.ConfigString[2010];
                }
                // For the America area the name moves to the _US labels. nameLabel2 and
                // nameLabel2_US are only disabled when present, as with their text setters above.
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                {
                    nameLabel.enabled = false;
                    if (nameLabel2 != null) nameLabel2.enabled = false;

                    nameLabel_US.text = Config.ConfigString[2010];
                    if (nameLabel2_US != null)
                    {
                        nameLabel2_US.text = Config.ConfigString[2010];
                    }
                }
                else
                {
                    nameLabel_US.enabled = false;
                    if (nameLabel2_US != null) nameLabel2_US.enabled = false;
                }
                break;
            case ActivityType.CLAIM_PRESTIGE:
                iconName = "huodong_x_n4";
                nameLabel.text = Config.ConfigString[1624];
                break;
            case ActivityType.FRUIT_MACHINE:
                iconName = "huodong_x_n5";
                nameLabel.text = Config.ConfigString[1626];
                break;
            case ActivityType.GROWTH_FUND:
                iconName = "huodong_x_n7";
                nameLabel.text = Config.ConfigString[1620];
                break;
            case ActivityType.GUANKA_STAR:
                iconName = "xshd_tgjl_1";
                nameLabel.text = Config.ConfigString[2009];
                if (icon2 != null)
                {
                    icon2.SetIcon(Config.ActivityIconPath + "xshd_tgjl_2");
                }
                if (nameLabel2 != null)
                {
                    nameLabel2.text = Config.ConfigString[2009];
                }
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                {
                    nameLabel.enabled = false;
                    if (nameLabel2 != null) nameLabel2.enabled = false;

                    nameLabel_US.text = Config.ConfigString[2009];
                    if (nameLabel2_US != null)
                    {
                        nameLabel2_US.text = Config.ConfigString[2009];
                    }
                }
                else
                {
                    nameLabel_US.enabled = false;
                    if (nameLabel2_US != null) nameLabel2_US.enabled = false;
                }
                break;
            // Shares the config text of PLAYER_LEVEL but keeps a single icon and no _US handling.
            case ActivityType.LEVEL_REWARD:
                iconName = "huodong_x_n8";
                nameLabel.text = Config.ConfigString[2008];
                break;
            case ActivityType.MONTH_CARD:
                iconName = "huodong_x_n6";
                nameLabel.text = Config.ConfigString[1621];
                break;
            case ActivityType.MONTH_ITEM_CARD:
                iconName = "huodong_x_n14";
                nameLabel.text = Config.ConfigString[3611];
                break;
            case ActivityType.WEEK_ITEM_CARD:
                iconName = "huodong_x_n17";
                nameLabel.text = Config.ConfigString[3625];
                break;
            case ActivityType.OPEN_BOXES:
                iconName = "huodong_x_n3";
                nameLabel.text = Config.ConfigString[1623];
                break;
            case ActivityType.PLAYER_LEVEL:
                iconName = "xshd_dengji_1";
                nameLabel.text = Config.ConfigString[2008];
                if (icon2 != null)
                {
                    icon2.SetIcon(Config.ActivityIconPath + "xshd_dengji_2");
                }
                if (nameLabel2 != null)
                {
                    nameLabel2.text = Config.ConfigString[2008];
                }
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                {
                    nameLabel.enabled = false;
                    if (nameLabel2 != null) nameLabel2.enabled = false;

                    nameLabel_US.text = Config.ConfigString[2008];
                    if (nameLabel2_US != null)
                    {
                        nameLabel2_US.text = Config.ConfigString[2008];
                    }
                }
                else
                {
                    nameLabel_US.enabled = false;
                    if (nameLabel2_US != null) nameLabel2_US.enabled = false;
                }
                break;
            case ActivityType.BUILD_LEVEL_UP:     
                iconName = "xshd_jsjl_1";
                nameLabel.text = Config.ConfigString[2685];
                if (icon2 != null)
                {
                    icon2.SetIcon(Config.ActivityIconPath + "xshd_jsjl_2");
                }
                if (nameLabel2 != null)
                {
                    nameLabel2.text = Config.ConfigString[2685];
                }
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                {
                    nameLabel.enabled = false;
                    if (nameLabel2 != null) nameLabel2.enabled = false;

                    nameLabel_US.text = Config.ConfigString[2685];
                    if (nameLabel2_US != null)
                    {
                        nameLabel2_US.text = Config.ConfigString[2685];
                    }
                }
                else
                {
                    nameLabel_US.enabled = false;
                    if (nameLabel2_US != null) nameLabel2_US.enabled = false;
                }
                break;
            // Uses the same icon name as CLAIM_ENERGY, with its own text.
            case ActivityType.SLOT_MACHINE:
                iconName = "huodong_x_n2";
                nameLabel.text = Config.ConfigString[1625];
                break;
            case ActivityType.PURCHASE_FRIST:
                iconName = "huodong_x_n11";
                nameLabel.text = Config.ConfigString[510];
                break;
            case ActivityType.MONTH_CHECK:
                iconName = "huodong_x_n12";
                nameLabel.text = Config.ConfigString[1264];
                break;
			case ActivityType.VIP_GIFT:
				iconName = "huodong_x_n13";
				nameLabel.text = Config.ConfigString[3511];
				break;
            case ActivityType.Diamond_Weekly_Cared:
                iconName = "huodong_x_n18";
                // The config text holds a literal backslash followed by n; it is turned into a
                // real line break so the label can wrap.
                nameLabel.text = Config.ConfigString[6710].Replace("\\n", "\n");
                break;
            case ActivityType.VIP_EXP:
                iconName = "xshd_mfvip_1";
                nameLabel.text = Config.ConfigString[3584];
                if (icon2 != null)
                {
                    icon2.SetIcon(Config.ActivityIconPath + "xshd_mfvip_2");
                }
                if (nameLabel2 != null)
                {
                    nameLabel2.text = Config.ConfigString[3584];
                }
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                {
                    nameLabel.enabled = false;
                    if (nameLabel2 != null) nameLabel2.enabled = false;

                    nameLabel_US.text = Config.ConfigString[3584];
                    if (nameLabel2_US != null)
                    {
                        nameLabel2_US.text = Config.ConfigString[3584];
                    }
                }
                else
                {
                    nameLabel_US.enabled = false;
                    if (nameLabel2_US != null) nameLabel2_US.enabled = false;
                }
                break;
            case ActivityType.CAPTAIN_RECORD:
                iconName = "huodong_x_n15";
                nameLabel.text = Config.ConfigString[3623];
                break;
        }
		
        
        // Unity's bool test on a component is false when it is unassigned or destroyed, so an item
        // without an icon skips this step.
        if (icon)
        {
            icon.SetIcon(Config.ActivityIconPath + iconName);
        }

        if (RedPoint)
        {
            // Read from the controller at this moment, so the red point reflects the state as of
            // the latest refresh of the list.
            bool newClaim = activityController.IsNewClaimByType(activityType);
            if (newClaim)
            {
                RedPoint.SetActive(true);
            }
            else
            {
                RedPoint.SetActive(false);
            }
        }

        // When GetPanel returns null the button target keeps whatever value it had before.
        if (panelType == ActivityController.ActivityPanelType.Open)
        {
            ActivityPanel panel = PanelManager.GetInstance().GetPanel(Config.ActivityPanel) as ActivityPanel;
            if(panel != null)
            {
                GetComponent<UIButtonMessage>().target = panel.gameObject;
            }      
        }
        else
        {
            // Both branches hand the click to an ActivityPanel, which is where OnClickActivity
            // lives.
            ActivityPanel panel = (ActivityPanel)PanelManager.GetInstance().GetPanel(Config.ActivityGrowUpPanel);
            if (panel != null)
            {
                GetComponent<UIButtonMessage>().target = panel.gameObject;
            }
        }
    }

    /// <summary>
    /// Fetched from the player's handlers on every read, not cached.
    /// </summary>
    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }
}
