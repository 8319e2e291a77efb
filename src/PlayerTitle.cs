/*
 * Top-bar HUD singleton. GetInstance loads the PlayerTitle prefab under the base window on first
 * use, wires its buttons and starts it hidden. ShowPlayerTitle activates it, picks the normal or
 * ship-house layout, copies player values into the labels through Refresh, and sizes the currency
 * background through CheckCurrency. HidePlayerTitle hides it, and DeleteInstance destroys it so
 * the next GetInstance rebuilds it. Several values are shown twice, once in each layout's label
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerTitle : MonoBehaviour
{

    public UIIcon playerIcon;
    public UILabel labName;
    public UILabel labLevel;
    public UILabel labIron;
    public UILabel labOil;
    public UILabel labGold;
    public UILabel labDiamond;
    public UILabel labPart;
    public UILabel labColor;
    public UILabel labFightPower;
    public UILabel labEnergy;
    public UILabel labMessage;
    public UISlider sliderEnergy;
    public UILabel label_Vip;

    public PlayerDetail playerDetail;

    public UILabel labIron2;
    public UILabel labOil2;
    public UILabel labGold2;
    public UILabel labDiamond2;
    public UILabel labPart2;
    public UILabel labColor2;
    public UILabel labMessage2;

    public UIGrid grid2;

    public GameObject normalObj;
    public GameObject shiphouseObj;

    public GameObject Currency_Iron;
    public GameObject Currency_Gold;
    public GameObject Currency_Color;
    public GameObject Currency_Oil;
    public GameObject Currency_Part;
    public GameObject colorObj2;
    public GameObject partObj2;
    public GameObject oilObj2;

    public GameObject Vip_Libao;
    public UISprite bg;
    public UIGrid currencyGrid;

    public UIGrid medalGrid;
    public List<UIIcon> medalList;

    public UILabel uipurchase;
    public UILabel uicapacity;

    public List<GameObject> ViewList;

    /// <summary>
    /// Set only by GetInstance and cleared by DeleteInstance; IsHave reports whether it is set.
    /// </summary>
    static PlayerTitle instance = null;

    public static PlayerTitle GetInstance()
    {
        if (instance == null)
        {
            GameObject go = Resources.Load(Config.ComponentItemPath + Config.PlayerTitle) as GameObject;
            GameObject g = NGUITools.AddChild(
                PanelManager.GetInstance().baseWindow, go);

            instance = g.GetComponent<PlayerTitle>();
            // Setup runs once per created instance: playerDetail is initialised and the button
            // handlers are bound to the new object.
            instance.playerDetail.Init();
            UIEventListener.Get(instance.playerIcon.gameObject).onClick = delegate { instance.OnShowPlayerDetail(); };
            ArenaPanel.Button(g, "BtnChat").onClick = delegate { instance.OnChat(); };
            ArenaPanel.Button(g, "BtnVip").onClick = delegate { instance.OnShowVip(); };
            ArenaPanel.Button(g, "BtnBuyEnergy").onClick = delegate { instance.OnBuyEnergy(); };
            ArenaPanel.Button(g, "BtnOutPut").onClick = delegate { instance.ShowOutPut(); };
            ArenaPanel.Button(g, "BtnRecharge").onClick = delegate { instance.OnRecharge(); };
            // Starts hidden; ShowPlayerTitle activates it.
            NGUITools.SetActive(g, false);

            // Shows the last world chat line at creation, built from the channel, name and text
            // joined without separators.
            ChatMsgInfo chatMsgInfo = ChatPool.lastChatMsgInfo;
            if (null != chatMsgInfo)
            {
                ChatLineItem.ChatLineItemInfo chatLineItemInfo = ChatLineItem.InitWorldItem(chatMsgInfo);
                instance.AddNewMsg(chatLineItemInfo.channel + chatLineItemInfo.name + chatLineItemInfo.text);
            }

        }

        return instance;
    }



    public static void DeleteInstance()
    {
        if (instance != null)
        {
            UnityEngine.Object.Destroy(instance.gameObject);
            instance = null;
        }
    }

    public void Refresh()
    {
        Player player = GameManager.GetInstance().GetPlayer();

        if (player != null)
        {
            playerIcon.SetIcon(
                Config.PlayerIconPath + player.icon, -1, -1, -1, -1, -1);
            labName.text = player.name;
            labLevel.text = "Lv." + player.level;
            // Resource amounts go through Currency.ToChineseK, while diamonds and fight power are
            // shown unformatted.
            labIron.text = Currency.ToChineseK(player.Iron);
            labColor.text = Currency.ToChineseK(player.ColorMetal);
            labOil.text = Currency.ToChineseK(player.Oil);
            labPart.text = Currency.ToChineseK(player.PartsSpare);
            labGold.text = Currency.ToChineseK(player.gold);
            labDiamond.text = player.Diamond.ToString();
            labFightPower.text = player.fightPower.ToString();
            uipurchase.text = Config.ConfigString[1527];
            uicapacity.text = Config.ConfigString[2035];

            // The second label set mirrors the first so that the alternate layout shows the same
            // values.
            labIron2.text = labIron.text;
            labColor2.text = labColor.text;
            labOil2.text = labOil.text;
            labPart2.text = labPart.text;
            labGold2.text = labGold.text;
            labDiamond2.text = labDiamond.text;
            grid2.Reposition();
            label_Vip.text = player.vipLevel.ToString();
            playerDetail.Refresh();
            // The VIP gift object is shown only while the VIP level is 0 or below.
            if (player.vipLevel > 0)
            {
                Vip_Libao.gameObject.SetActive(false);
            }
            else
            {
                Vip_Libao.gameObject.SetActive(true);
            }
            string color = "[ffffff]";
            // Energy above the maximum is coloured red. The slider uses the raw ratio, so 30 of 60
            // gives 0.5.
            if (player.Energy > player.MaxEnergy)
            {
                color = "[ff0000]";
            }
            labEnergy.text = color + player.Energy + "/" + player.MaxEnergy;
            sliderEnergy.value = (float)player.Energy / (float)player.MaxEnergy;
            //勋章
            var list = medalController.GetWearingMedalsList();
            // Each medal slot i shows the i-th worn medal. The slot is hidden when the list is
            // shorter or when that entry's medal id is 0.
            for (int i = 0; i < medalList.Count; i++)
            {
                if (i < list.Count)
                {
                    if (list[i].wearingMedalId == 0)
                    {
                        medalList[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        medalList[i].gameObject.SetActive(true);
                        medalList[i].SetIcon(MedalPool.GetMedalInfo(list[i].wearingMedalId));
                    }
                }
                else
                {
                    medalList[i].gameObject.SetActive(false);
                }
            }
            medalGrid.Reposition();
        }
    }

    public void ShowPlayerTitle(bool isShowShipHouse = false)
    {
        // Read before activating, so the last chat line is posted only when the title was missing
        // or hidden, not on every call.
        bool isShowMessage = false;
        if (instance == null || !(GetInstance().gameObject.activeSelf))
        {
            isShowMessage = true;
        }
        GetInstance().gameObject.SetActive(true);
        // isShowShipHouse swaps which of the two layouts is visible.
        if (isShowShipHouse)
        {
            normalObj.SetActive(false);
            shiphouseObj.SetActive(true);
        }
        else
        {
            normalObj.SetActive(true);
            shiphouseObj.SetActive(false);
        }
        Refresh();
        if (isShowMessage)
        {
            ChatMsgInfo chatMsgInfo = ChatPool.lastChatMsgInfo;
            if (null != chatMsgInfo)
            {
                ChatLineItem.ChatLineItemInfo chatLineItemInfo = ChatLineItem.InitWorldItem(chatMsgInfo);
                AddNewMsg(chatLineItemInfo.channel + chatLineItemInfo.name + chatLineItemInfo.text);
            }

        }
        CheckCurrency();
    }

    public void HidePlayerTitle()
    {
        NGUITools.SetActive(GetInstance().gameObject, false);
    }

    /// <summary>
    /// Maps a mine building to the label of the currency it produces; other building types give
    /// null.
    /// </summary>
    public Transform GetCurrencyLabelTransform(BuildView view)
    {
        switch (view.GetBuilding().getBuildingType())
        {
            case BuildingType.OILMINE: return labOil.transform;
            case BuildingType.GOLDMINE: return labGold.transform;
            case BuildingType.COLORMETALMINE: return labColor.transform;
            case BuildingType.PRECISIONPARTMINE: return labPart.transform;
            case BuildingType.STEELMINE: return labIron.transform;
            default: return null;

        }
    }

    /// <summary>
    /// Widths from the three currency checks are provisional, because each open currency overwrites
    /// the width: the last open one wins (oil 500 over parts 533 over colour 270). After that, the
    /// count of active ViewList objects overrides it for counts 1 to 4, so 3 active gives 415.
    /// Counts of 0 or above 4 keep the earlier width.
    /// </summary>
    public void CheckCurrency()
    {
        bg.width = 150;
        if (!currencyController.CheckOpenCurrency(Currency.CURRENCY_TYPE.COLORMETAL))
        {
            Currency_Color.SetActive(false);
            colorObj2.SetActive(false);
        }
        else
        {
            Currency_Color.SetActive(true);
            colorObj2.SetActive(true);
            bg.width = 270;
        }

        if (!currencyController.CheckOpenCurrency(Currency.CURRENCY_TYPE.PRECISIONPART))
        {
            Currency_Part.SetActive(false);
            partObj2.SetActive(false);
        }
        else
        {
            Currency_Part.SetActive(true);
            partObj2.SetActive(true);
            bg.width = 533;
        }

        if (!currencyController.CheckOpenCurrency(Currency.CURRENCY_TYPE.OIL))
        {
            Currency_Oil.SetActive(false);
            oilObj2.SetActive(false);
        }
        else
        {
            Currency_Oil.SetActive(true);
            oilObj2.SetActive(true);
            bg.width = 500;
        }
        // Counts objects that are active themselves (activeSelf), regardless of their parents.
        int i = 0;
        for (int j = 0; j < ViewList.Count; j++)
        {
            if (ViewList[j].activeSelf)
                i++;
        }
        switch (i)
        {
            case 1:
                bg.width = 163;
                break;
            case 2:
                bg.width = 286;
                break;
            case 3:
                bg.width = 415;
                break;
            case 4:
                bg.width = 528;
                break;
        }
        currencyGrid.Reposition();
    }

    public void OnShowPlayerDetail()
    {
        NGUITools.SetActive(playerDetail.gameObject, true);
        playerDetail.Show();
        playerDetail.Refresh();
    }

    public void OnRecharge()
    {
        // In the Russian area, if RussConfig has recharge closed, tip 19 is shown and the method
        // stops before any panel opens.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
        {
            if (!RussConfig.OpenRecharge)
            {
                TipManager.GetInstance().ShowTip(19);
                return;
            }
        }
        else if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
        }
        BasePanel panel = PanelManager.GetInstance().GetPanel(Config.ChongZhiPanel);
        // If the panel already exists, ShowChongZhiPanel is called after showing it; a newly
        // created panel is only shown.
        if (panel != null)
        {
            PanelManager.GetInstance().ShowPanel(Config.ChongZhiPanel, true, false);
            ChongZhiPanel chongZhiPanel3 = (ChongZhiPanel)panel;
            chongZhiPanel3.ShowChongZhiPanel();
        }
        else
            PanelManager.GetInstance().ShowPanel(Config.ChongZhiPanel, true, false);
    }

    public void OnChat()
    {
        PanelManager.GetInstance().ShowPanel(Config.ChatPanel, false, false);

    }

    public void OnShowVip()
    {
        // The coroutine runs on GameManager, so hiding the title does not stop it.
        GameManager.GetInstance().StartCoroutine(showVipIE());
    }

    public void AddNewMsg(string msg)
    {
        labMessage.text = msg;
        labMessage2.text = msg;
        

    }

    public void OnBuyEnergy()
    {
        ShopController shopController = GameManager.GetInstance().GetPlayer().GetHandler(
               HandlerType.Shop) as ShopController;
        // The flag is set before the request, as ActiveRrewardController does for tasks 7 and 8.
        shopController.isNormalBuyEnergy = true;
        ShopAction.GetInstance().ApplyGemForEnergy();
    }

    /// <summary>
    /// Waits for the recharge panel coroutine, so GetPanel returns the panel before ShowVipPanel is
    /// called.
    /// </summary>
    IEnumerator showVipIE()
    {

        yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ChongZhiPanel, true, false));
        BasePanel panel = PanelManager.GetInstance().GetPanel(Config.ChongZhiPanel);
        ChongZhiPanel chongZhiPanel = (ChongZhiPanel)panel;
        chongZhiPanel.ShowVipPanel();  
    }

    public static bool IsHave()
    {
        return instance != null ? true : false;
    }

    public void ShowOutPut()
    {
        TipManager.GetInstance().ShowOutPutDetail();
    }

    /// <summary>
    /// Handlers are fetched from the current player on each access.
    /// </summary>
    ConstructionController buildingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(
                HandlerType.BUILDING) as ConstructionController;
        }
    }

    CurrencyController currencyController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(
                HandlerType.CURRENCY) as CurrencyController;
        }
    }

    MedalController medalController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(
                HandlerType.Medal) as MedalController;
        }
    }
}
