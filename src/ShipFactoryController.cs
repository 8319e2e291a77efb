/*
 * Holds client-side state and drives requests for the ship factory: factory battles, blueprint
 * research, conversion and building, and blueprint draws. Each Apply method forwards a request to
 * ShipFactoryAction, and the matching On method takes the result, caches it in the lists below and
 * refreshes or opens a panel. Init builds one WarshipConvertData per blueprint in the factory
 * table, and later replies only switch IsHave on for entries already in that list. Fights read
 * selectFactoryData and draws read selectDrawMapData, so these must be set before requesting, and
 * the red-point checks see only what earlier replies cached.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 造船厂控制逻辑
/// </summary>
public class ShipFactoryController : IHandler
{
    /// <summary>
    /// This is the factory chosen in the UI. ApplyFactoryFight, OnApplyFactoryFight and
    /// ApplyEndFactoryFight all read it, so it must stay set from the request until the fight ends.
    /// </summary>
    public BattleShipFactoryData selectFactoryData;

    /// <summary>
    /// Holds the last fight result and is stored before the balance panel opens.
    /// </summary>
    public FactoryFightResult fightResult;

    private List<BattleShipFactoryData> shipFactoryDataList = new List<BattleShipFactoryData>();

    /// <summary>
    /// Holds one entry per blueprint in the factory table. Replies change these entries in place,
    /// and the list itself is not replaced after Init.
    /// </summary>
    private List<WarshipConvertData> blueMapConvertDataList = new List<WarshipConvertData>();

    /// <summary>
    /// Rebuilt from scratch on each OnApplyFactoryFight and handed out live by GetEnemyShipList.
    /// </summary>
    private List<AbsWarship> enemyShipList = new List<AbsWarship>();

    /// <summary>
    /// Replaced wholesale by OnApplyPlayerBlueMapList with the list object it receives.
    /// </summary>
    private List<ushort> playerBlueMapIdList = new List<ushort>();

    /// <summary>
    /// Id of the blueprint last researched or converted, set in OnApplyDevBlueMap.
    /// </summary>
    public ushort lightBlueMapId;

    /// <summary>
    /// Draw pool chosen in the UI. ApplyDrawBlueMap sends its level and OnApplyDrawBlueMap updates
    /// its freeTime, so it must be set before drawing.
    /// </summary>
    public DrawBlueMapData selectDrawMapData;

    private List<DrawBlueMapData> drawBlueMapDataList = new List<DrawBlueMapData>();

    /// <summary>
    /// A single result object that each draw reply overwrites before the draw panel is told to show
    /// the result.
    /// </summary>
    public DrawBlueMapResult drawBlueMapResult = new DrawBlueMapResult();

    public List<FactoryFightResult> ResultList = new List<FactoryFightResult>();

    /// <summary>
    /// Reported by IsEnd; it turns true once Init has built the blueprint list.
    /// </summary>
    private bool isInitFinish = false;

    public HandlerType GetHanderType()
    {
        return HandlerType.ShipFactory;
    }

    /// <summary>
    /// oPlayer is not read. The list is not cleared first, so each call appends another full set of
    /// entries.
    /// </summary>
    public void Init(Player oPlayer)
    {
        Dictionary<ushort, WarshipConvertInfo> table = BattleShipFactoryPool.GetFactoryBlueMapTable();
        foreach(WarshipConvertInfo infoItem in table.Values)
        {
            WarshipConvertData data = new WarshipConvertData();
            data.blueMapId = infoItem.blueprintId;
            blueMapConvertDataList.Add(data);
        }

        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    /// <summary>
    /// 请求船厂数据
    /// </summary>
    public void ApplyShipFactoryData()
    {
        ShipFactoryAction.GetInstance().ApplyShipFactoryData();
    }

    public void OnApplyShipFactoryData(List<BattleShipFactoryData> list)
    {
        // Keeps the reply's list object itself rather than a copy, then redraws the current panel.
        shipFactoryDataList = list;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 发起船厂攻打
    /// </summary>
    public void ApplyFactoryFight()
    {
        // The battle-start sound plays when the request is sent, before any reply arrives.
        MusicManager.instance.Play(AudioConfig.UI_BattleBegin, null);
        ShipFactoryAction.GetInstance().ApplyFactoryFight(selectFactoryData.level);
    }

    /// <summary>
    /// factoryLv is not read. The enemies come from selectFactoryData's configuration, so it must
    /// still be the factory that was requested.
    /// </summary>
    public void OnApplyFactoryFight(byte factoryLv)
    {
        enemyShipList.Clear();
        List<ushort> shipList = selectFactoryData.battleShipFactoryInfo.GetEnemyShipIdList();
        // Ships are created in list order with posInTeam equal to the index, and index 0 becomes
        // the flagship. For example, three ids give positions 0, 1 and 2 with the flagship at 0.
        for (int i = 0; i < shipList.Count; i++ )
        {
            AbsWarship warship = warshipController.NewWarShip(shipList[i],null,null);
            warship.GetUnitCollection().InitDefaultUnit();
            warship.posInTeam = i;
            if (i == 0)
            {
                warship.SetFlagShip(true);
            }
            Officer captain = captainController.NewOfficerByInfo(warship.warshipInfo);
            // A captain is attached only when the officer handler builds one from the ship's info.
            if (captain != null)
            {
                warship.SetCaptain(captain);
            }
            enemyShipList.Add(warship);
        }
        // The mode is set before StartBattle, which is called last, once enemyShipList is
        // complete.
        battleController.battleMode = BattleMode.ShipFactory;
        battleController.StartBattle();
    }

    /// <summary>
    /// 请求结束攻打船厂
    /// </summary>
    public void ApplyEndFactoryFight(bool isWin)
    {
        // Both outcomes send the selected factory's level, and only the request type differs.
        if (isWin)
        {
            ShipFactoryAction.GetInstance().ApplyFightWin(selectFactoryData.level);
        }
        else
        {
            ShipFactoryAction.GetInstance().ApplyFightFail(selectFactoryData.level);
        }
    }

    public void OnApplyEndFactoryFight(FactoryFightResult result)
    {
        // Stored first so that fightResult already holds this result when the balance panel opens.
        fightResult = result;
        PanelManager.GetInstance().ShowPanel(Config.FactoryFightBalancePanel, false, true);
    }

    /// <summary>
    /// 查找玩家拥有的研究过的蓝图
    /// </summary>
    public void ApplyPlayerBlueMapList()
    {
        ShipFactoryAction.GetInstance().ApplyPlayerBlueMapList();
    }

    public void OnApplyPlayerBlueMapList(List<ushort> playerBlueMapIdList)
    {
        // The parameter shares the field's name, hence this. Flags are only switched on here, so a
        // blueprint missing from a later list keeps IsHave. For example, ids {3, 7} mark entries 3
        // and 7.
        this.playerBlueMapIdList = playerBlueMapIdList;

        foreach (WarshipConvertData data in blueMapConvertDataList)
        {
            if (playerBlueMapIdList.Contains(data.blueMapId))
            {
                data.IsHave = true;
            }
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 转换蓝图
    /// </summary>
    public void ApplyConvertBlueMap(ushort blueMapId)
    {
        ShipFactoryAction.GetInstance().ApplyConvertBlueMap(blueMapId);
    }

    public void OnApplyConvertBlueMap(ushort blueMapId)
    {
        // A conversion reply is handled the same way as a research reply: the blueprint is marked
        // owned and recorded in lightBlueMapId.
        OnApplyDevBlueMap(blueMapId);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyBuildShip(ushort blueMapId,byte isDim)
    {
        // blueMapId and isDim are passed on unchanged.
        ShipFactoryAction.GetInstance().ApplyBuildShip(blueMapId,isDim);
    }

    public void OnApplyBuildShip(ushort blueMapId)
    {
        // Nothing is cached for a build, and the redraw lets IsCanBuild re-read the player's
        // warships.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 研究蓝图
    /// </summary>
    public void ApplyDevBlueMap(ushort blueMapId)
    {
        ShipFactoryAction.GetInstance().ApplyDevBlueMap(blueMapId);
    }

    public void OnApplyDevBlueMap(ushort blueMapId)
    {
        // Each entry with a matching id is marked owned, and the id is kept for highlighting.
        lightBlueMapId = blueMapId;

        foreach (WarshipConvertData data in blueMapConvertDataList)
        {
            if (data.blueMapId == blueMapId)
            {
                data.IsHave = true;
            }
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 图纸抽奖数据
    /// </summary>
    public void ApplyDrawBlueMapData()
    {
        ShipFactoryAction.GetInstance().ApplyDrawBlueMapData();
    }

    public void OnApplyDrawBlueMapData(List<DrawBlueMapData> list)
    {
        drawBlueMapDataList = list;

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 抽奖
    /// </summary>
    public void ApplyDrawBlueMap(bool isTen)
    {
        // One draw by default and ten when isTen is set. The level always comes from
        // selectDrawMapData.
        byte drawNum = 1;
        if(isTen)
        {
            drawNum = 10;
        }
        ShipFactoryAction.GetInstance().ApplyDrawBlueMap(selectDrawMapData.level, drawNum);
    }

    public void OnApplyDrawBlueMap(byte level,Dictionary<byte,ushort> perFectFailDic,List<DrawResultItemData> list, byte freeTime)
    {
        // freeTime is written both to the cached entry of that level and to selectDrawMapData, so
        // the update holds whether or not they are the same object.
        foreach (DrawBlueMapData data in drawBlueMapDataList)
        {
            if (data.level == level)
            {
                data.freeTime = freeTime;
            }
        }

        selectDrawMapData.freeTime = freeTime;

        // The result fields are overwritten before items are added and the panel is asked to show
        // them.
        drawBlueMapResult.level = level;
        drawBlueMapResult.perfectFailDic = perFectFailDic;
        drawBlueMapResult.resultItemDataList = list;

        foreach (DrawResultItemData data in list)
        {
            // Each drawn item is added to the backpack by its info id and count.
            backpackController.AddItem(data.infoId, data.itemCount, false);
        }

        DrawBlueMapPanel panel = PanelManager.GetInstance().GetPanel(Config.DrawBlueMapPanel) as DrawBlueMapPanel;
        // The result is shown only if the draw panel exists; otherwise it simply stays in
        // drawBlueMapResult.
        if (panel != null)
        {
            panel.ShowResult();
        }
    }

    /// <summary>
    /// A star below 6 gives the non-LCARRIER blueprints of exactly that star, and star 6 gives
    /// every LCARRIER blueprint whatever its star. Anything above 6 gives an empty list. Entries
    /// whose config lookup returns null are skipped.
    /// </summary>
    public List<WarshipConvertData> GetWarshipConvertData(byte shipStar)
    {
        List<WarshipConvertData> list = new List<WarshipConvertData>();
        if (shipStar < 6)
        {
            foreach (WarshipConvertData data in blueMapConvertDataList)
            {
                if (data != null && data.warshipConvertInfo != null && 
                    data.warshipConvertInfo.warshipStar == shipStar &&
                    data.warshipConvertInfo.warshipInfo.typeId != WarshipType.LCARRIER)
                {
                    list.Add(data);
                }
            }
        }
        else if(shipStar == 6)
        {
            foreach (WarshipConvertData data in blueMapConvertDataList)
            {
                if (data != null && data.warshipConvertInfo != null && data.warshipConvertInfo.warshipInfo.typeId == WarshipType.LCARRIER)
                {
                    list.Add(data);
                }
            }
        }
        return list;
    }
    
    public List<WarshipConvertData> GetWarshipConvertDataList()
    {
        // Returns the live list, so changes made by callers show up in every other getter.
        return blueMapConvertDataList;
    }

    /// <summary>
    /// 获得图纸收集个数
    /// </summary>
    public int GetTotalFinishBlueMapCount()
    {
        // Counts owned entries of every type, LCARRIER included.
        int totalCount = 0;
        foreach (WarshipConvertData data in blueMapConvertDataList)
        {
            if (data.IsHave)
            {
                totalCount++;
            }
        }
        return totalCount;
    }

    /// <summary>
    /// Uses the same star split as GetWarshipConvertData, except that star 6 counts only LCARRIER
    /// entries whose configured star is also 6. Only entries with IsHave set are counted.
    /// </summary>
    public int GetFinishBlueMapCount(byte star)
    {
        int count = 0;
        if (star < 6)
        {
            foreach (WarshipConvertData data in blueMapConvertDataList)
            {
                if (data.warshipConvertInfo.warshipStar == star && 
                    data.IsHave && data.warshipConvertInfo.warshipInfo.typeId != WarshipType.LCARRIER)
                {
                    count++;
                }
            }
        }
        else if (star == 6)
        {
            foreach (WarshipConvertData data in blueMapConvertDataList)
            {
                if (data.warshipConvertInfo.warshipStar == star &&
                    data.IsHave && data.warshipConvertInfo.warshipInfo.typeId == WarshipType.LCARRIER)
                {
                    count++;
                }
            }
        }
        return count;
    }

    public List<BattleShipFactoryData> GetShipFactoryDataList()
    {
        // The getters here return the cached lists themselves, which are empty until their first
        // reply arrives.
        return shipFactoryDataList;
    }

    public List<AbsWarship> GetEnemyShipList()
    {
        return enemyShipList;
    }

    public List<DrawBlueMapData> GetDrawBlueMapDataList()
    {
        return drawBlueMapDataList;
    }

    /// <summary>
    /// 小红点
    /// </summary>
    public bool IsNeedRedPoint()
    {
        bool isNeedRedPoint = false;
        // Nothing is checked until the player's level reaches the unlock level from open info 22.
        // The checks then run in order and stop at the first true one: factories, then draws, then
        // conversions.
        if (GameManager.GetInstance().GetPlayer().level >= ConstructionPool.GetOpenInfo(22).lv)
        {
            isNeedRedPoint = IsNeedRedPointShipFactory();
            if (isNeedRedPoint == false)
            {
                isNeedRedPoint = IsNeedRedPointDrawBlueMap();
            }
            if (isNeedRedPoint == false)
            {
                isNeedRedPoint = IsNeedRedPointDrawBlueMap();
            }
            if (isNeedRedPoint == false)
            {
                isNeedRedPoint = IsNeedRedPointWarshipConvert();
            }
        }
        return isNeedRedPoint;
    }

    /// <summary>
    /// 船厂小红点
    /// </summary>
    public bool IsNeedRedPointShipFactory()
    {
        // Returns false on an empty list, so no red point shows before the first factory reply.
        foreach (BattleShipFactoryData data in shipFactoryDataList)
        {
            if (data.IsNeedRedPoint())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 图纸抽奖小红点
    /// </summary>
    public bool IsNeedRedPointDrawBlueMap()
    {
        foreach (DrawBlueMapData data in drawBlueMapDataList)
        {
            if (data.IsNeedRedPoint())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 图纸转换小红点
    /// </summary>
    public bool IsNeedRedPointWarshipConvert()
    {
        // True when any blueprint is in the backpack but not yet owned, as defined by
        // WarshipConvertData.IsNeedRedPoint.
        foreach (WarshipConvertData data in blueMapConvertDataList)
        {
            if (data.IsNeedRedPoint())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 图纸小红点
    /// </summary>
    public bool IsNeedRedPointWarshipConvertByStar(byte star)
    {
        // Uses the same star filter as GetWarshipConvertData, so star 6 checks LCARRIER
        // blueprints.
        List<WarshipConvertData> list = GetWarshipConvertData(star);
        foreach (WarshipConvertData data in list)
        {
            if (data.IsNeedRedPoint())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The handlers are fetched from the current player on each access rather than cached, and the
    /// as cast gives null when the handler is not of that type.
    /// </summary>
    private BattleController battleController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
    }

    private WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    private OfficerHandler captainController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler; }
    }

    private BackpackController backpackController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
    }


    /// <summary>
    /// Requests the owned list, waits for the blueprint panel coroutine to finish, then selects the
    /// tab for info.lv 0 to 5 by turning that toggle on and the rest off before reloading the list.
    /// Any other lv leaves the toggles unchanged.
    /// </summary>
    public System.Collections.IEnumerator ShowShipBlueMap(WarshipInfo info)
    {
        ApplyPlayerBlueMapList();
        yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ManagerBlueMapPanel, false, false));
        switch (info.lv)
        { 
            case 0:
                ManagerBlueMapPanel.GetInstance().toggle0.value = true;
                ManagerBlueMapPanel.GetInstance().toggle1.value = false;
                ManagerBlueMapPanel.GetInstance().toggle2.value = false;
                ManagerBlueMapPanel.GetInstance().toggle3.value = false;
                ManagerBlueMapPanel.GetInstance().toggle4.value = false;
                ManagerBlueMapPanel.GetInstance().toggle5.value = false;
                ManagerBlueMapPanel.GetInstance().OnCheckList();
                break;
            case 1:
                ManagerBlueMapPanel.GetInstance().toggle0.value = false;
                ManagerBlueMapPanel.GetInstance().toggle1.value = true;
                ManagerBlueMapPanel.GetInstance().toggle2.value = false;
                ManagerBlueMapPanel.GetInstance().toggle3.value = false;
                ManagerBlueMapPanel.GetInstance().toggle4.value = false;
                ManagerBlueMapPanel.GetInstance().toggle5.value = false;
                ManagerBlueMapPanel.GetInstance().OnCheckList();
                break;
            case 2:
                ManagerBlueMapPanel.GetInstance().toggle0.value = false;
                ManagerBlueMapPanel.GetInstance().toggle1.value = false;
                ManagerBlueMapPanel.GetInstance().toggle2.value = true;
                ManagerBlueMapPanel.GetInstance().toggle3.value = false;
                ManagerBlueMapPanel.GetInstance().toggle4.value = false;
                ManagerBlueMapPanel.GetInstance().toggle5.value = false;
                ManagerBlueMapPanel.GetInstance().OnCheckList();
                break;
            case 3:
                ManagerBlueMapPanel.GetInstance().toggle0.value = false;
                ManagerBlueMapPanel.GetInstance().toggle1.value = false;
                ManagerBlueMapPanel.GetInstance().toggle2.value = false;
                ManagerBlueMapPanel.GetInstance().toggle3.value = true;
                ManagerBlueMapPanel.GetInstance().toggle4.value = false;
                ManagerBlueMapPanel.GetInstance().toggle5.value = false;
                ManagerBlueMapPanel.GetInstance().OnCheckList();
                break;
            case 4:
                ManagerBlueMapPanel.GetInstance().toggle0.value = false;
                ManagerBlueMapPanel.GetInstance().toggle1.value = false;
                ManagerBlueMapPanel.GetInstance().toggle2.value = false;
                ManagerBlueMapPanel.GetInstance().toggle3.value = false;
                ManagerBlueMapPanel.GetInstance().toggle4.value = true;
                ManagerBlueMapPanel.GetInstance().toggle5.value = false;
                ManagerBlueMapPanel.GetInstance().OnCheckList();
                break;
            case 5:
                ManagerBlueMapPanel.GetInstance().toggle0.value = false;
                ManagerBlueMapPanel.GetInstance().toggle1.value = false;
                ManagerBlueMapPanel.GetInstance().toggle2.value = false;
                ManagerBlueMapPanel.GetInstance().toggle3.value = false;
                ManagerBlueMapPanel.GetInstance().toggle4.value = false;
                ManagerBlueMapPanel.GetInstance().toggle5.value = true;
                ManagerBlueMapPanel.GetInstance().OnCheckList();
                break;
        }
        
    }
}
