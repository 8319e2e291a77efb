/*
 * Runs the detail panel for the union selected in the cross-nation war controller. Show resets the
 * enemy list scroll and asks the server for that union's details. Refresh then fills the view from
 * selectUnionIslands: own islands, and either captured islands (own union) or the enemy member
 * list. It also refreshes the member-detail and plunder pop-ups when they are open. Refresh sets
 * isInit, which lets Update count down plunder-token recovery and request a token when the timer
 * reaches zero.
 */
using UnityEngine;
using System.Collections;

public class CrossNationIslandDetailPanel : BasePanel {

    public GameObject selfUnionObj;
    public GameObject enemyUnionObj;
    public GameObject mineObj;
    public GameObject noMineObj;

    public UILabel labSelfUnion;
    public UIPanel enemyMemberPanel;
    public UIGrid enemyMemberGrid;

    public UILabel labIslandLv;
    public UILabel labIslandExp;
    public UISlider sliderExp;

    public CrossNationUnionMemberDetail unionMemberDetail;
    public GameObject resetCDTipObj;

    public GameObject plunderObj;
    public UILabel labPlunderOil;
    public UIGrid currencyGrid;

    public System.Collections.Generic.List<IslandDetailItem> islandDetailItemList;
    public System.Collections.Generic.List<IslandMineOutputItem> islandMineOutputItemList;

    public UILabel labEnemyUnion;

    //for plunderToken
    public GameObject plunderTokenObj;
    public GameObject noPlunderTokenObj;
    public UILabel labPlunderToken;
    public UILabel labRecoverTime;
    public UILabel labPlunderTokenPrice;
    public UILabel labBuyPlunderTokenTip;

    /// <summary>
    /// Two pools: one builds enemy member rows under enemyMemberGrid, the other builds plunder-cost
    /// entries under currencyGrid.
    /// </summary>
    UIItemListPool itemListPool = new UIItemListPool();
    UIItemListPool currencyListPool = new UIItemListPool();

    /// <summary>
    /// Stored by ShowPlayerDetail and passed to unionMemberDetail on each Refresh.
    /// </summary>
    bool isDefender;

    /// <summary>
    /// Scroll position and clip offset captured in Init, so Show can return the member list to its
    /// start.
    /// </summary>
    Vector3 initPanelPos;
    Vector2 initPanelOffset;

    /// <summary>
    /// Set at the end of Refresh and cleared when the countdown hits zero, so ApplyPlunderToken is
    /// sent once per Refresh rather than every frame.
    /// </summary>
    bool isInit = false;

    private CrossNationUnionWarController crossNationUnionWarController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController;
        }
    }

    private CurrencyController currencyController
    {
        get
        {
            CurrencyController uc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
            return uc;
        }
    }

    void Update()
    {
        if (isInit)
        {
            // The countdown only runs while tokens are below the group cap.
            if (crossNationUnionWarController.plunderToken < crossNationUnionWarController.groupTokenNum)
            {
                if (crossNationUnionWarController.plunderTokenRecoverTime.currentTimeByDouble > 0)
                {
                    labRecoverTime.text = TimeManager.TimeToString((int)crossNationUnionWarController.plunderTokenRecoverTime.currentTimeByDouble);
                }
                else
                {
                    isInit = false;
                    labRecoverTime.text = "00:00:00";
                    CrossNationUnionWarAction.GetInstance().ApplyPlunderToken();
                }
            }
        }
    }

    /// <summary>
    /// This method has no yield, so all of this setup runs as soon as Init() is called, not when
    /// the returned enumerator is iterated.
    /// </summary>
    public override IEnumerator Init()
    {
        itemListPool.Init(Config.CrossNationUnionMemberItem, 1, enemyMemberGrid.gameObject);

        currencyListPool.Init(Config.CurrencyOrItem, 1, currencyGrid.gameObject);
        // The sub-views start hidden, as the prefab has them.
        unionMemberDetail.gameObject.SetActive(false);
        plunderObj.SetActive(false);
        resetCDTipObj.SetActive(false);
        ArenaPanel.Button(gameObject, "BtnBuyPlunderToken").onClick = go => OnShowResetCDTip();
        ArenaPanel.Button(resetCDTipObj, "BtnBuyToken").onClick = go => OnResetCD();
        ArenaPanel.Button(resetCDTipObj, "BtnCloseBuyToken").onClick = go => OnHideResetCDTip();
        ArenaPanel.Button(unionMemberDetail.gameObject, "BtnClosePlayerDetail").onClick = go => OnHidePlayerDetail();
        ArenaPanel.Button(plunderObj, "BtnPlunder").onClick = go => OnPlunder();
        ArenaPanel.Button(plunderObj, "BtnClosePlunder").onClick = go => OnHidePlunderDetail();

        initPanelPos = enemyMemberPanel.transform.localPosition;
        initPanelOffset = enemyMemberPanel.clipOffset;

        return base.Init();
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();

        enemyMemberPanel.transform.localPosition = initPanelPos;
        enemyMemberPanel.clipOffset = initPanelOffset;

        // Show reads selectUnionIslands, so it must be set before the panel opens, as
        // CrossNationIslandItem.OnClickIsland does.
        CrossNationUnionWarAction.GetInstance().ApplyCheckUnionDetail(crossNationUnionWarController.selectUnionIslands.unionId);
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();

        CrossNationUnionIslands islands = crossNationUnionWarController.selectUnionIslands;

        // Both union labels get the same name; only one of their parent objects is active, as set
        // below.
        labEnemyUnion.text = islands.UnionName;
        labSelfUnion.text = islands.UnionName;

        labIslandLv.text = islands.unionIslandsLv.ToString();
        labIslandExp.text = islands.currentExp + "/" + islands.maxExp;
        // The slider fill is capped at 1. For example, 150/100 gives 1.0 and 40/100 gives 0.4.
        float slideValue = (float)islands.currentExp / (float)islands.maxExp;
        if (slideValue > 1f)
        {
            slideValue = 1f;
        }
        sliderExp.value = slideValue;

        if (crossNationUnionWarController.plunderToken > 0)
        {
            plunderTokenObj.SetActive(true);
            noPlunderTokenObj.SetActive(false);
            labPlunderToken.text = crossNationUnionWarController.plunderToken.ToString();
        }
        else
        {
            plunderTokenObj.SetActive(false);
            noPlunderTokenObj.SetActive(true);
        }

        System.Collections.Generic.List<CrossNationIsland> tempList = islands.GetSelfUnionIslandList();
        // Item slots are fixed. The first slots take the islands owned by this union and the rest
        // are hidden, so extra islands beyond the slot count are not shown.
        for (int i = 0; i < islandDetailItemList.Count; i++)
        {
            if (i < tempList.Count)
            {
                islandDetailItemList[i].gameObject.SetActive(true);
                islandDetailItemList[i].SetItemValue(tempList[i]);
            }
            else
            {
                islandDetailItemList[i].gameObject.SetActive(false);
            }
        }

        if (islands.IsSelfUnion)
        {
            enemyUnionObj.SetActive(false);
            selfUnionObj.SetActive(true);
            // For your own union, islands held under another union id fill the output slots. If
            // there are none, the no-mine view is shown.
            System.Collections.Generic.List<CrossNationIsland> tempList2 = islands.GetCaptureUnionIslandList();
            if (tempList2.Count > 0)
            {
                noMineObj.SetActive(false);
                mineObj.SetActive(true);

                for (int i = 0; i < islandMineOutputItemList.Count; i++)
                {
                    if (i < tempList2.Count)
                    {
                        islandMineOutputItemList[i].gameObject.SetActive(true);
                        islandMineOutputItemList[i].SetItemValue(tempList2[i]);
                    }
                    else
                    {
                        islandMineOutputItemList[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                mineObj.SetActive(false);
                noMineObj.SetActive(true);
            }
        }
        else
        {
            selfUnionObj.SetActive(false);
            enemyUnionObj.SetActive(true);
            System.Collections.Generic.List<CrossNationUnionPlayer> enemyUnionPlayerList = islands.GetCrossNationUnionPlayerList();
            // For another union, the member rows are rebuilt from the player list through the
            // pool.
            itemListPool.Refresh(enemyUnionPlayerList, "SetItemValue");
        }

        // The open pop-ups are refreshed here, so data that arrives while they are open reaches
        // them.
        if (unionMemberDetail.gameObject.activeSelf)
        {
            unionMemberDetail.Refresh(isDefender);
        }

        if (plunderObj.activeSelf)
        {
            labPlunderOil.text = crossNationUnionWarController.mayPlunderOil.ToString();
            System.Collections.Generic.List<Currency> currencyList = crossNationUnionWarController.plunderConsumeList;
            currencyListPool.Refresh(currencyList, "SetItem");
        }

        isInit = true;
    }

    public void OnShowResetCDTip()
    {
        resetCDTipObj.SetActive(true);
        // Fills the "{NUM}" placeholder in the tip text with the group token cap.
        labBuyPlunderTokenTip.text = Config.ConfigString[3669].Replace("{NUM}", crossNationUnionWarController.groupTokenNum.ToString());
        labPlunderTokenPrice.text = crossNationUnionWarController.plunderTokenPrice.ToString();
    }

    public void OnHideResetCDTip()
    {
        resetCDTipObj.SetActive(false);
    }

    public void OnResetCD()
    {
        // The tip closes right after the buy request, without waiting for a reply.
        CrossNationUnionWarAction.GetInstance().ApplyBuyPlunderToken();
        resetCDTipObj.SetActive(false);
    }

    public void OnPlunder()
    {
        System.Collections.Generic.List<Currency> currencyList = crossNationUnionWarController.plunderConsumeList;
        // The currency check comes before the token check, so a player lacking both sees only the
        // currency tip. The target is selectUnionPlayer, set by CrossNationUnionMemberItem before
        // the pop-up opens.
        if (currencyController.IsHaveCurrency(currencyList))
        {
            if (crossNationUnionWarController.plunderToken > 0)
            {
                CrossNationUnionWarAction.GetInstance().ApplyPlunderUnionPlayer(crossNationUnionWarController.selectUnionPlayer.playerId);
            }
            else
            {
                TipManager.GetInstance().ShowTip(9015);
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(8002);
        }
    }

    public void OnHidePlayerDetail()
    {
        unionMemberDetail.gameObject.SetActive(false);
    }

    public void OnHidePlunderDetail()
    {
        plunderObj.SetActive(false);
    }

    /// <summary>
    /// Only opens the pop-up and stores the flag; its content is filled by the next Refresh.
    /// </summary>
    public void ShowPlayerDetail(bool isDefender)
    {
        unionMemberDetail.gameObject.SetActive(true);
        this.isDefender = isDefender;
    }

    public void ShowPlunderDetail()
    {
        plunderObj.SetActive(true);
    }
}
