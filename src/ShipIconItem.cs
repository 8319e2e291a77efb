/*
 * A card in the ship blueprint panel for one BluePrintsShip, showing a level-coloured name, icon,
 * level pips, country and type sprites, and a mask whose fill tracks development. SetItemValue
 * stores the ship and calls Refresh. Refresh resets every state widget, turns on only those that
 * match ship.state, and plays an animation when the ship is the controller's CurShip. Update keeps
 * the countdown and mask in step while a timer runs. The buttons go to the panel singleton for
 * buy, finish and details; development first checks the level of building 5 and the player's
 * prestige and then calls ShipBluePrintsAction.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipIconItem : MonoBehaviour, IItemValue
{
    public static ShipIconItem instance;

    public UILabel NameLabel;
    public UISprite BGsprite;
    public GameObject State;
    public UISprite StateSprite;
    public UISprite StateBg;
    string buysprite = "Icon_Build";
    string Havesprite = "Label_Have";
    public GameObject State_Dev;
    public GameObject State_Have;
    public UIIcon ShipIcon;
    public UITexture MaskSprite;
    public UISprite shipType;
    public UILabel labTime;
    public int ID;
    public BluePrintsShip ship;
    public GameObject Btn_Dev;
    public GameObject Btn_Finish;
    public UISprite CountrySprite;
    public GameObject Dev;
    public UILabel label_condition1;
    public UILabel label_condition2;
    public GameObject devUnabledObj;
    public List<GameObject> LV_list;
    public int index;
    private BluePrintStateItem StateItem = new BluePrintStateItem();

    void Awake()
    {
        // State_Dev is the marker shown for developed ships, so clicking it opens the buy dialog
        // rather than starting development.
        UIEventListener.Get(Btn_Dev).onClick = go => DevShip();
        UIEventListener.Get(Btn_Finish).onClick = go => Finish();
        UIEventListener.Get(State_Dev).onClick = go => Buy();
    }

    /// <summary>
    /// The static instance is filled lazily from the scene on first read, so with several cards it
    /// holds whichever one FindObjectOfType returns.
    /// </summary>
    public static ShipIconItem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (ShipIconItem)FindObjectOfType(typeof(ShipIconItem));
            }

            return instance;
        }

    }

    ShipBluePrintsController blueprintController
    {
        get { return (ShipBluePrintsController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints); }
    }

    ConstructionController buildingController
    {
        get { return (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING); }
    }

    Player player
    {
        get
        {
            return GameManager.GetInstance().GetPlayer();
        }
    }

    public void SetItemValue(object item)
    {
        ship = (BluePrintsShip)item;
        // A null item hides the whole card and leaves ship null, which Update and Refresh then
        // treat as nothing to do.
        if (ship == null) {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        labTime.gameObject.SetActive(false);
        NameLabel.text = Config.GetColorFormLv(ship.GetShipInfo.lv) + ship.GetShipInfo.chineseName;
       WarshipInfo info = WarshipPool.GetWarshipInfo(ship.id);
       ShipIcon.SetIcon<WarshipInfo>(info);
       MaskSprite.mainTexture = ResManager.LoadExist("Icon/" + Config.ShipIconPath + ship.GetShipInfo.icon) as Texture;
        MaskSprite.MakePixelPerfect();
        // All pips are cleared first so a reused card shows exactly lv of them; lv must not exceed
        // LV_list.Count, and lv 3, for example, lights pips 0 to 2.
        for (int i = 0; i < LV_list.Count; i++)
        {
            LV_list[i].SetActive(false);
        }
        for (int i = 0; i < ship.GetShipInfo.lv; i++)
        {
            LV_list[i].SetActive(true);
        }
        Refresh();
        CountrySprite.spriteName = info.GetCountrySpriteName();
        // Only four ship types have a sprite here; any other type keeps the sprite name the card
        // had before.
        switch (ship.GetShipInfo.typeId)
        {
            case WarshipType.BATTLAIR:
                shipType.spriteName = "chuanku39";
                break;
            case WarshipType.DESTROYER:
                shipType.spriteName = "chuanku40";
                break;
            case WarshipType.LCRUISER:
                shipType.spriteName = "chuanku41";
                break;
            case WarshipType.LCARRIER:
                shipType.spriteName = "chuanku_cv_1";
                break;
        }
    }

    public void SetPosition(string pos)
    {
    }

    public object GetItemValue()
    {
        return ship;
    }
    public void ShowMask()
    {
        // The fill is currentTime divided by the blueprint's devNeedTime, for example 300 of 1200
        // gives 0.25. It reads the controller's shared Timecount and the info for ID, not this
        // card's ship.
        MaskSprite.fillAmount = blueprintController.Timecount.currentTime / ShipBluePrintsPool.GetBluePrintsInfo(ID).devNeedTime;
    }
    void Update()
    {
        if (ship == null)
            return;
        // This runs only while a timer exists and is above zero; at zero the label and mask stay
        // at their last values until Refresh runs again.
        if (ship.time != null && ship.time.currentTime > 0)
        {
            labTime.text = TimeManager.TimeToString((int)ship.time.currentTime);
            MaskSprite.fillAmount = ship.time.currentTime / ship.GetBluePrintsInfo.devNeedTime;

        }
    }
    public void Refresh()
    {
        if (ship == null)
        {
            return;
        }
        // Every state widget is switched off before the switch, so a card reused for a ship in
        // another state keeps nothing from the old one.
        Btn_Dev.SetActive(false);
        Btn_Finish.SetActive(false);
        labTime.gameObject.SetActive(false);
        State_Dev.SetActive(false);
        State_Have.SetActive(false);
        Dev.SetActive(true);
        devUnabledObj.SetActive(false);
        // The condition labels are always filled: the name of building 5 with the required level,
        // and config text 167 with the required prestige.
        label_condition1.text = buildingController.GetName(5) + "Lv" + ship.GetBluePrintsInfo.devNeedNavalPortLevel.ToString();
        label_condition2.text = Config.ConfigString[167] + ship.GetBluePrintsInfo.needPrestige.ToString();
        switch (ship.state)
        {
            case BluePrintState.DEVELOPED:
                MaskSprite.fillAmount = 0;
                State_Dev.SetActive(true);
                if (blueprintController.CurShip == ship)
                {
                    PlayBuyAnimation();
                }
                break;
            case BluePrintState.DEVELOPING:
                labTime.gameObject.SetActive(true);
                if (ship.time != null)
                {
                    labTime.text = TimeManager.TimeToString((int)ship.time.currentTime);
                }
                Btn_Finish.SetActive(true);
                if (blueprintController.CurShip == ship)
                {
                    PlayDevAnimation();
                }
                break;
            case BluePrintState.HAVE:
                MaskSprite.fillAmount = 0;
                State_Have.SetActive(true);
                if (blueprintController.CurShip == ship)
                {
                    PlayHaveAnimation();

                }
                break;
            // Undeveloped ships get a full mask. The Dev button appears only when both the port
            // level and the prestige thresholds are met; otherwise the disabled overlay is shown.
            case BluePrintState.NODEVELOP:
                MaskSprite.fillAmount = 1;
                Construction build = buildingController.GetBuilding(5);
                if (build.GetBuildingInfo().level >= ship.GetBluePrintsInfo.devNeedNavalPortLevel && player.prestige >= ship.GetBluePrintsInfo.needPrestige)
                {
                    Btn_Dev.SetActive(true);
                }
                else
                {
                    Btn_Dev.SetActive(false);
                    Dev.SetActive(true);
                    devUnabledObj.SetActive(true);
                }

                break;
        }

    }
    /// <summary>
    /// Each of the three animation methods plays its named clip only when the object has an
    /// Animation component.
    /// </summary>
    public void PlayBuyAnimation()
    {
        if (GetComponent<Animation>())
        {
           
            GetComponent<Animation>().Play("BuildAni");
        }
    }
    public void PlayDevAnimation()
    {
        if (GetComponent<Animation>())
        {
            
            GetComponent<Animation>().Play("DevAni");
        }
    }
    public void PlayHaveAnimation()
    {
        if (GetComponent<Animation>())
        {
            
            GetComponent<Animation>().Play("HaveAni");
        }
    }

    public void Buy()
    {
        ShipBluePrintsPanel.GetInstance().ShowBuy(ship);
    }
    public void Finish()
    {
        // CurShip is set before FinishSure so the panel knows which ship the confirmation is for.
        blueprintController.CurShip = ship;
        ShipBluePrintsPanel.GetInstance().FinishSure();
    }
    //开发
    public void DevShip()
    {

        // This repeats the two checks from Refresh, port level first. Too low a level shows one
        // tip, and enough level with too little prestige shows another. Only when both pass is
        // development requested, with the id narrowed to short.
        ConstructionController buildingController = (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
        Construction build = buildingController.GetBuilding(5);
        int level = build.GetBuildingInfo().level;
        if (level >= ship.GetBluePrintsInfo.devNeedNavalPortLevel)
        {
            if (GameManager.GetInstance().GetPlayer().prestige >= ship.GetBluePrintsInfo.needPrestige)
            {
                ShipBluePrintsAction.GetInstance().ApplyDevelopment((short)ship.id);
            }
            else
            {
                TipManager.GetInstance().ShowTip(40011, null, null, null, null);
                Debug.LogError("Feat is not Enough");
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(40012, null, null, null, null);
            Debug.LogError("ShipHouseLv is not  Enough");
        }

    }
    void OnClick()
    {


        // The card's own index is passed along with the ship, so the panel gets both.
        ShipBluePrintsPanel.GetInstance().ShowDetails(ship,index);
    }

    void Drag(Vector2 delta)
    {
        Debug.Log(delta);
    }

    WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }
}
