/*
 * Panel for upgrading the ship selected in the ship house, with a reform tab and a ship soul tab
 * switched by toggles; the soul toggle appears only when that function is open. Show asks for the
 * ship's reform success point, and each Refresh redraws the active tab. The reform tab compares
 * current and next reform stats, shows either a reform or a promote button, and lists the currency
 * costs plus a warship piece cost when one is needed. A flag set during refresh makes Update fill
 * the slider gradually up to the success point.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

public enum WarshipReformPosition : byte
{
    ShipReform = 0,
    ShipSoul = 1,
}

public class WarshipReformPanel : BasePanel
{
    /// <summary>
    /// The tab that RefreshPosition shows and Refresh draws. Within this class it is changed only
    /// by the two toggle handlers.
    /// </summary>
    public WarshipReformPosition warshipReformPosition = WarshipReformPosition.ShipReform;
    private const int sliderStep = 6;
    public UILabel labCurLv;
    public UILabel labNextLv;
    public UILabel labCurAtk;
    public UILabel labNextAtk;
    public UILabel labCurHp;
    public UILabel labNextHp;
    public UILabel labCurSp;
    public UILabel labNextSp;
    public UILabel labSpName;
    public ShipItem curShipItem;
    public ShipItem nextShipItem;
    public UIGrid grid;
    /// <summary>
    /// Cost slots in display order; slots beyond the needed costs are hidden.
    /// </summary>
    public List<CurrencyOrItem> currencyItemList;
    public GameObject buttonReform;
    public GameObject buttonPromote;
    public GameObject maxReformObj;
    public UISlider slider;
    public UIToggle toggleShipReform;
    public UIToggle toggleShipSoul;
    public GameObject ShipReformObj;
    public GameObject ShipSoulObj;
    public WarShipSoulPanel warShipSoulPanel;


    private ShipHouseController shipHouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }
    private WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }
    private BackpackController backpackController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        }
    }
    private CurrencyController currencyController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        }
    }

    /// <summary>
    /// Currency costs gathered by the last RefreshShipReform, which OnReform and OnPromote pay.
    /// </summary>
    private List<Currency> currencyList = new List<Currency>();

    /// <summary>
    /// Warship piece cost from the last RefreshShipReform, or null when no piece is needed. Reform
    /// and Promote check the backpack against it.
    /// </summary>
    BackpackData tmpBackpackData = null;
    /// <summary>
    /// Slider units per success point. Init sets it to 0.2, so five points fill the slider.
    /// </summary>
    float stepOffset;

    /// <summary>
    /// While flag is set, the slider rises by the frame time each frame until it reaches
    /// reformSucessPoint * stepOffset. It is then clamped there and flag is cleared. With 3 points
    /// the target is 0.6, reached after about 0.6 seconds of frames. If the slider already sits
    /// above the target, it snaps down to it.
    /// </summary>
    private void Update()
    {
        if (flag)
        {
            
            if (slider.value >= shipHouseController.curSelectShip.reformSucessPoint * stepOffset)
            {
                this.slider.value = shipHouseController.curSelectShip.reformSucessPoint * stepOffset;
                flag = false;
                return;
            }
            this.slider.value += Time.deltaTime;
        }
    }


    /// <summary>
    /// Wires the buttons, toggles and help button, and shows the starting tab before the soul
    /// sub-panel initializes.
    /// </summary>
    public override IEnumerator Init()
    {
        stepOffset = 1f / 5f;
        UIEventListener.Get(buttonReform).onClick = delegate { OnReform(); };
        UIEventListener.Get(buttonPromote).onClick = delegate { OnPromote(); };
        UIEventListener.Get(toggleShipReform.gameObject).onClick = delegate { CheckShipReform(); };
        UIEventListener.Get(toggleShipSoul.gameObject).onClick = delegate { CheckShipSoul(); };
        ArenaPanel.Button(gameObject, "BtnHelp").onClick = delegate { OnHelp(); };
        this.RefreshPosition(this.warshipReformPosition);
        this.warShipSoulPanel.Init();
        return base.Init();
    }
    
    public override IEnumerator Show()
    {        
        // Sends the success point request for the selected ship, with the id cast to 16 bits, and
        // does not wait for a reply.
        ShipHouseAction.GetInstance().ApplyWarshipReformSucessPoint((UInt16)shipHouseController.curSelectShip.id);
        warShipSoulPanel.Show();
        yield break;         
    }

    public override void Refresh()
    {


        base.Refresh();

        // Only shows or hides the soul toggle; the active tab is not changed here.
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ShipSoul);
        if (state == FunctionShieldState.Open)
        {
            toggleShipSoul.gameObject.SetActive(true);
        }
        else
        {
            toggleShipSoul.gameObject.SetActive(false);
        }


        this.RefreshPosition(this.warshipReformPosition);




        switch(this.warshipReformPosition)
        {
            case WarshipReformPosition.ShipReform:
                this.RefreshShipReform();
                break;
            case WarshipReformPosition.ShipSoul:
                this.RefreshShipSoul();
                break;
        }
    }

    public void RefreshShipReform()
    {
        this.labSpName.text = Config.GetPropertyNameById(shipHouseController.curSelectShip.warshipInfo.reformSpecialProperty);

        this.labCurLv.text = "Lv" + shipHouseController.curSelectShip.warshipReformInfo.level.ToString();
        this.labCurAtk.text = shipHouseController.curSelectShip.warshipReformInfo.addAtk.ToString();
        this.labCurHp.text = shipHouseController.curSelectShip.warshipReformInfo.addHp.ToString();
        this.labCurSp.text = shipHouseController.curSelectShip.warshipReformInfo.addSpecialProperty.ToString();

        flag = true;


        // Looks up the next reform level. Null means the ship is at its last level; the else
        // branch then shows the current level as the next one, shows the max marker and hides both
        // buttons.
        WarshipReformInfo warshipReformInfo = WarshipReformPool.GetWarshipReformInfo(shipHouseController.curSelectShip.warshipReformInfo.nextId);

        // A new ship built from the selected ship's id and given the next reformId, used only for
        // the preview in nextShipItem.
        AbsWarship nextShip = warshipController.NewWarShip(shipHouseController.curSelectShip.id, null, null);

        nextShip.reformId = shipHouseController.curSelectShip.warshipReformInfo.nextId;

        List<byte> currencyIdList = new List<byte>();
        if (warshipReformInfo != null)
        {

            this.labNextLv.text = "Lv" + warshipReformInfo.level.ToString();
            this.labNextAtk.text = warshipReformInfo.addAtk.ToString();
            this.labNextHp.text = warshipReformInfo.addHp.ToString();
            this.labNextSp.text = warshipReformInfo.addSpecialProperty.ToString();

            this.maxReformObj.SetActive(false);
            // Only one action button is shown, and IsPromotEnabled picks which one.
            if (warshipReformInfo.IsPromotEnabled)
            {
                this.buttonPromote.SetActive(true);
                this.buttonReform.SetActive(false);
            }
            else
            {
                this.buttonPromote.SetActive(false);
                this.buttonReform.SetActive(true);
            }

            currencyIdList = warshipReformInfo.GetCurrencyIdList();
        }
        else
        {
            nextShip.reformId = shipHouseController.curSelectShip.warshipReformInfo.id;
            warshipReformInfo = shipHouseController.curSelectShip.warshipReformInfo;

            this.labNextLv.text = "Lv" + warshipReformInfo.level.ToString();
            this.labNextAtk.text = warshipReformInfo.addAtk.ToString();
            this.labNextHp.text = warshipReformInfo.addHp.ToString();
            this.labNextSp.text = warshipReformInfo.addSpecialProperty.ToString();

            this.maxReformObj.SetActive(true);
            this.buttonPromote.SetActive(false);
            this.buttonReform.SetActive(false);
        }

        this.curShipItem.SetItemValue(shipHouseController.curSelectShip);

        this.nextShipItem.SetItemValue(nextShip);

        currencyList.Clear();
        tmpBackpackData = null;
        // Slots are filled in order. First comes one slot per currency id, hidden when its amount
        // is zero. Next, the first slot after the currencies shows the piece cost, if the next
        // level needs pieces and is not the current level (the max case). Any other slots are
        // hidden. With two currencies and four slots: slots 0-1 show currencies, slot 2 the pieces
        // and slot 3 is hidden.
        for (int i = 0; i < currencyItemList.Count; i++)
        {
            if (i < currencyIdList.Count)
            {
                // Zero amounts are hidden and left out of currencyList, so they are never charged.
                if (warshipReformInfo.GetCurrencyNumList()[i] == 0)
                {
                    currencyItemList[i].gameObject.SetActive(false);
                    continue;
                }
                currencyItemList[i].gameObject.SetActive(true);
                Currency currency = new Currency();
                currency.type = (Currency.CURRENCY_TYPE)(currencyIdList[i]);
                currency.restAmount = warshipReformInfo.GetCurrencyNumList()[i];
                currencyItemList[i].SetItem(currency);
                currencyList.Add(currency);
            }
            else if (tmpBackpackData == null && warshipReformInfo.needPageNum != 0 &&
                     !warshipReformInfo.Equals(shipHouseController.curSelectShip.warshipReformInfo))
            {
                currencyItemList[i].gameObject.SetActive(true);

                // The piece item id depends on the next level's star value; light carriers use a
                // fixed id instead.
                int pieceId = Config.GetWarshipPieceId((byte)warshipReformInfo.warshipStar);
                if (shipHouseController.curSelectShip.warshipInfo.typeId == WarshipType.LCARRIER) { 
                    pieceId = 2709;
                }              
                BackpackData backpackData = BackpackDataFactory.CreatProp(pieceId);

                backpackData.num = warshipReformInfo.needPageNum;
                currencyItemList[i].SetItem(backpackData);
                // Storing the piece cost keeps later slots from showing it again and lets Reform
                // and Promote check stock.
                tmpBackpackData = backpackData;

            }
            else
            {
                currencyItemList[i].gameObject.SetActive(false);
            }

            this.grid.Reposition();
        }
    }

    public void RefreshShipSoul()
    {
        this.warShipSoulPanel.Refresh();
    }

    public void OnReform()
    {
        // The reform request is sent only when UseAllCurrency, tagged "Reform", returns true. The
        // request has promote false and its last flag false.
        bool f = currencyController.UseAllCurrency(currencyList, this.gameObject, "Reform");
        if (f)
        {
            ShipHouseAction.GetInstance().ApplyWarshipReform(shipHouseController.curSelectShip.id, false, false);
        }

    }

    /// <summary>
    /// Checks the backpack against the piece cost recorded by RefreshShipReform. The check passes
    /// when no piece is needed or when the held count covers the cost: needing 10 with 12 held
    /// passes, while 8 held, or no item at all, shows tip 16024 and sends nothing. On a pass it
    /// sends the reform request with the last flag true, where OnReform sends false.
    /// </summary>
    public void Reform()
    {
        BackpackData temp = null;
        bool f = true;
        if (tmpBackpackData != null)
        {
            temp = backpackController.GetData(tmpBackpackData.id);
        }
        if (tmpBackpackData == null)
        {
            f = true;
        }
        else if (temp != null && temp.num >= tmpBackpackData.num)
        {
            f = true;
        }
        else
        {
            TipManager.GetInstance().ShowTip(16024, null, null, null, null);
            f = false;
        }

        if (f)
        {
            ShipHouseAction.GetInstance().ApplyWarshipReform(shipHouseController.curSelectShip.id, false, true);
        }

    }

    public void OnPromote()
    {
        // Same as OnReform, but with the tag "Promote" and the promote flag true.
        bool f = currencyController.UseAllCurrency(currencyList, this.gameObject, "Promote");
        if (f)
        {
            ShipHouseAction.GetInstance().ApplyWarshipReform(shipHouseController.curSelectShip.id, true, false);
        }
    }

    /// <summary>
    /// Runs the same piece check as Reform, then sends the request with both flags true.
    /// </summary>
    public void Promote()
    {
        BackpackData temp = null;
        bool f = true;
        if (tmpBackpackData != null)
        {
            temp = backpackController.GetData(tmpBackpackData.id);
        }
        if (tmpBackpackData == null)
        {
            f = true;
        }
        else if (temp != null && temp.num >= tmpBackpackData.num)
        {
            f = true;
        }
        else
        {
            TipManager.GetInstance().ShowTip(16024, null, null, null, null);
            f = false;
        }
        if (f)
        {
            ShipHouseAction.GetInstance().ApplyWarshipReform(shipHouseController.curSelectShip.id, true, true);
        }
    }




    public void OnHelp()
    {
        TipManager.GetInstance().ShowHelpTip(GameHelpType.WarshipReform);
    }

    /// <summary>
    /// Clears both toggles and both tab objects, then enables only the pair matching the stored
    /// tab, so exactly one tab is visible.
    /// </summary>
    public void RefreshPosition(WarshipReformPosition position)
    {
        this.toggleShipReform.value = false;
        this.toggleShipSoul.value = false;
        this.ShipReformObj.SetActive(false);
        this.ShipSoulObj.SetActive(false);
        switch(this.warshipReformPosition)
        {
            case WarshipReformPosition.ShipReform:
                this.toggleShipReform.value = true;
                this.ShipReformObj.SetActive(true);
                break;
            case WarshipReformPosition.ShipSoul:
                this.toggleShipSoul.value = true;
                this.ShipSoulObj.SetActive(true);
                break;
        }
    }
    public void CheckShipReform()
    {
        // The toggle handlers store the tab and then redraw it; Refresh calls RefreshPosition
        // again.
        this.warshipReformPosition = WarshipReformPosition.ShipReform;
        this.RefreshPosition(this.warshipReformPosition);
        this.Refresh();
    }

    public void CheckShipSoul()
    {
        this.warshipReformPosition = WarshipReformPosition.ShipSoul;
        this.RefreshPosition(this.warshipReformPosition);
        this.Refresh();
    }


    /// <summary>
    /// Set by RefreshShipReform to start the slider animation in Update, and cleared once the
    /// slider reaches its target.
    /// </summary>
    bool flag = false;

}
