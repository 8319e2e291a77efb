/*
 * Panel for the growth fund activity, which lists each reward level and lets the player buy the
 * fund. Init builds the item pool, wires the buy, close and recharge buttons, fixes the activity
 * type and moves the scroll panel to a set position and clip offset. RefreshFundItem gets the
 * FundData for that type, fills one item per reward group and picks which purchase control to
 * show. It also fills the two requirement labels from config templates. BuyFund sends the purchase
 * only when fund data exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 基金系统 2013-7-26
/// </summary>
public class FundPanel : AbsActivityItemGroup {

    private const int PanelY = 0;//基金主面板的Y位置
    private const int OffsetY = -150;//基金主滚动条的Y位置

    /* 组件 cmpt */
    public UIGrid buttonGrid; //按钮组
    public UIGrid fundLevelGrid;//基金系统的每个等级的grid
    public UIPanel panel;//控件panel
    public UILabel needVipLabel;//需要的vip字
    public UILabel needDimLabel;//需要的钻石字
    public UILabel allDimLabel;//需要的钻石字
    public GameObject buyBtn;//购买按钮
    public GameObject disBuyBtn;//不能购买按钮
    public GameObject IsBuyObj;//已经购买

    /* 数据 data */
    private UIItemListPool fundLevelPool = new UIItemListPool();
    public ActivityType activityType;

    private int viewIndex = 0;

    /**
     * 获得是活动的类型
     */
    public override ActivityType GetActivityType()
    {
        return ActivityType.GROWTH_FUND;
    }

    public override void Init()
    {
        fundLevelPool.Init(Config.FundLevelItem, 4, this.fundLevelGrid.gameObject);
        UIEventListener.Get(buyBtn).onClick = go => BuyFund();
        ArenaPanel.Button(gameObject, "BtnClose").onClick = go => OnClose();
        ArenaPanel.Button(gameObject, "BtnChongZhi").onClick = go => ToChongZhi();
        // Must be set before Refresh or BuyFund, because both look up fund data by this type; it
        // is always GROWTH_FUND.
        activityType = GetActivityType();

        //改变位置
        Vector3 localPosition = this.panel.transform.localPosition;
        // The panel's y takes the literal 21, while the clip offset y takes OffsetY, -150.
        localPosition.y = 21 ;
        this.panel.transform.localPosition = localPosition;
        Vector2 offset = this.panel.clipOffset;
        offset.y = OffsetY;
        this.panel.clipOffset = offset;
    }
    private FundController fundController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Fund) as FundController;
        }
    }


    public override void Refresh()
    {
        this.RefreshFundItem();
    }

    /**
     * 刷新基金的item
     */
    public void RefreshFundItem()
    {
        //刷新储备
        FundData fundData = fundController.GetFundData(activityType);

        // With no fund data, only the grid is repositioned, and the buttons and labels keep their
        // earlier state.
        if (fundData != null)
        {
            List<RewardDataGroup> fundDataList = fundData.rewardDataGroupList;
            // Asks the pool for exactly as many items as there are reward groups, one
            // FundLevelItem each.
            List<GameObject> fundItemObjList = this.fundLevelPool.Refresh(fundDataList.Count);
            for (int i = 0; i < fundDataList.Count; i++)
                fundItemObjList[i].GetComponent<FundLevelItem>().SetItemValue(fundDataList[i]);

            // Three exclusive states: if already paid, only the bought marker shows. If unpaid and
            // the player's vipLevel is at least the fund's, the buy button shows. Otherwise the
            // disabled button shows.
            if (fundData.isPay == true)
            {
                this.IsBuyObj.SetActive(true);
                this.buyBtn.SetActive(false);
                this.disBuyBtn.SetActive(false);
            }
            else
            {
                this.IsBuyObj.SetActive(false);
                if (GameManager.GetInstance().GetPlayer().vipLevel >= fundData.vipLevel)
                {
                    this.buyBtn.SetActive(true);
                    this.disBuyBtn.SetActive(false);
                }
                else
                {
                    this.buyBtn.SetActive(false);
                    this.disBuyBtn.SetActive(true);
                }
            }

            //购买后暂时还不会改变下面的label，当时更新下
            string str1 = Config.ConfigString[6677];
            string str2 = Config.ConfigString[6676];
            // Template 6677 gets {1} replaced by the fund's money and {2} by GetAllDim's total;
            // for example, money 500 puts "500" where {1} stood.
            string str1_1 = str1.Replace("{1}", fundData.money.ToString());

            string allDiamondStr = fundData.GetAllDim().ToString();
            string str1_2 = str1_1.Replace("{2}", allDiamondStr);
            // The template stores line breaks as the two characters backslash and n, so they are
            // turned into real newlines here.
            string str1_3 = str1_2.Replace("\\n", "\n");//需要换行
            Debug.Log(str1_2+ "999999999999999999999");
            this.needDimLabel.text = str1_3;

            // Template 6676 gets {1} replaced by the required VIP level.
            this.needVipLabel.text = str2.Replace("{1}", fundData.vipLevel.ToString());

        

        }
        // Runs even when fundData is null.
        fundLevelGrid.Reposition();
    }

    /**
     * 返回到主场景
     */
    public void OnClose()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    public void ToChongZhi()
    {
        PanelManager.GetInstance().ShowPanel(Config.ChongZhiPanel, false, false);
    }

    /**
     * 购买基金
     */
    public void BuyFund()
    {
        FundData fundData = fundController.GetFundData(activityType);

        if (fundData != null)
        {
            // The activity type is narrowed to a byte for the request.
            FundAction.GetInstance().BuyFund((byte)this.activityType);
        }
    }
}
