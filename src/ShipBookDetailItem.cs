/*
 * Fills the ship detail view for one ship book entry and drives the build confirmation window.
 * ShipBookPanel calls Init once to set up the currency list and button handlers, then calls
 * SetItemValue whenever a lit entry is opened. Refresh redraws from the entry's ShipBookInfo and
 * its WarshipInfo, and the panel also calls it on every redraw of its own. Building goes through
 * CurrencyController.UseAllCurrency and ends with an ArtBookAction.ApplyBuildShip request.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipBookDetailItem : MonoBehaviour, IItemValue
{
    public UISprite spriteCountry;
    public UISprite spriteType;
    public UIIcon shipIcon;
    public UIIcon shipSkillIcon;
    public UILabel labWeapon;
    public UILabel labShipName;
    public UILabel labCC;
    public UILabel labFullCC;
    public UILabel labLength;
    public UILabel labWidth;
    public UILabel labDraft;
    public UILabel labPower;
    public UILabel labSpeed;
    public UILabel labEndurance;
    public UILabel labCrewNum;
    public UILabel labFighterNum;
    public UILabel labDescribe;
    public UILabel labSkillName;
    public UILabel labSkillDetail;
    public GameObject skillDetailObj;
    public List<GameObject> starList;

    public GameObject Btn_Build;
    public GameObject labelHave;

    public GameObject BuyWindows;
    public UIGrid grid;
    private ShipBookData shipBookData;

    private UIItemListPool currencyPool = new UIItemListPool();

    private WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }
    private CurrencyController currency
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController; }
    }
    void Start()
    {
        // The skill detail stays hidden until the skill icon is pressed.
        skillDetailObj.SetActive(false);
    }

    public void SetItemValue(object item)
    {
        shipBookData = (ShipBookData) item;
        Refresh();
    }

    public object GetItemValue()
    {
        return shipBookData;
    }

    public void Init()
    {
        currencyPool.Init(Config.CurrencyOrItem, 1, grid.gameObject);
        // Shows the skill detail while the icon is held down and hides it on release.
        UIEventListener.Get(shipSkillIcon.gameObject).onPress = (go, pressed) => { if (pressed) OnPressSkill(); else OnReleaseSkill(); };
        UIEventListener.Get(Btn_Build).onClick = go => OpenBuildShip();
        ArenaPanel.Button(BuyWindows, "BtnBuild").onClick = go => BuildShip();
        ArenaPanel.Button(BuyWindows, "BtnCancel").onClick = go => CancelBuildShip();
    }

    public void Refresh()
    {
        // Nothing is drawn until an entry has been set, so panel refreshes before the first
        // selection do nothing here.
        if (shipBookData == null)
        {
            return;
        }

        ShipBookInfo shipBookInfo = shipBookData.shipBookInfo;
        SpellInfo spellInfo = SpellPool.GetInfo(shipBookInfo.warshipInfo.spell);
        spriteCountry.spriteName = shipBookInfo.warshipInfo.GetCountrySpriteName();
        spriteType.spriteName = shipBookInfo.warshipInfo.GetShipTypeSpritename();
        shipIcon.SetIcon(shipBookInfo.warshipInfo);
        shipSkillIcon.SetIcon(spellInfo);
        // Table text stores line breaks as a literal backslash-n pair, and Replace turns each pair
        // into a real newline.
        labWeapon.text = shipBookInfo.weapon.Replace("\\n", "\n");
        labShipName.color = Config.GetShipColor(shipBookInfo.warshipInfo.lv);
        labShipName.text = shipBookInfo.warshipInfo.chineseName;
        labCC.text = shipBookInfo.cc;
        labFullCC.text = shipBookInfo.fullCc;
        labLength.text = shipBookInfo.length;
        labWidth.text = shipBookInfo.width;
        labDraft.text = shipBookInfo.draft;
        labPower.text = shipBookInfo.power;
        labSpeed.text = shipBookInfo.maxSpeed;
        labEndurance.text = shipBookInfo.endurance;
        labCrewNum.text = shipBookInfo.crewNum;
        labFighterNum.text = shipBookInfo.fighterNum;
        labDescribe.text = shipBookInfo.describe.Replace("\\n", "\n");

        for (int i = 0; i < starList.Count; i++)
        {
            // The first lv stars are shown; lv 3 with five star objects shows indices 0 to 2 and
            // hides 3 and 4.
            if (i < shipBookInfo.warshipInfo.lv)
            {
                starList[i].gameObject.SetActive(true);
            }
            else
            {
                starList[i].gameObject.SetActive(false);
            }
        }

        labSkillName.text = spellInfo.name;
        labSkillDetail.text = spellInfo.description;

        // The build button appears only when the player owns no warship with this id; otherwise
        // the owned label is shown.
        AbsWarship warship = warshipController.GetWarship(shipBookInfo.warShipId);
        if (warship == null)
        {
            Btn_Build.SetActive(true);
            labelHave.SetActive(false);
        }
        else
        {
            Btn_Build.SetActive(false);
            labelHave.SetActive(true);
        }
        // The cost list is filled here and filled again when the build window opens.
        currencyPool.Refresh(shipBookInfo.warshipInfo.buyNeedCurrencyList, "SetItem");
    }

    public void OnPressSkill()
    {
        skillDetailObj.SetActive(true);
    }

    public void OnReleaseSkill()
    {
        skillDetailObj.SetActive(false);
    }
    /// <summary>
    /// 打开建造战舰
    /// </summary>
    public void OpenBuildShip()
    {
        BuyWindows.SetActive(true);
        currencyPool.Refresh(shipBookData.shipBookInfo.warshipInfo.buyNeedCurrencyList, "SetItem");
    }
    /// <summary>
    /// 取消购买战舰
    /// </summary>
    public void CancelBuildShip() {
        BuyWindows.SetActive(false);
    }
    /// <summary>
    /// 建造战舰
    /// </summary>
    public void BuildShip()
    {
        // When UseAllCurrency returns true, the request goes out without diamonds. BuildShipDia,
        // whose name is handed to that call together with this object, sends the same request with
        // the diamond flag set to 1.
        if (currency.UseAllCurrency(shipBookData.shipBookInfo.warshipInfo.buyNeedCurrencyList, this.gameObject, "BuildShipDia"))
        {
            BuildShipNoDia();
        }
    }

    public void BuildShipNoDia()
    {
        // The ushort warship id is cast to short for the wire. The window closes right after
        // sending, without waiting for a reply.
        ArtBookAction.GetInstance().ApplyBuildShip((short)shipBookData.shipBookInfo.warShipId, 0);
        BuyWindows.SetActive(false);
    }
    public void BuildShipDia()
    {
        ArtBookAction.GetInstance().ApplyBuildShip((short)shipBookData.shipBookInfo.warShipId, 1);
        BuyWindows.SetActive(false);
    }
}
