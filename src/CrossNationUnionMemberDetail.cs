/*
 * Runs the member detail pop-up inside the island detail panel. Refresh(isDefender) shows either
 * the enemy-defender view, with capture and fight-cooldown controls, or the plain member view. It
 * then lists the selected player's ships with their total fight power. While the cooldown view is
 * open, FixedUpdate shows the remaining time and asks for fresh union details when it runs out.
 * Force capture needs a confirm step before the cooldown reset is requested.
 */
using UnityEngine;

public class CrossNationUnionMemberDetail : MonoBehaviour {
    public GameObject islandEnemyObj;
    public GameObject unionMemberObj;

    //for islandEnemyObj
    public GameObject playerObj;
    public GameObject npcObj;
    public UIIcon playerNationIcon;
    public UILabel labPlayerServer;
    public UILabel labPlayerName;
    public UILabel labPlayerUnion;
    public UILabel labNpcName;

    //for unionMemberObj
    public UIIcon memberNationIcon;
    public UILabel labMemberServer;
    public UILabel labMemberName;
    public UILabel labMemberUnion;

    public UIGrid medalGrid;
    public System.Collections.Generic.List<UIIcon> medalList;
    public System.Collections.Generic.List<ShipItemForCheckPlayer> shipList;
    public UILabel labTotalFightPower;

    public GameObject tipObj;
    public GameObject captureButton;

    public GameObject islandFightCDObj;
    public GameObject forceCaptureTipObj;
    public UILabel labIslandFightCDTime;
    public UILabel labIslandFightCDCost;

    private CrossNationUnionWarController crossNationUnionWarController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController;
        }
    }

    void FixedUpdate()
    {
        // When the cooldown is over, the detail request repeats on each fixed step until a Refresh
        // hides islandFightCDObj.
        if (islandFightCDObj.activeSelf)
        {
            if (crossNationUnionWarController.fightCdTime.currentTimeByDouble > 0)
            {
                labIslandFightCDTime.text = TimeManager.TimeToString((int)crossNationUnionWarController.fightCdTime.currentTimeByDouble);
            }
            else
            {
                CrossNationUnionWarAction.GetInstance().ApplyCheckUnionDetail(crossNationUnionWarController.selectUnionIslands.unionId);
            }
        }
    }

    void Awake()
    {
        // Both cooldown views start hidden; Refresh decides whether the cooldown view appears.
        forceCaptureTipObj.SetActive(false);
        islandFightCDObj.SetActive(false);
        UIEventListener.Get(captureButton).onClick = go => OnCapture();
        ArenaPanel.Button(islandFightCDObj, "BtnForceCapture").onClick = go => OnForceCapture();
        ArenaPanel.Button(forceCaptureTipObj, "BtnConfirmForceCapture").onClick = go => OnConfirmForceCapture();
        ArenaPanel.Button(forceCaptureTipObj, "BtnCloseForceCapture").onClick = go => OnCloseForceCapture();
    }

    public void Refresh(bool isDefender)
    {
        CrossNationUnionPlayer memberDetail = crossNationUnionWarController.selectUnionPlayer;
        // The tip is hidden when the viewed union or the selected member belongs to the player's
        // union.
        if (crossNationUnionWarController.selectUnionIslands.IsSelfUnion || memberDetail.IsSelfUnion)
        {
            tipObj.SetActive(false);
        }
        else
        {
            tipObj.SetActive(true);
        }
        // The enemy view appears only for a defender outside your own union.
        // CrossNationUnionMemberItem.OnShowDetail passes false, so rows opened there always show
        // the member view.
        if (isDefender && !memberDetail.IsSelfUnion)
        {
            islandEnemyObj.SetActive(true);
            unionMemberObj.SetActive(false);
            labIslandFightCDCost.text = crossNationUnionWarController.resetCDTimeCost.ToString();
            // While the fight cooldown runs, the capture button is replaced by the cooldown view.
            if (crossNationUnionWarController.fightCdTime.currentTimeByDouble > 0)
            {
                islandFightCDObj.SetActive(true);
                captureButton.SetActive(false);
            }
            else
            {
                islandFightCDObj.SetActive(false);
                captureButton.SetActive(true);
            }
            if (memberDetail.isNPC)
            {
                playerObj.SetActive(false);
                npcObj.SetActive(true);
                labNpcName.text = memberDetail.PlayerName;
            }
            else
            {
                playerObj.SetActive(true);
                npcObj.SetActive(false);
                playerNationIcon.SetIcon(memberDetail.nationInfo);
                labPlayerServer.text = memberDetail.ServerName;
                labPlayerName.text = memberDetail.PlayerName;
                labPlayerUnion.text = memberDetail.UnionName;
            }
        }
        else
        {
            islandEnemyObj.SetActive(false);
            unionMemberObj.SetActive(true);
            captureButton.SetActive(false);
            memberNationIcon.SetIcon(memberDetail.nationInfo);
            labMemberServer.text = memberDetail.ServerName;
            labMemberName.text = memberDetail.PlayerName;
            labMemberUnion.text = memberDetail.UnionName;
        }

        // Only ships that fit into the shipList slots are shown and counted. For example, ships of
        // 1000, 2000 and 1500 power give 4500.
        int totalFightPower = 0;
        System.Collections.Generic.List<AbsWarship> shipArr = crossNationUnionWarController.selectPlayerShipList;
        for (int i = 0; i < shipList.Count; i++)
        {
            if (i < shipArr.Count)
            {
                shipList[i].gameObject.SetActive(true);
                shipList[i].SetValue(shipArr[i], i);
                totalFightPower += shipArr[i].GetFightProperty().fightPower;
            }
            else
            {
                shipList[i].gameObject.SetActive(false);
            }
        }
        // "[b]" is the NGUI bold tag placed before the config label and total.
        labTotalFightPower.text = "[b]" + Config.ConfigString[25] + ":" + totalFightPower.ToString();
    }

    public void OnCapture()
    {
        // Uses selectIsland, which is separate from selectUnionPlayer.
        CrossNationUnionWarAction.GetInstance().ApplyCaptureIsland(
            crossNationUnionWarController.selectIsland.unionId,
            crossNationUnionWarController.selectIsland.islandId);
    }

    public void OnForceCapture()
    {
        forceCaptureTipObj.SetActive(true);
    }

    public void OnConfirmForceCapture()
    {
        forceCaptureTipObj.SetActive(false);
        CrossNationUnionWarAction.GetInstance().ApplyResetFightCDTime();
    }

    public void OnCloseForceCapture()
    {
        forceCaptureTipObj.SetActive(false);
    }
}
