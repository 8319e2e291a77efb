using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Recharge screen with two views: the recharge entries (button i buys entry i + 1 of
/// Data/recharge) and the VIP view. Buying goes through ChongZhiController; the diamonds come
/// with the server's reply, never from here.
/// </summary>
public class ChongZhiPanel : BasePanel
{
    public GameObject chongZhiObj;
    public GameObject vipObj;
    public List<GameObject> buyButtons = new List<GameObject>();
    public List<UILabel> priceLabels = new List<UILabel>();
    public UILabel labVip;
    public UILabel labDiamond;
    public UILabel labVipDes;
    public UILabel labNextVip;
    public GameObject btnVip;
    public GameObject btnChongZhi;
    public GameObject providerObj;
    public List<UILabel> providerLabels = new List<UILabel>();

    private bool showVip;
    private List<GooglePlayProduct> products = new List<GooglePlayProduct>();

    public override IEnumerator Init()
    {
        for (int i = 0; i < buyButtons.Count; i++)
        {
            int index = i;
            UIEventListener.Get(buyButtons[i]).onClick = go => ChongZhiController.InitiatePurchase(products[index].index, string.Empty);
        }
        UIEventListener.Get(btnVip).onClick = go => ShowVipPanel();
        UIEventListener.Get(btnChongZhi).onClick = go => ShowChongZhiPanel();
        ArenaPanel.Button(gameObject, "BtnClose").onClick = go => OnClose();
        ShowProvider(new List<string>());
        yield return GameManager.GetInstance().StartCoroutine(base.Init());
    }

    /// <summary>
    /// Recharge view: button i buys the store's product i, its label the name and price. VIP view:
    /// the level the server gave, its benefits and what the next level needs.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        Player player = GameManager.GetInstance().GetPlayer();
        chongZhiObj.SetActive(!showVip);
        vipObj.SetActive(showVip);
        labVip.text = "VIP" + player.vipLevel;
        labDiamond.text = player.Diamond.ToString();
        products = ChongZhiController.GetProducts();
        for (int i = 0; i < priceLabels.Count; i++)
        {
            ChongZhiInfo info = i < products.Count ? RechargePool.GetChongZhiInfo(products[i].index) : null;
            priceLabels[i].text = info != null ? products[i].SkuName + " " + info.fuhao + info.money : string.Empty;
            priceLabels[i].gameObject.SetActive(info != null && !showVip);
            if (i < buyButtons.Count)
            {
                buyButtons[i].SetActive(info != null && !showVip);
            }
        }
        VipPool.Info vip = VipPool.GetInfo(player.vipLevel);
        VipPool.Info next = VipPool.GetInfo(player.vipLevel + 1);
        labVipDes.text = vip != null ? vip.des : string.Empty;
        labNextVip.text = next != null ? Config.ConfigString[6678].Replace("{1}", next.money.ToString()).Replace("{2}", "VIP" + next.id) : string.Empty;
        labVipDes.gameObject.SetActive(showVip);
        labNextVip.gameObject.SetActive(showVip);
    }

    public void ShowChongZhiPanel()
    {
        showVip = false;
        Refresh();
    }

    public void ShowVipPanel()
    {
        showVip = true;
        Refresh();
    }

    /// <summary>
    /// The payment providers the store offers for the chosen entry.
    /// </summary>
    public void ShowProvider(List<string> idList)
    {
        providerObj.SetActive(idList.Count > 0);
        for (int i = 0; i < providerLabels.Count; i++)
        {
            providerLabels[i].gameObject.SetActive(i < idList.Count);
            if (i < idList.Count)
            {
                providerLabels[i].text = idList[i];
            }
        }
    }

    public void OnClose()
    {
        GameManager.IsChongZhi = false;
        PanelManager.GetInstance().ShowPreviousWindow();
    }
}
