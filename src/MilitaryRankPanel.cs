/*
 * Show hides the spy tip and the avoid-war box, then sends both ladder requests. Refresh fills the
 * labels from the controller's data, takes the rank names from MilitaryRankPool, and feeds the
 * opponents to a pooled list. The avoid-war choice keeps one toggle on by remembering the last
 * item picked. The spy tip shows the controller's selectPlayerData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Military rank screen: own rank and exploit, the enemies to fight, the avoid-war choices and
/// the spy tip for a chosen enemy.
/// </summary>
public class MilitaryRankPanel : BasePanel
{
    public UILabel labRank;
    public UILabel labNextRank;
    public UILabel labRanking;
    public UILabel labExploit;
    public UILabel labFightTimes;
    public GameObject spyTipObj;
    public UILabel labSpyName;
    public UILabel labSpyPower;
    public GameObject avoidWarObj;
    public UIGrid enemyGrid;

    private UIItemListPool enemyItemPool = new UIItemListPool();

    /// <summary>
    /// -1 means no avoid-war choice has been made.
    /// </summary>
    private int avoidIndex = -1;
    private GameObject avoidSelectObj;

    public override IEnumerator Init()
    {
        // The pool builds its rows from the "MilitaryPlayerItem" prefab under the enemy grid.
        enemyItemPool.Init("MilitaryPlayerItem", 0, enemyGrid.gameObject);
        ArenaPanel.Button(spyTipObj, "BtnCloseSpy").onClick = go => OnCloseSpyTip();
        ArenaPanel.Button(gameObject, "BtnClose").onClick = go => OnClose();
        return base.Init();
    }

    public override IEnumerator Show()
    {
        spyTipObj.SetActive(false);
        avoidWarObj.SetActive(false);
        // The replies arrive later. Each one makes the controller refresh the current panel, and
        // that is when the labels are filled.
        militaryRankController.ApplyMilitaryRankData();
        militaryRankController.ApplyMilitaryRankEnemyList();
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();
        MilitaryRankController.MilitaryRankData data = militaryRankController.militaryRankData;
        labRanking.text = data.ranking.ToString();
        MilitaryRankInfo now = MilitaryRankPool.GetMilitaryRankInfo(data.militaryRankType);
        // The next rank is looked up as the current rank plus one, so rank 3 asks for 4. The top
        // rank has no next entry and gets null.
        MilitaryRankInfo next = MilitaryRankPool.GetMilitaryRankInfo(data.militaryRankType + 1);
        // Falls back to the rank number when the table has no entry for it.
        labRank.text = now != null ? now.militaryName : data.militaryRankType.ToString();
        // The next rank and the exploit it needs; the top rank has none.
        labNextRank.text = next != null ? next.militaryName : "-";
        // Below the top rank this shows "1200/1500". At the top rank it shows only "1200".
        labExploit.text = next != null ? data.exploit + "/" + data.promoteExploit : data.exploit.ToString();
        labFightTimes.text = data.fightTimes.ToString();
        enemyItemPool.Refresh(militaryRankController.enemyPlayerList);
    }

    /// <summary>
    /// Selects avoid-war choice `index`; its item is marked by the toggle under it.
    /// </summary>
    public void CheckAvoidIndex(int index, GameObject itemObj)
    {
        // The previous item is turned off only when a different one is picked, so picking the same
        // item again keeps it on.
        if (avoidSelectObj != null && avoidSelectObj != itemObj)
        {
            SetToggle(avoidSelectObj, false);
        }
        avoidIndex = index;
        avoidSelectObj = itemObj;
        SetToggle(itemObj, true);
    }

    private static void SetToggle(GameObject obj, bool value)
    {
        // An object with no UIToggle is left unchanged.
        UIToggle toggle = obj.GetComponent<UIToggle>();
        if (toggle != null)
        {
            toggle.value = value;
        }
    }

    /// <summary>
    /// Shows the enemy chosen in MilitaryRankController.selectPlayerData.
    /// </summary>
    public void ShowSpyOnTip()
    {
        MilitaryPlayerData data = militaryRankController.selectPlayerData;
        // With no chosen opponent, the tip stays as it was.
        if (data == null)
        {
            return;
        }
        labSpyName.text = data.playerName;
        labSpyPower.text = data.fightPower.ToString();
        spyTipObj.SetActive(true);
    }

    public void OnCloseSpyTip()
    {
        spyTipObj.SetActive(false);
    }

    public void OnClose()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    private MilitaryRankController militaryRankController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController; }
    }
}
