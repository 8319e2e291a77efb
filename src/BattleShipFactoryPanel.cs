/*
 * Runs the ship factory screen. Refresh fills a fixed set of level cards from the controller's
 * data. While the detail object is visible, it also fills the selected level's description, stars,
 * enemy ships, drop items and the SaoDang button. It then sets three red points and, after the
 * entry animation, resets the card scales. The controller's selectFactoryData is the shared
 * selection: ShowFactoryDetail writes it, and OnFight and ApplySaodang read it. StartSaoDang opens
 * the result window, SaoDang reveals the controller's ResultList one entry per second, and
 * ClosedSaoDang closes the window only after every entry is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleShipFactoryPanel : BasePanel
{
    GameObject FactoryItem;//整个副本item;
    public UILabel labDescribe;
    public UILabel labFightTime;
    public GameObject fightDetialObj;
    public GameObject noStarObj;
    //物品item Grid
    public UIGrid propItemGrid;
    //星星Grid
    public UIGrid starsGrid;
    /// <summary>
    /// Star objects for the detail view; the first level-many of them are shown.
    /// </summary>
    public List<GameObject> starList;
    //工厂item列表
    public List<BattleShipFactoryItem> factoryDataList;
    //敌舰列表
    public List<FactoryShipItem> enemyShipList;
    private UIItemListPool propItemPool = new UIItemListPool();
    /// <summary>
    /// Set in Init so the first Refresh plays itemAni once; later refreshes skip it.
    /// </summary>
    private bool isPlayAni = false;
    public UnityEngine.Animation itemAni;
    public UnityEngine.Animation buttonAni;
    List<GameObject> factoryItemList = new List<GameObject>();

    public GameObject DrawRedPoint;
    public GameObject WarshipConvertRedPoint;
    public GameObject WarshipBattleRedPoint;



    //==========扫荡按钮===========//
    public GameObject Btn_SaoDang;
    //=============================///

    //=========扫荡界面=============//
    public GameObject Windows_SaoDang;

    //ScrollView
    public UIPanel Sweep_panel;

    //物品Grid
    public UIGrid SweepGrid;

    //物品池
    private UIItemListPool sweepPool = new UIItemListPool();

    //=============================///

    public override IEnumerator Init()
    {
        propItemPool.Init(Config.FactoryPropItem, 1, propItemGrid.gameObject);
        sweepPool.Init(Config.FactorySweepItem, 1, SweepGrid.gameObject);
        ArenaPanel.Button(gameObject, "BtnDrawPrint").onClick = go => OnDrawPrint();
        ArenaPanel.Button(gameObject, "BtnExchangePrint").onClick = go => OnExchangePrint();
        ArenaPanel.Button(gameObject, "BtnReturn").onClick = go => OnReturnBack();
        ArenaPanel.Button(gameObject, "BtnHelp").onClick = go => ShowHelp();
        // What the prefab held: a level's fight and close buttons in its detail (hidden until a level is picked).
        ArenaPanel.Button(fightDetialObj, "BtnFight").onClick = go => OnFight();
        ArenaPanel.Button(fightDetialObj, "BtnCloseDetail").onClick = go => OnCloseDetail();
        // The SaoDang button sends the request, and a click on the result window goes to
        // ClosedSaoDang.
        UIEventListener.Get(Btn_SaoDang).onClick = go => ApplySaodang();
        UIEventListener.Get(Windows_SaoDang).onClick = go => ClosedSaoDang();
        // SaoDang resets this scroll view, so one is added if the prefab lacks it.
        if (!Sweep_panel.GetComponent<UIScrollView>()) Sweep_panel.gameObject.AddComponent<UIScrollView>();
        isPlayAni = true;

        return base.Init();
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        List<BattleShipFactoryData> factoryDataList1 = shipFactoryController.GetShipFactoryDataList();
        // The cards are a fixed set from the prefab: with 5 cards and 3 data entries, the last 2
        // are hidden.
        for (int i = 0; i < factoryDataList.Count; i++)
        {
            if (i < factoryDataList1.Count)
            {
                factoryDataList[i].gameObject.SetActive(true);
                factoryDataList[i].SetItemValue(factoryDataList1[i]);
            }
            else
            {
                factoryDataList[i].gameObject.SetActive(false);
            }
        }

        BattleShipFactoryData detailData = shipFactoryController.selectFactoryData;

        

        // Detail content is filled only while the detail object is visible, so ShowFactoryDetail
        // activates it before calling Refresh.
        if (detailData != null && fightDetialObj.activeSelf)
        {
            labDescribe.text = detailData.battleShipFactoryInfo.describe;
            labFightTime.text = detailData.fightTime.ToString();
            // The level also sets the star count: level 3 lights starList entries 0 to 2, and
            // level 0 shows the no-star object instead.
            if (detailData.level > 0)
            {
                noStarObj.SetActive(false);
                starsGrid.gameObject.SetActive(true);
                   for (int i = 0; i < starList.Count; i++)
                    {
                        if (i < detailData.level)
                        {
                            starList[i].SetActive(true);
                        }
                        else
                        {
                            starList[i].SetActive(false);
                        }
                    }
                   starsGrid.Reposition();
            }
            else
            {
                noStarObj.SetActive(true);
                starsGrid.gameObject.SetActive(false);
                 
            }


            List<ushort> shipIdList = detailData.battleShipFactoryInfo.GetEnemyShipIdList();

            // Enemy slots follow the same fixed-slot pattern as the cards; extra slots are hidden.
            for (int i = 0; i < enemyShipList.Count; i++)
            {
                if (i < shipIdList.Count)
                {
                    WarshipInfo shipInfo = WarshipPool.GetWarshipInfo(shipIdList[i]);
                    enemyShipList[i].gameObject.SetActive(true);
                    enemyShipList[i].SetItemValue(shipInfo);
                }
                else
                {
                    enemyShipList[i].gameObject.SetActive(false);
                }
            }

            // Each drop id becomes a RewardData with only rewardId set, which the pool hands to
            // SetItemValue on each item.
            List<ushort> dItemList = detailData.battleShipFactoryInfo.GetDropItemIdList();
            List<RewardData> propItemLis = new List<RewardData>();
            for (int i = 0; i < dItemList.Count; i++)
            {
                RewardData rData = new RewardData();
                rData.rewardId = dItemList[i];
                propItemLis.Add(rData);
            }
            propItemPool.Refresh(propItemLis, "SetItemValue");

            // SaoDang is offered only when the local PlayerPrefs marker for this level exists.
            if (detailData.IsCanSaoDang())
            {
                Btn_SaoDang.SetActive(true);
            }
            else
            {
                Btn_SaoDang.SetActive(false);
            }
            
        }

        if (isPlayAni)
        {
            isPlayAni = false;
            itemAni.Play();   
        }

        // The red points are optional in the prefab; each one is shown from its own controller
        // check.
        if (DrawRedPoint)
        {
            if (shipFactoryController.IsNeedRedPointDrawBlueMap())
            {
                DrawRedPoint.SetActive(true);
            }
            else
            {
                DrawRedPoint.SetActive(false);
            }

        }

        if (WarshipConvertRedPoint)
        {
            if (shipFactoryController.IsNeedRedPointWarshipConvert())
            {
                WarshipConvertRedPoint.SetActive(true);
            }
            else
            {
                WarshipConvertRedPoint.SetActive(false);
            }

        }

        if (WarshipBattleRedPoint)
        {
            if (shipFactoryController.IsNeedRedPointShipFactory())
            {
                WarshipBattleRedPoint.SetActive(true);
            }
            else
            {
                WarshipBattleRedPoint.SetActive(false);
            }
        }

        // Runs on every Refresh; once itemAni stops playing, every card's scale is set back to
        // one.
        StartCoroutine(CheckAnimation(itemAni));
    }

    /// <summary>
    /// 显示详情面板
    /// </summary>
    /// <param name="data"></param>
    public void ShowFactoryDetail(BattleShipFactoryData data)
    {
        // The selection is stored on the controller before Refresh reads it.
        shipFactoryController.selectFactoryData = data;
        fightDetialObj.SetActive(true);
        Refresh();
    }

    /// <summary>
    /// 返回
    /// </summary>
    public void OnReturnBack()
    {
        PanelManager.GetInstance().ShowPanel(Config.WarCenterPanel, false, false);
    }


    /// <summary>
    /// 打开已兑换图纸界面
    /// </summary>
    public void OnExchangePrint()
    {
        shipFactoryController.ApplyPlayerBlueMapList();
        PanelManager.GetInstance().ShowPanel(Config.ManagerBlueMapPanel, false, false);
    }

    /// <summary>
    /// 打开抽取图纸界面
    /// </summary>
    public void OnDrawPrint()
    {
        shipFactoryController.ApplyDrawBlueMapData();
        PanelManager.GetInstance().ShowPanel(Config.DrawBlueMapPanel, false, false);
    }

    public void OnFight()
    {
        // With no fights left, tip 5303 is shown and no request is made.
        if (shipFactoryController.selectFactoryData.fightTime > 0)
        {
            shipFactoryController.ApplyFactoryFight();
        }
        else
        {
            TipManager.GetInstance().ShowTip(5303);
        }
    }

    //显示说明
    public void ShowHelp()
    {
        TipManager.GetInstance().ShowHelpTip(GameHelpType.SHIP_FACTORY);

    }

    public void OnCloseDetail()
    {
        fightDetialObj.SetActive(false);
    }

    IEnumerator CheckAnimation(Animation ani)
    {
        // Waits one frame at a time while the animation plays.
        while (ani.isPlaying)
        {
            yield return 1;
        }
        foreach (BattleShipFactoryItem child in factoryDataList)
        {
            child.gameObject.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 扫荡（已添加条件）
    /// </summary>
    public void ApplySaodang()
    {
        

        if (shipFactoryController.selectFactoryData.fightTime > 0)
        {
            // Sends the selected level together with all of its remaining fights in one request.
            ShipFactoryAction.GetInstance().ApplySaoDang(shipFactoryController.selectFactoryData.level, shipFactoryController.selectFactoryData.fightTime);
            
            
        }
        else
        {
            TipManager.GetInstance().ShowTip(5303);
        }
    }

    //开始扫荡
    public void StartSaoDang()
    {
        // SaoDang reads ResultList straight away, so the list must already hold the results.
        Windows_SaoDang.SetActive(true);
        StartCoroutine(SaoDang());
    }

    private bool CanCancel = false;
    Vector3 pos = Vector3.zero;
    Vector2 offset = Vector2.zero;

    /// <summary>
    /// 逐条显示扫荡结果
    /// </summary>
    /// <returns></returns>
    public IEnumerator SaoDang()
    {
        // Each run resets the close flag and the scroll position.
        CanCancel = false;
        pos = Vector3.zero;
        offset = Vector2.zero;

        UIScrollView view = Sweep_panel.GetComponent<UIScrollView>();

        transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
        Sweep_panel.clipOffset = new Vector2(pos.x, pos.y);
        view.ResetPosition();


        // The pool builds one item per result and calls Refresh on each; all items are hidden,
        // then shown one per second.
        sweepPool.Refresh(shipFactoryController.ResultList, "Refresh");

        for (int i = 0; i < sweepPool.GetItemList().Count; i++)
        {
            sweepPool.GetItemList()[i].SetActive(false);
        }

        for (int i = 0; i < shipFactoryController.ResultList.Count; i++)
        {

            sweepPool.GetItemList()[i].SetActive(true);

          

            yield return new WaitForSeconds(1f);
        }

        // Only from here on can a click close the window.
        CanCancel = true;
    }

    /// <summary>
    /// 结束扫荡界面
    /// </summary>
    public void ClosedSaoDang()
    {
        // Clicks during the reveal are ignored, and closing also refreshes the panel.
        if (CanCancel)
        {
            Windows_SaoDang.SetActive(false);
            Refresh();
        }
    }

    /// <summary>
    /// The ship factory handler; the as cast gives null if the handler is of another type.
    /// </summary>
    private ShipFactoryController shipFactoryController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController ;
        }
    }
}
