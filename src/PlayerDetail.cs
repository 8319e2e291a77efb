using UnityEngine;

/// <summary>
/// The player's detail popup under the title bar: name, id, level with exp, VIP, fight power and
/// military rank; the name can be changed there when that function is open. It also holds the
/// options: sound switches, the gift code exchange and the way to the reminder switches.
/// </summary>
public class PlayerDetail : MonoBehaviour
{
    public UILabel labName;
    public UILabel labId;
    public UILabel labLevel;
    public UILabel labExp;
    public UILabel labVip;
    public UILabel labFightPower;
    public UILabel labMilitaryRank;
    public UIInput inputName;
    public GameObject changeNameObj;
    public SoundOptionPanel soundOption;
    public GiftPackage giftPackage;
    public GameObject btnNotice;
    public GameObject btnClose;

    public void Init()
    {
        UIEventListener.Get(btnNotice).onClick = delegate { PanelManager.GetInstance().ShowPanel("OptionNoticePanel", false, false); };
        UIEventListener.Get(btnClose).onClick = delegate { Close(); };
        ArenaPanel.Button(changeNameObj, "BtnChangeName").onClick = go => OnChangeName();
        NGUITools.SetActive(gameObject, false);
    }

    public void Show()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        bool canRename = player != null && player.GetOpenFunctionState(FunctionShieldType.ChangeName) == FunctionShieldState.Open;
        NGUITools.SetActive(changeNameObj, canRename);
        inputName.value = string.Empty;
        soundOption.Init();
    }

    public void Refresh()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        if (player == null)
        {
            return;
        }
        labName.text = player.name;
        labId.text = player.id.ToString();
        labLevel.text = "Lv." + player.level;
        labExp.text = player.LastExp.ToString();
        labVip.text = player.vipLevel.ToString();
        labFightPower.text = player.fightPower.ToString();
        MilitaryRankInfo rank = MilitaryRankPool.GetMilitaryRankInfo(player.playerMilitaryRank);
        labMilitaryRank.text = rank != null ? rank.militaryName : string.Empty;
    }

    public void OnChangeName()
    {
        string name = inputName.value.Trim();
        if (name != string.Empty)
        {
            AccountControl.GetInstance().SetPlayerName(name);
        }
    }

    public void Close()
    {
        NGUITools.SetActive(gameObject, false);
    }
}
