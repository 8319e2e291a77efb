/*
 * A diamond-shortage tip created on demand under the tip manager's panel. Show instantiates the
 * prefab once and otherwise reuses the live tip, then RefreshItem shows the diamonds and the total
 * of diamond bags in the backpack. The bag button opens the first bag. The recharge button
 * destroys the tip before opening the recharge panel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shown when diamonds run short: the diamonds held, the diamond bags in the backpack (one can be
/// opened here) and the way to the recharge panel.
/// </summary>
public class TipPay : MonoBehaviour
{
    public UILabel labDiamond;
    public UILabel labBagNum;
    public GameObject useBagObj;

    private static TipPay instance;

    public static TipPay GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Opens the tip, or refreshes the one already open.
    /// </summary>
    public static void Show()
    {
        if (instance == null)
        {
            // The prefab is loaded only while no tip exists, so repeated calls refresh one tip
            // instead of stacking copies.
            GameObject prefab = Resources.Load(Config.TipPath + "TipPay") as GameObject;
            GameObject go = NGUITools.AddChild(TipManager.GetInstance().panelObj, prefab);
            instance = go.GetComponent<TipPay>();
        }
        instance.RefreshItem();
    }

    void Awake()
    {
        UIEventListener.Get(useBagObj).onClick = go => OnUseBag();
        ArenaPanel.Button(gameObject, "BtnToRecharge").onClick = go => OnRecharge();
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    private List<BackpackData> GetBags()
    {
        BackpackController bc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        return bc.GetBackpackDataListByPropType(PropType.DIAMOND_BAG);
    }

    public void RefreshItem()
    {
        labDiamond.text = GameManager.GetInstance().GetPlayer().Diamond.ToString();
        int num = 0;
        foreach (BackpackData data in GetBags())
        {
            // Stack counts are summed across entries, so stacks of 3 and 2 show 5 and keep the bag
            // button visible.
            num += data.num;
        }
        labBagNum.text = num.ToString();
        NGUITools.SetActive(useBagObj, num > 0);
    }

    public void OnUseBag()
    {
        List<BackpackData> bags = GetBags();
        if (bags.Count > 0)
        {
            // Each click uses only the first bag entry, and the labels are not refreshed here.
            BackpackAction.GetInstance().UseItem(bags[0].id);
        }
    }

    public void OnRecharge()
    {
        OnClick();
        PanelManager.GetInstance().ShowPanel(Config.ChongZhiPanel, true, false);
    }

    public void OnClick()
    {
        NGUITools.Destroy(gameObject);
    }
}
