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
    public GameObject providerObj;
    public List<UILabel> providerLabels = new List<UILabel>();

    private bool showVip;

    public override IEnumerator Init()
    {
        for (int i = 0; i < buyButtons.Count; i++)
        {
            int rechargeType = i + 1;
            UIEventListener.Get(buyButtons[i]).onClick = go => ChongZhiController.InitiatePurchase(rechargeType, string.Empty);
        }
        yield return GameManager.GetInstance().StartCoroutine(base.Init());
    }

    public override void Refresh()
    {
        base.Refresh();
        Player player = GameManager.GetInstance().GetPlayer();
        chongZhiObj.SetActive(!showVip);
        vipObj.SetActive(showVip);
        labVip.text = "VIP" + player.vipLevel;
        labDiamond.text = player.Diamond.ToString();
        for (int i = 0; i < priceLabels.Count; i++)
        {
            ChongZhiInfo info = RechargePool.GetChongZhiInfo(i + 1);
            priceLabels[i].text = info != null ? info.fuhao + info.money : string.Empty;
            if (i < buyButtons.Count)
            {
                buyButtons[i].SetActive(info != null);
            }
        }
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
