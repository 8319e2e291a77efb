/*
 * Drives the action menu for a selected building. SetItemValue takes a BuildView and reads its
 * Construction. From the construction's class, level and state, it decides which buttons show and
 * which sprites they carry, then SetPos moves the layout to match the number of visible buttons.
 * The left button's sprite name also records its mode, so LevelUpOrCancel reads it back to choose
 * between starting an upgrade and opening the cancel warning. Every handler works on the building
 * cached by SetItemValue, so that method must run before any button is clicked.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildFunctionItem : MonoBehaviour, IItemValue {
    /// <summary>
    /// Set by SetItemValue and returned unchanged by GetItemValue; building is read from it at the
    /// same time, and both stay null until the first call.
    /// </summary>
    private BuildView buildView = null;
    private Construction building;
    /// <summary>
    /// LevelUpOrCancel compares the left sprite's name against these values. The left button shows
    /// LevelUp while the building is idle and Cancel while it is upgrading, and that sprite name is
    /// the only record of the button's mode.
    /// </summary>
    private string LevelUp  = "zhujiemian_an_sj";
    private string builds   = "anpao (7)";
    private string Finish   = "zhujiemian_an_js";
    private string Cancel   = "zhujiemian_an_qx";
    private string Remove   = "anpao (7)";

    public BuildingItem buildItem;
    public UIFollowTarget UIFollow;
    public GameObject Btn_LevelUp;
    public GameObject Btn_Remove;
    public GameObject Btn_Enter;
    public GameObject Btn_Check;
    public GameObject DevMaterial;
    public UINum NumDia;
    public UISprite Lsprite;
    public UISprite Rsprite;
    public GameObject WarningWindow;
    public UILabel NeedNum;
    public UILabel SpeedUpLabel;
    public GameObject Windows;
    public UILabel Label_Lv;

    /// <summary>
    /// Handlers are fetched from the current player on every access rather than cached, so they
    /// follow whichever player GameManager holds at that moment.
    /// </summary>
    private ConstructionController buildingController {
        get { return (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING); }
    }

    private CurrencyController currencyController {
        get { return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY); }
    }

    private SchoolHandler schoolController {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler; }
    }

    void Awake() {
        // Each handler is assigned rather than added, so running this again replaces the previous
        // handlers instead of stacking them.
        UIEventListener.Get(Btn_LevelUp).onClick = go => LevelUpOrCancel();
        UIEventListener.Get(Btn_Remove).onClick = go => FinishOrRemove();
        UIEventListener.Get(Btn_Check).onClick = go => CheckInfo();
        UIEventListener.Get(Btn_Enter).onClick = go => EnterIn();
    }

    public void SetItemValue(object item) {
        buildView = (BuildView)item;
        building = buildView.GetBuilding();
        // Level 0 hides the label; any other level shows the name, two spaces, then for example
        // Lv.3.
        if (building.GetBuildingInfo().level != 0) {
            Label_Lv.gameObject.SetActive(true);
            Label_Lv.text = building.GetBuildingInfo().name + "  Lv." + building.GetBuildingInfo().level;
        } else {
            Label_Lv.gameObject.SetActive(false);
        }
        // Mines never show the enter button. Only the OPENED and UPLEVELING states set up the
        // other buttons; any other state shows a tip and leaves the buttons as they were.
        if (building is AbsMineConstruction) {
            Btn_Enter.SetActive(false);
            MineInfo minebuilding = ((AbsMineConstruction)building).GetInfo();
            if (building.GetBuildingState() == BuildingState.OPENED) {
                Btn_LevelUp.SetActive(true);
                Btn_Remove.SetActive(false);
                Lsprite.spriteName = LevelUp;
            } else if (building.GetBuildingState() == BuildingState.UPLEVELING) {
                Btn_LevelUp.SetActive(true);
                Btn_Remove.SetActive(true);
                Lsprite.spriteName = Cancel;
                Rsprite.spriteName = Finish;
                // The diamond price for finishing now is worked out from the time still remaining
                // on the upgrade.
                int num = currencyController.CostNeedDiamond(building.time.currentTime);
                NeedNum.text = num.ToString();
                // This is Unity's object truth test, so an unassigned label is skipped. A price of
                // zero or less puts one extra config string line above the speed-up text.
                if (SpeedUpLabel) {
                    if (num <= 0) {
                        SpeedUpLabel.text = Config.ConfigString[110] + "\n" + Config.ConfigString[704];
                    } else {
                        SpeedUpLabel.text = Config.ConfigString[704];
                    }
                }
            } else {
                TipManager.GetInstance().ShowTip(41001);
            }
        } else if (building is FunctionConstruction) {
            FunctionConstructionInfo functionBuilding = ((FunctionConstruction)building).GetInfo();
            // Every function building except the main base can be entered.
            if (building.getBuildingType() != BuildingType.MAINBASE) {
                Btn_Enter.SetActive(true);
            } else {
                Btn_Enter.SetActive(false);
            }
            Btn_LevelUp.SetActive(true);
            Btn_Remove.SetActive(false);
            // Unlike the mine branch, any state other than OPENED is treated as an upgrade in
            // progress, showing cancel and finish with the current diamond price.
            if (building.GetBuildingState() == BuildingState.OPENED) {
                Btn_Remove.SetActive(false);
                Lsprite.spriteName = LevelUp;
            } else {
                Btn_Remove.SetActive(true);
                Lsprite.spriteName = Cancel;
                Rsprite.spriteName = Finish;
                int num = currencyController.CostNeedDiamond(building.time.currentTime);
                NeedNum.text = num.ToString();
                if (SpeedUpLabel) {
                    if (num <= 0) {
                        SpeedUpLabel.text = Config.ConfigString[110] + "\n" + Config.ConfigString[704];
                    } else {
                        SpeedUpLabel.text = Config.ConfigString[704];
                    }
                }
            }
        }
        // This runs after both branches, so a level 0 building never offers level-up, whatever its
        // state.
        if (building.GetBuildingInfo().level == 0) {
            Btn_LevelUp.SetActive(false);
        }
        // Btn_Check is never toggled here, so it counts toward the layout with whatever active
        // state it already has.
        List<GameObject> list = new List<GameObject>();
        list.Add(Btn_LevelUp);
        list.Add(Btn_Remove);
        list.Add(Btn_Enter);
        list.Add(Btn_Check);
        SetPos(list);
        // If the menu has an animation, it replays each time new data is bound.
        if (GetComponent<Animation>()) {
            GetComponent<Animation>().Play();
        }
    }
    public object GetItemValue() {
        return buildView;
    }

    public void LevelUpOrCancel() {
        // The building with id 1 sets the level cap: any building other than the main base may
        // upgrade only while its level is below this one's.
        Construction Captain = buildingController.GetBuilding(1);

        // In cancel mode nothing is cancelled here; the menu hides and the warning window opens
        // instead.
        if (Lsprite.spriteName == LevelUp) {
            if (building.getBuildingType() == BuildingType.MAINBASE || building.GetBuildingInfo().level < Captain.GetBuildingInfo().level) {
                // LevelUpBuilding runs only when UseAllCurrency returns true. This object and the
                // name of its LevelUpBuildingByDim method are passed along with the cost list.
                if (currencyController.UseAllCurrency(building.GetBuildingInfo().GetUpLevelNeedCurrencyList(), gameObject, "LevelUpBuildingByDim")) {
                    LevelUpBuilding();
                }
            } else {
                // An upgrade blocked by the cap shows the description of tip 20005 together with
                // the main base's BuildView.
                TipInfo Info = TipPool.GetTipInfo(20005);
                BuildView CaptainBuild = buildingController.GetBuildView(BuildingType.MAINBASE);
                TipManager.GetInstance().ShowGoDirectTip(Info.description, CaptainBuild, null);
            }
        } else {
            WarningWindow.SetActive(true);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Both upgrade requests pass 1 and the building id narrowed to a byte; the last argument is 0
    /// here and 1 in LevelUpBuildingByDim.
    /// </summary>
    public void LevelUpBuilding() {
        ConstructionAction.GetInstance().ApplyLevelUp(1, (byte)building.id, 0);
    }

    public void LevelUpBuildingByDim() {
        ConstructionAction.GetInstance().ApplyLevelUp(1, (byte)building.id, 1);
    }

    public void CheckInfo() {
        IslandPanel.GetInstance().LookAtBuilding(building);
    }

    public void FinishOrRemove() {
        // Passes the building's timer, this object, the name FinishLevelUp and a key of the form
        // 2$id-infoId. For example, id 3 with infoId 12 gives 2$3-12.
        TipManager.GetInstance().ShowTimeToDimTip(building.time, gameObject, "FinishLevelUp", "2$" + building.id + "-" + building.infoId);
    }

    public void FinishLevelUp() {
        ConstructionAction.GetInstance().FinishLevelUp(1, (byte)building.id, 1);
    }

    private void EnterIn() {
        // The menu deactivates first. Unity cannot start coroutines on an inactive object, so the
        // panel coroutines below are started on GameManager instead.
        gameObject.SetActive(false);
        if (building.getBuildingType() == BuildingType.CAPTAINSCHOOL) {
            // The captain school sends three requests to the school handler before its panel
            // coroutine starts.
            schoolController.ApplyRecruitCost();
            schoolController.ApplyLeightenPosition();
            schoolController.ApplyEmployedSailors();
            GameManager.GetInstance().StartCoroutine(schoolController.ShowCaptainPanel());
        } else if (building.getBuildingType() == BuildingType.SHIPHOUSE) {
            PanelManager.GetInstance().ShowPanel(Config.ShipHouse, false, false);
        } else if (building.getBuildingType() == BuildingType.SHOP) {
            // The shop requests its list and the player's goods before its panel opens.
            ShopAction.GetInstance().ApplyShopList(1);
            ShopAction.GetInstance().GetPlayerGoods();
            PanelManager.GetInstance().ShowPanel(Config.ShopPanel,true,false);
        } else if (building.getBuildingType() == BuildingType.MAINBASE) {
            GuideController controller = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
            TipManager.GetInstance().ShowTip(40005);
        } else if (building.getBuildingType() == BuildingType.FIGHTHOUSE) {
            PanelManager.GetInstance().ShowPanel(Config.WarCenterPanel, true, false);
        } else if (building.getBuildingType() == BuildingType.BAR) {
            PlayerPanel.instance.OnActivity();
        } else if (building.getBuildingType() == BuildingType.BARRACKS) {
            GameManager.GetInstance().StartCoroutine(schoolController.ShowSailorPanel());
        } else if (building.getBuildingType() == BuildingType.GRADUATESCHOOL) {
            instituteController.ApplyInstituteProject();
            PanelManager.GetInstance().ShowPanel(Config.InstitutePanel, true, false);
        }
        // Only the wrap mode of the view's ClickOnBuilding clip changes here; nothing is played.
        if (buildView.GetComponent<Animation>()) {
            buildView.GetComponent<Animation>()["ClickOnBuilding"].wrapMode = WrapMode.Once;
        }
    }

    private ArenaController arenaController {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController; }
    }

    private InstituteController instituteController {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController; }
    }

    public void SetPos(List<GameObject> GList) {
        // Counts the active buttons among the ones passed in. An object hidden through an inactive
        // parent still counts, because activeSelf ignores parents.
        int num = 0;

        for (int i = 0; i<GList.Count; i++) {
            if (GList[i].gameObject.activeSelf == true) {
                num++;
            }
        }
        // Each count moves Windows to a fixed local x and places Btn_Enter. For 2, Enter goes to
        // (-24,0,0), since -58+34 is -24, and its y and z reset; for 3 and 4, y and z are kept.
        // Counts 0 and 1 leave everything where it was.
        switch (num) {
            case 2:
                Windows.transform.localPosition = new Vector3(202,Windows.transform.localPosition.y,Windows.transform.localPosition.z);
                Btn_Enter.transform.localPosition = new Vector3(-58 + 34, 0, 0);
                break;
            case 3:
                Windows.transform.localPosition = new Vector3(133, Windows.transform.localPosition.y, Windows.transform.localPosition.z);
                Btn_Enter.transform.localPosition = new Vector3(61, Btn_Enter.transform.localPosition.y, Btn_Enter.transform.localPosition.z);
                break;
            case 4:
                Windows.transform.localPosition = new Vector3(58, Windows.transform.localPosition.y, Windows.transform.localPosition.z);
                Btn_Enter.transform.localPosition = new Vector3(196, Btn_Enter.transform.localPosition.y, Btn_Enter.transform.localPosition.z);
            break;
        }
    }
}
