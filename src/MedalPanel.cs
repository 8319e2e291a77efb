/*
 * Init hides the medalItem template and wires the buttons. Show hides the detail and asks the
 * server for medal data. Refresh fills the worn slots, rebuilds the grid of lit medals from clones
 * of the template, lists the total stats of the worn medals, and redraws the detail when it is
 * open. The detail always reads MedalController.selectMedal, so whatever sets that field decides
 * what ShowMedalDetail shows.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The medal panel: the medal slots with what is worn in them, and the detail of the medal
/// picked (MedalController.selectMedal).
/// </summary>
public class MedalPanel : BasePanel
{
    public List<WearingMedalItem> wearingItemList;
    public GameObject detailObj;
    public UIIcon detailIcon;
    public UILabel labName;
    public UILabel labLevel;
    public UILabel labProperty;
    public GameObject btnWear;
    public UILabel labTotalProperty;
    public UIGrid medalGrid;
    public MedalItem medalItem;

    private MedalController medalController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Medal) as MedalController; }
    }

    public override IEnumerator Init()
    {
        // The template stays inactive and is never shown itself. Refresh activates each clone.
        medalItem.gameObject.SetActive(false);
        UIEventListener.Get(btnWear).onClick = delegate { medalController.WearMedal(medalController.selectMedal); };
        ArenaPanel.Button(detailObj, "BtnHideDetail").onClick = go => OnHideDetail();
        foreach (WearingMedalItem item in wearingItemList)
            UIEventListener.Get(item.gameObject).onClick = go => item.OnShowDetail();
        return base.Init();
    }

    public override IEnumerator Show()
    {
        detailObj.SetActive(false);
        MedalAction.GetInstance().ApplyMedalData();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        List<MedalLimitData> slots = medalController.GetWearingMedalsList();
        for (int i = 0; i < wearingItemList.Count; i++)
        {
            // Slots with no matching data get null. With 5 slots and 3 worn entries, the last two
            // slots get null.
            wearingItemList[i].SetItemValue(i < slots.Count ? slots[i] : null);
        }
        // The grid is emptied first, so each Refresh rebuilds the medals instead of adding to
        // them.
        DelAllItem(medalGrid);
        foreach (Medals medal in medalController.GetLightMedalsList())
        {
            GameObject go = NGUITools.AddChild(medalGrid.gameObject, medalItem.gameObject);
            go.SetActive(true);
            go.GetComponent<MedalItem>().SetItemValue(medal);
        }
        medalGrid.Reposition();
        // What the worn medals add up to.
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<byte, int> pair in medalController.GetWearingProperty())
        {
            // One line per property, in the form "name +value". TrimEnd removes the last line
            // break.
            sb.Append(Config.GetPropertyNameById(pair.Key)).Append(" +").Append(pair.Value).Append('\n');
        }
        labTotalProperty.text = sb.ToString().TrimEnd('\n');
        // The detail is redrawn only when it is already open, so a Refresh never opens it.
        if (detailObj.activeSelf)
        {
            ShowMedalDetail();
        }
    }

    /// <summary>
    /// Shows the selected medal: its name, level and the stats it gives at that level.
    /// </summary>
    public void ShowMedalDetail()
    {
        Medals medal = medalController.selectMedal;
        // With no selection, or a medal with no info, the detail closes instead of showing stale
        // data.
        if (medal == null || medal.medalInfo == null)
        {
            detailObj.SetActive(false);
            return;
        }
        detailObj.SetActive(true);
        // The wear button is hidden for a medal that is already worn.
        btnWear.SetActive(!medal.IsWearingMedal);
        detailIcon.SetIcon(medal.medalInfo);
        labName.text = medal.medalInfo.name;
        labLevel.text = "Lv" + medal.level;
        StringBuilder sb = new StringBuilder();
        // The property ids come from the medal's base table, and each value is the one at the
        // medal's current level.
        foreach (byte id in medal.medalInfo.GetBasePropertyDic().Keys)
        {
            sb.Append(Config.GetPropertyNameById(id)).Append(" +").Append(medal.GetLevelBasePropById(id)).Append('\n');
        }
        labProperty.text = sb.ToString().TrimEnd('\n');
    }

    public void OnHideDetail()
    {
        detailObj.SetActive(false);
    }
}
