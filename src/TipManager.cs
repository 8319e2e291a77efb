using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Opens the tips above the panels: float tips, the tip prefabs (Config.TipPath + their
/// MonoBehaviour) and confirm dialogs built on the spot (a content label, BtnOk and BtnCancel).
/// </summary>
public class TipManager : MonoBehaviour
{
    // Help texts are strings HelpStringBase + GameHelpType.
    public const int HelpStringBase = 9100;
    // How long each queued gain shows before the next one.
    public const float IconTipInterval = 0.5f;

    private static TipManager instance;

    public GameObject panelObj;
    public GameObject militaryResourceObj;

    // Gains (items, currencies, rewards) waiting to float up one after another.
    private List<object> currencyList = new List<object>();
    private float nextIconTipTime;
    private GameObject floatTip;

    public static TipManager GetInstance()
    {
        if (instance == null)
        {
            GameObject go = NGUITools.AddChild(PanelManager.GetInstance().baseWindow);
            go.name = "TipManager";
            instance = go.AddComponent<TipManager>();
            instance.panelObj = go;
        }
        return instance;
    }

    public List<object> GetCurrencyList()
    {
        return currencyList;
    }

    void Update()
    {
        if (currencyList.Count > 0 && Time.time >= nextIconTipTime)
        {
            object gain = currencyList[0];
            currencyList.RemoveAt(0);
            FloatIconTip tip = AddTip<FloatIconTip>("FloatIconTip");
            if (tip != null)
            {
                tip.SetIcon(Info(gain));
                tip.SetContents(GainText(gain));
            }
            nextIconTipTime = Time.time + IconTipInterval;
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    private T AddTip<T>(string prefabName) where T : Component
    {
        GameObject prefab = ResManager.LoadExist(Config.TipPath + prefabName) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("TipManager: no tip " + prefabName);
            return null;
        }
        GameObject go = NGUITools.AddChild(panelObj, prefab);
        go.name = prefabName;
        return go.GetComponent<T>();
    }

    /// <summary>
    /// A dialog with the text, BtnOk and (when onCancel or showCancel) BtnCancel; either button
    /// closes it.
    /// </summary>
    public GameObject ShowDialog(string text, Action onOk, Action onCancel = null, bool showCancel = false)
    {
        GameObject dialog = NGUITools.AddChild(panelObj);
        dialog.name = "ConfirmTip";
        UILabel content = NGUITools.AddChild(dialog).AddComponent<UILabel>();
        content.gameObject.name = "content";
        content.text = text;
        AddButton(dialog, "BtnOk", onOk);
        if (onCancel != null || showCancel)
        {
            AddButton(dialog, "BtnCancel", onCancel);
        }
        return dialog;
    }

    private void AddButton(GameObject dialog, string name, Action onClick)
    {
        GameObject button = NGUITools.AddChild(dialog);
        button.name = name;
        UIEventListener.Get(button).onClick = delegate(GameObject go)
        {
            NGUITools.Destroy(dialog);
            if (onClick != null)
            {
                onClick();
            }
        };
    }

    /// <summary>
    /// The tip table's text for id, its wildcards filled in order by the non-null args.
    /// </summary>
    public void ShowTip(int id, params string[] args)
    {
        TipInfo info = TipPool.GetTipInfo(id);
        if (info == null)
        {
            Debug.LogWarning("TipManager: no tip " + id);
            return;
        }
        string text = info.description;
        if (args != null)
        {
            foreach (string arg in args)
            {
                if (arg != null)
                {
                    text = TipInfo.ReplaceWildcard(text, arg);
                }
            }
        }
        ShowFloatTip(text);
    }

    // One float tip at a time: a new one replaces the last.
    public void ShowFloatTip(string text)
    {
        if (floatTip != null)
        {
            NGUITools.Destroy(floatTip);
        }
        FloatTip tip = AddTip<FloatTip>("FloatTip");
        if (tip != null)
        {
            tip.SetContents(text);
            floatTip = tip.gameObject;
        }
    }

    public void ShowStringTip(string str)
    {
        TipsShowString tip = AddTip<TipsShowString>("TipsShowString");
        if (tip != null)
        {
            tip.SetValue(str);
        }
    }

    public void ShowPropertyTextItem(string str)
    {
        GameObject prefab = ResManager.LoadExist(Config.ComponentItemPath + "PropertyTextItem") as GameObject;
        if (prefab == null)
        {
            ShowStringTip(str);
            return;
        }
        NGUITools.AddChild(panelObj, prefab).SendMessage("SetValue", str, SendMessageOptions.DontRequireReceiver);
    }

    public void ShowHelpTip(GameHelpType type)
    {
        ShowDialog(Config.ConfigString[HelpStringBase + (int)type], null);
    }

    /// <summary>
    /// Offers to go where the player can get what is missing: a panel by name, or an object
    /// (a building) that is clicked.
    /// </summary>
    public void ShowGoDirectTip(string des, object target, object param)
    {
        ShowDialog(des, delegate
        {
            if (target is string)
            {
                if ((string)target == Config.ShopPanel)
                {
                    // The shop's goods are asked for first, as its other openers do.
                    ShopAction.GetInstance().ApplyShopList(1);
                    ShopAction.GetInstance().GetPlayerGoods();
                }
                PanelManager.GetInstance().ShowPanel((string)target);
            }
            else if (target is Component)
            {
                ((Component)target).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
        }, null, true);
    }

    /// <summary>
    /// Paying premium currency for the time left: the TimeToDimTip prefab calls back method on obj
    /// with param once paid.
    /// </summary>
    public void ShowTimeToDimTip(MyTime time, GameObject obj, string method, string param)
    {
        MonoBehaviour tip = AddTip<MonoBehaviour>("TimeToDimTip");
        if (tip == null)
        {
            return;
        }
        MethodInfo set = tip.GetType().GetMethod("SetTimeToDimTip", new Type[] { typeof(MyTime), typeof(GameObject), typeof(string), typeof(string) });
        if (set != null)
        {
            set.Invoke(tip, new object[] { time, obj, method, param });
        }
    }

    /// <summary>
    /// Sells or uses a chosen count of the selected backpack item; targetId is the captain an
    /// experience book goes to.
    /// </summary>
    public void ShowSellAndUsePropTip(bool isSell, bool isCaptainExp, int targetId)
    {
        BackpackController backpack = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        BackpackData data = backpack.CurData;
        if (data == null)
        {
            return;
        }
        // The count popup: its OnSale / OnBatchUse send the chosen count.
        SellItem tip = AddTip<SellItem>("SellItem");
        if (tip != null)
        {
            tip.ShowSellAndUsePropTip(isSell, targetId, isCaptainExp);
        }
    }

    public void ShowAddItem(IList rewards)
    {
        foreach (object reward in rewards)
        {
            currencyList.Add(reward);
        }
    }

    public void ShowAddItemTip(List<RewardData> rewards)
    {
        AddItemTip tip = AddTip<AddItemTip>("AddItemTip");
        if (tip != null)
        {
            tip.gameObject.AddComponent<Animation>(); // the pop-in that SetDataList plays and OnClick waits out
            tip.SetDataList(rewards);
        }
    }

    public void ShowAddCaptainPieceTip(OfficerInfo captainInfo, BackpackInfo info, byte count)
    {
        AddCaptainPieceTip tip = AddTip<AddCaptainPieceTip>("AddCaptainPieceTip");
        if (tip != null)
        {
            ArenaPanel.Button(tip.gameObject, "BtnClose").onClick = go => tip.OnClose();
            tip.Refresh(captainInfo, info, count);
        }
    }

    public void ShowAddCatchShipTip(AbsWarship ship)
    {
        AddCatchShipTip tip = AddTip<AddCatchShipTip>("AddCatchShipTip");
        if (tip != null)
        {
            tip.SetShip(ship);
        }
    }

    public void ShowAddSailorTip(SailorData sailor)
    {
        AddSailorTip tip = AddTip<AddSailorTip>("AddSailorTip");
        if (tip != null)
        {
            tip.SetSailor(sailor);
        }
    }

    public void ShowAllGoodsDetailTip(object goods)
    {
        AllGoodsDetailTip tip = AddTip<AllGoodsDetailTip>("AllGoodsDetailTip");
        if (tip != null)
        {
            ArenaPanel.Button(tip.gameObject, "BtnClose").onClick = go => tip.BtnClose();
            tip.SetGoods(goods);
        }
    }

    public void ShowCatchCapOrSailor(RewardData data)
    {
        CatchCapOrSailorTip tip = AddTip<CatchCapOrSailorTip>("CatchCapOrSailorTip");
        if (tip != null)
        {
            // The share and detail buttons; SetItem starts the tip's animation, whose event PlayAni plays the captain's or sailor's part.
            UIEventListener.Get(tip.btn_share).onClick = go => tip.Share();
            ArenaPanel.Button(tip.gameObject, "BtnShow").onClick = go => tip.Show();
            tip.SetItem(data);
            tip.PlayAni();
        }
    }

    public void ShowOpenSkillTip(Officer captain, int index)
    {
        OpenSkillTip tip = AddTip<OpenSkillTip>("OpenSkillTip");
        if (tip != null)
        {
            ArenaPanel.Button(tip.gameObject, "BtnOpen").onClick = go => tip.OpenSkill();
            ArenaPanel.Button(tip.gameObject, "BtnClose").onClick = go => tip.OnClose();
            tip.ShowOpenSkillTip(captain, index);
        }
    }

    public void ShowKillBoss()
    {
        TipsKillBossItem tip = AddTip<TipsKillBossItem>("TipsKillBossItem");
        if (tip != null)
        {
            tip.SetItem();
        }
    }

    // The player's hourly output of each resource.
    public void ShowOutPutDetail()
    {
        GameObject prefab = ResManager.LoadExist(Config.ComponentItemPath + "IslandMineOutputItem") as GameObject;
        if (prefab != null)
        {
            militaryResourceObj = NGUITools.AddChild(panelObj, prefab);
        }
    }

    public void ShowAnnounceTip(List<Announce> announceList)
    {
        if (announceList == null || announceList.Count == 0)
        {
            return;
        }
        AnnounceTip tip = AddTip<AnnounceTip>("AnnounceTip");
        if (tip != null)
        {
            // What the tip's prefab holds: its own UIPanel and a close button.
            tip.gameObject.AddComponent<UIPanel>();
            GameObject close = NGUITools.AddChild(tip.gameObject);
            close.name = "BtnClose";
            UIEventListener.Get(close).onClick = delegate { tip.Close(); };
            tip.Show(announceList);
        }
    }

    public void ShowMainAnnounceTip(List<MainAnnounce> mainList)
    {
        List<Announce> list = new List<Announce>();
        foreach (MainAnnounce main in mainList)
        {
            Announce announce = new Announce();
            announce.title = string.Empty;
            announce.des = main.des;
            list.Add(announce);
        }
        ShowAnnounceTip(list);
    }

    public void ShowCommentTip(string url)
    {
        CommentTip tip = AddTip<CommentTip>("CommentTip");
        if (tip != null)
        {
            ArenaPanel.Button(tip.gameObject, "BtnExit").onClick = go => tip.Exit();
            ArenaPanel.Button(tip.gameObject, "BtnBack").onClick = go => tip.Back();
            tip.SetUrl(url);
        }
    }

    // After the store page: thanks the player.
    public void ShowCommentTip2()
    {
        ShowFloatTip(Config.ConfigString[9024]);
    }

    public void ShowGotoFacebookFans()
    {
        AddTip<FacebookFansTip>("FacebookFansTip");
    }

    /// <summary>
    /// The terms must be accepted: accepting lets GameManager.ShowUsedTerms go on.
    /// </summary>
    public void ShowUsedTerms()
    {
        ShowDialog(Config.ConfigString[9023], delegate
        {
            PlayerPrefs.SetInt("FirstGameUser", 1);
            GameManager.IsNeedUserTerm = true;
            GameManager.WPGameUser = true;
        });
    }

    // Connection lost: reconnect, or go back to the start.
    public void ShowReconnectionTip()
    {
        ShowDialog(Config.ConfigString[9020], delegate
        {
            NetGameObject net = UnityEngine.Object.FindObjectOfType(typeof(NetGameObject)) as NetGameObject;
            if (net != null)
            {
                GameManager.GetInstance().StartCoroutine(net.ReconnectionE());
            }
            else
            {
                AccountControl.GetInstance().AutoReLogin();
            }
        }, delegate
        {
            AccountControl.GetInstance().AutoReLogin();
        });
    }

    /// <summary>
    /// The login server could not be reached (type 0: the server list): OK asks again.
    /// </summary>
    public void ShowNoReconnectionTip(int type, string text)
    {
        ShowDialog(string.IsNullOrEmpty(text) ? Config.ConfigString[9021] : text, delegate
        {
            if (type == 0)
            {
                ResManager.GetInstance().isNetError = false;
                GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().GetServerList());
            }
            else
            {
                AccountControl.GetInstance().AutoReLogin();
            }
        });
    }

    public void ShowUpdateTip(string url, string info)
    {
        ShowDialog(info, delegate
        {
            Application.OpenURL(url);
            Application.Quit();
        });
    }

    public void ShowTestOverTip(string url)
    {
        ShowDialog(Config.ConfigString[9022], delegate
        {
            Application.OpenURL(url);
            Application.Quit();
        });
    }

    public void ShowVersionErrorTip(string text)
    {
        ShowDialog(text, delegate
        {
            Application.Quit();
        });
    }

    // A gain (item, currency, reward) as an icon shows it: its info (GetInfo / GetRewardInfo) when it has one.
    public static object Info(object gain)
    {
        if (gain == null)
        {
            return null;
        }
        foreach (string getter in new string[] { "GetRewardInfo", "GetInfo" })
        {
            MethodInfo m = gain.GetType().GetMethod(getter, Type.EmptyTypes);
            if (m != null)
            {
                return m.Invoke(gain, null);
            }
        }
        return gain;
    }

    private static string GainText(object gain)
    {
        MethodInfo nameGetter = gain.GetType().GetMethod("GetRewardName", Type.EmptyTypes);
        object info = Info(gain);
        object name = nameGetter != null ? nameGetter.Invoke(gain, null) : Member(info, "name");
        object count = Member(gain, "rewardCount") ?? Member(gain, "num") ?? Member(gain, "restAmount");
        return name + (count != null ? " +" + count : string.Empty);
    }

    public static object Member(object obj, string name)
    {
        if (obj == null)
        {
            return null;
        }
        FieldInfo f = obj.GetType().GetField(name);
        if (f != null)
        {
            return f.GetValue(obj);
        }
        PropertyInfo p = obj.GetType().GetProperty(name);
        return p != null ? p.GetValue(obj, null) : null;
    }
}
