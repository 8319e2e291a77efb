/*
 * Drives one button in the limited activity list. SetItemValue stores an activity and Refresh
 * fills in its name, icon, red point, day label and selection mark, or hides the button when no
 * activity is bound. A click with an activity opens that activity's own panel for types 19 and 29.
 * Otherwise it sends the matching LimitActivityAction request, records the type as current on the
 * controller and shows the shared activity panel. A click with no activity opens the active reward
 * panel.
 */
using System;
using UnityEngine;

public class LimitActivityButtonItem : MonoBehaviour ,IItemValue
{
    public UILabel labName;
    public UILabel labName2;
    public UIIcon icon;
    public GameObject RedPointObj;
    public UILabel dayLabel;
    public GameObject selectObj;
    private LimitActivityData limitActivityData;
    int index;

    private LimitActivityController limitActivityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(Hand.HandlerType.LIMIT_ACTIVITY) as LimitActivityController; }
    }

    private LimitCaptainController limitCaptainController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(Hand.HandlerType.LimitCaptain) as LimitCaptainController; }
    }
   

    void Start()
    {
        // A button set on a screen with no event of its own is the daily points button.
        UIEventListener.Get(gameObject).onClick = go => { if (limitActivityData != null) OnCheckToggle(); else ShowActiveRrewardPanel(); };
    }

    public void SetItemValue(object item)
    {
        limitActivityData = (LimitActivityData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return this.limitActivityData;
    }

    public void Refresh()
    {
        if (limitActivityData != null)
        {
            base.gameObject.SetActive(true);
            labName.text = limitActivityData.name;
            if (labName2)
            {
                labName2.text = limitActivityData.name;
            }
            if (icon)
            {
                // The icon path appends the literal "2" after the activity's icon name.
                icon.SetIcon(Config.ActivityIconPath+limitActivityData.icon+"2");
            }
            if (limitActivityData.IsCanClaim)
            {
                RedPointObj.SetActive(true);
            }
            else
            {
                RedPointObj.SetActive(false);
            }
            // Each "{a}" in this config string is replaced by the day, so day 3 puts "3" in its
            // place.
            string str1 = Config.ConfigString[2533];
            if (dayLabel)
            {
                dayLabel.text = str1.Replace("{a}", limitActivityData.day.ToString());
            }
            if (selectObj)
            {
                // The controller's current type is narrowed to a byte to compare with the
                // activity's type byte.
                if ((byte)limitActivityController.currentLimitActivityType == limitActivityData.activityType)
                {
                    selectObj.SetActive(true);
                }
                else
                {
                    selectObj.SetActive(false);
                }
            }
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }

    public void OnCheckToggle()
    {
        // Leaving the spring festival first closes its festival view, whichever activity is chosen
        // next.
        if (limitActivityController.currentLimitActivityType == ActivityType.SPRING_FESTIVAL)
        {
            if (LimitActivityPanel.GetInstance() != null)
            {
                LimitActivityPanel.GetInstance().CloseFestival();
            }
        }
        if(limitActivityData.activityType == 19)
        {
            limitCaptainController.ApplyLimitCaptainData();
            // The captain data request is sent before this check, so both areas request it, but
            // Russian accounts get a separate panel and return early.
            if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
            {
                PanelManager.GetInstance().ShowPanel(Config.LimitCaptainPanel_Russian);
                return;
            }

            PanelManager.GetInstance().ShowPanel(Config.LimitCaptainPanel);
        }
        else if(limitActivityData.activityType == 29)
        {
            limitCaptainController.ApplyLimitShipData();
            PanelManager.GetInstance().ShowPanel(Config.LimitShipPanel);
        }
        else
        {
            // Types 19 and 29 never reach this branch, so they leave currentLimitActivityType
            // unchanged.
            if (LimitActivityPanel.GetInstance() != null)
            {
                LimitActivityPanel.GetInstance().ReSetPos();
            }

            if(limitActivityData.activityType == 54)
            {
                LimitActivityAction.GetInstance().ApplyLimitShip();
            }
            else if(limitActivityData.activityType == 46)
            {
                LimitActivityAction.GetInstance().ApplyPurchaseLottery();
            }
            else if (limitActivityData.activityType == 60)
            {
                LimitActivityAction.GetInstance().ApplyVipDayGift();
            }
            else if( limitActivityData.activityType == 61)
            {
                LimitActivityAction.GetInstance().ApplyVipWeekGift();
            }
            else if (limitActivityData.activityType == 57|| limitActivityData.activityType == 58|| limitActivityData.activityType == 62|| limitActivityData.activityType == 63)
            {
                LimitActivityAction.GetInstance().ApplyDiscount((ActivityType)limitActivityData.activityType);
            }
            else if(limitActivityData.activityType == 64)
            {
                LimitActivityAction.GetInstance().ApplyScoreShop();
            }
            else if(limitActivityData.activityType == 66)
            {
                LimitActivityAction.GetInstance().ApplyRechargeRebate();
            }
            else if(limitActivityData.activityType == 72)
            {
                LimitActivityAction.GetInstance().ApplyRefreshSpringFestival();
            }
            else if (limitActivityData.activityType == 74) 
            {
                StoredValueRankingAction.f_instance.GetStoreValueRankingData();
            }

            // Set for every type reaching this branch, including types with no request above,
            // before the shared panel is shown.
            limitActivityController.currentLimitActivityType = (ActivityType)limitActivityData.activityType;

            PanelManager.GetInstance().ShowPanel(Config.LimitActivityPanel);
        }
    }

    public void ShowActiveRrewardPanel()
    {
        PanelManager.GetInstance().ShowPanel(Config.ActiveRrewardPanel);
    }
}
