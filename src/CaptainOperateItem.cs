/*
 * Shows one officer's stats and routes its buttons to the officer and backpack handlers, which the
 * opened panels then read. Each action first stores its input on a handler: the promote target,
 * the rank officer or the current exp book. Only then does it open or refresh a panel.
 * captainOperateType decides in Refresh whether the management panel's shared rank view shows.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The operations on one captain (exp, star promotion, rank) in the management screen.
/// </summary>
public class CaptainOperateItem : MonoBehaviour, IItemValue
{
    public enum CaptainOperateType
    {
        Captain = 1,
        Promote = 2,
        Rank = 3
    }

    public CaptainOperateType captainOperateType = CaptainOperateType.Captain;
    public Officer tCap;
    public UILabel labName;
    public UILabel labLevel;
    public UILabel labAttack;
    public UILabel labHp;
    public UIStar captainStar;
    public GameObject btnExp;
    public GameObject btnPromote;
    public GameObject btnClose;
    public GameObject btnRank;
    public GameObject btnRankUp;

    private OfficerHandler officerHandler
    {
        // Looked up on every use; the as cast gives null if the handler is not an OfficerHandler.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler; }
    }

    private BackpackController backpackController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
    }

    public void Init()
    {
        UIEventListener.Get(btnExp).onClick = delegate { OnExp(); };
        UIEventListener.Get(btnPromote).onClick = delegate { OnPromote(); };
        UIEventListener.Get(btnClose).onClick = delegate { OnClose(); };
        UIEventListener.Get(btnRank).onClick = delegate { OnRank(); };
        UIEventListener.Get(btnRankUp).onClick = delegate { officerHandler.ApplyPromoteRank(); };
        // Starts hidden until Show.
        gameObject.SetActive(false);
    }

    public void SetItemValue(object item)
    {
        // A non-Officer value gives null, and Refresh then leaves the labels as they were.
        tCap = item as Officer;
        Refresh();
    }

    public object GetItemValue()
    {
        return tCap;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Refresh();
    }

    public void Refresh()
    {
        if (tCap == null || tCap.officerInfo == null)
            return;
        labName.text = tCap.officerInfo.name;
        labLevel.text = "Lv." + tCap.level;
        labAttack.text = tCap.attackProp.ToString();
        labHp.text = tCap.hpVolumeProp.ToString();
        captainStar.SetStar(tCap.star, tCap.maxStar);
        // The screen's rank-up view shows only after the rank button.
        CaptainRankItem rankItem = ManagCaptainSailorPanel.GetInstance().captainRankItem;
        bool isRank = captainOperateType == CaptainOperateType.Rank;
        rankItem.gameObject.SetActive(isRank);
        btnRankUp.SetActive(isRank);
        if (isRank)
            rankItem.SetItemValue(officerHandler.promoteRankOfficer);
    }

    public void OnPromote()
    {
        if (tCap == null)
            return;
        captainOperateType = CaptainOperateType.Promote;
        // Set before the panel opens so the promote panel finds its target.
        officerHandler.prometeTargetOfficer = tCap;
        PanelManager.GetInstance().ShowPanel(Config.CaptainPromotePanel, false, false);
    }

    public void OnRank()
    {
        captainOperateType = CaptainOperateType.Rank;
        officerHandler.promoteRankOfficer = tCap;
        // Consumed officers picked for an earlier rank-up are dropped.
        officerHandler.GetRankConsumeOfficerList().Clear();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// The exp panel uses the first exp book held; with none, tip 16024 (not enough materials).
    /// </summary>
    public void OnExp()
    {
        List<BackpackData> books = backpackController.GetBackpackDataListByPropType(PropType.EXP_BOOK);
        if (books.Count == 0)
        {
            TipManager.GetInstance().ShowTip(16024);
            return;
        }
        // Set before the panel opens so the exp panel starts on the first book.
        backpackController.CurData = books[0];
        PanelManager.GetInstance().ShowPanel(Config.CaptainExpPanel, false, false);
    }

    public void OnClose()
    {
        ManagCaptainSailorPanel.GetInstance().captainRankItem.gameObject.SetActive(false);
        // The mode stays as it was, so after a rank view the next Show brings the rank view back.
        gameObject.SetActive(false);
    }
}
