/*
 * Draws one enemy union member row in the island detail panel. Refresh sets the labels, colours
 * and which of fight, plunder or protect is shown, based on death, protection and hit points. Each
 * handler stores this member as the controller's selectUnionPlayer, then sends a request or opens
 * a pop-up on the detail panel.
 */
using UnityEngine;

public class CrossNationUnionMemberItem : MonoBehaviour, IItemValue {
    public UILabel labName;
    public UILabel labFightPower;
    public UILabel labDuty;
    public GameObject plunderButton;

    public GameObject fightButton;
    public GameObject protectObj;

    CrossNationUnionPlayer crossNationUnionPlayer;

    void Awake()
    {
        UIEventListener.Get(plunderButton).onClick = go => OnPlunder();
        UIEventListener.Get(fightButton).onClick = go => OnFight();
        UIEventListener.Get(gameObject).onClick = go => OnShowDetail();
    }

    public void SetItemValue(object item)
    {
        crossNationUnionPlayer = (CrossNationUnionPlayer)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return crossNationUnionPlayer;
    }
    
    public void Refresh()
    {
        labName.text = crossNationUnionPlayer.PlayerName;
        labFightPower.text = crossNationUnionPlayer.fightPower.ToString();
        // Values under 10000 are shown as a percent by integer division, so 7550 gives "75%". At
        // 10000 or more, the union duty name is shown instead.
        if (crossNationUnionPlayer.hpPercent < 10000)
        {
            labDuty.text = crossNationUnionPlayer.hpPercent / 100 + "%";
        }
        else
        {
            labDuty.text = GuildPlayer.GetPosNameByPos(crossNationUnionPlayer.playerUnionDuty);
        }
        // A dead member is greyed out and can be plundered unless it is protected. A living member
        // can only be fought.
        if (crossNationUnionPlayer.isDead)
        {
            fightButton.SetActive(false);
            labName.color = Color.gray;
            labFightPower.color = Color.gray;
            labDuty.color = Color.gray;
            if (crossNationUnionPlayer.isProtecting)
            {
                protectObj.SetActive(true);
                plunderButton.SetActive(false);
            }
            else
            {
                protectObj.SetActive(false);
                plunderButton.SetActive(true);
            }
        }
        else
        {
            fightButton.SetActive(true);
            protectObj.SetActive(false);
            plunderButton.SetActive(false);
            // Red marks a living member below 10000 hit points; otherwise the row is white.
            if (crossNationUnionPlayer.hpPercent < 10000)
            {
                labDuty.color = Color.red;
                labName.color = Color.red;
                labFightPower.color = Color.red;
            }
            else
            {
                labDuty.color = Color.white;
                labName.color = Color.white;
                labFightPower.color = Color.white;
            }
        }
    }

    public void OnPlunder()
    {
        CrossNationIslandDetailPanel cnidp = PanelManager.GetInstance().GetPanel(Config.CrossNationIslandDetailPanel) as CrossNationIslandDetailPanel;
        // Does nothing unless the detail panel exists. The consume request goes out before the
        // plunder pop-up opens.
        if (cnidp != null)
        {
            CrossNationUnionWarAction.GetInstance().ApplyCheckPlunderConsume(crossNationUnionPlayer.playerId);
            crossNationUnionWarController.selectUnionPlayer = crossNationUnionPlayer;
            cnidp.ShowPlunderDetail();
        }
    }

    public void OnFight()
    {
        crossNationUnionWarController.selectUnionPlayer = crossNationUnionPlayer;
        CrossNationUnionWarAction.GetInstance().ApplyAttackUnionPlayer(crossNationUnionPlayer.playerId);
    }

    public void OnShowDetail()
    {
        CrossNationIslandDetailPanel panel = PanelManager.GetInstance().GetPanel(Config.CrossNationIslandDetailPanel) as CrossNationIslandDetailPanel;
        if (panel != null)
        {
            crossNationUnionWarController.selectUnionPlayer = crossNationUnionPlayer;
            panel.ShowPlayerDetail(false);
            // An NPC's ship list is reset on the client and the panel redrawn. For a player, the
            // server is asked for defender details.
            if (crossNationUnionPlayer.isNPC)
            {
                crossNationUnionWarController.ResetShipList();
                PanelManager.GetInstance().RefrushCurrentPanel();
            }
            else
            {
                CrossNationUnionWarAction.GetInstance().ApplyCheckIslandDefenderDetail(crossNationUnionPlayer.playerId);
            }
        }
    }

    private CrossNationUnionWarController crossNationUnionWarController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController;
        }
    }
}
