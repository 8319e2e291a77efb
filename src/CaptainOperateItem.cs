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

    private OfficerHandler officerHandler
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler; }
    }

    public void Init()
    {
        UIEventListener.Get(btnExp).onClick = delegate { OnExp(); };
        UIEventListener.Get(btnPromote).onClick = delegate { OnPromote(); };
        UIEventListener.Get(btnClose).onClick = delegate { OnClose(); };
        gameObject.SetActive(false);
    }

    public void SetItemValue(object item)
    {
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
    }

    public void OnPromote()
    {
        captainOperateType = CaptainOperateType.Promote;
        officerHandler.prometeTargetOfficer = tCap;
        PanelManager.GetInstance().ShowPanel(Config.CaptainPromotePanel, false, false);
    }

    public void OnRank()
    {
        captainOperateType = CaptainOperateType.Rank;
        officerHandler.promoteRankOfficer = tCap;
        officerHandler.GetRankConsumeOfficerList().Clear();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnExp()
    {
        PanelManager.GetInstance().ShowPanel(Config.CaptainExpPanel, false, false);
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }
}
