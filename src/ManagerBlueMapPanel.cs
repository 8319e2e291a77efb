/*
 * Six toggles share one group, and Init wires each one to run OnCheckList when it turns on, then
 * starts on toggle0. OnCheckList takes the index of the active toggle as selectLevel, shows the
 * carrier exchange only for index 5, then calls Refresh. Refresh reads the first convert entry for
 * that level from ShipFactoryController and the pages held from BackpackController. OnBuild acts
 * on the curData left by the last Refresh. The static instance is set in Awake and cleared only by
 * the same object on destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The blueprint manager: one tab per ship level (toggle0-4) and the carrier item exchange
/// (toggle5, AircraftCarrier). OnCheckList shows what the tab turned on asks for.
/// </summary>
public class ManagerBlueMapPanel : BasePanel
{
    private static ManagerBlueMapPanel instance;
    public UIToggle toggle0;
    public UIToggle toggle1;
    public UIToggle toggle2;
    public UIToggle toggle3;
    public UIToggle toggle4;
    public UIToggle toggle5;
    public AircraftCarrierExchange AircraftCarrier;
    public UILabel levelLabel;
    public int selectLevel;
    // The first blueprint of the chosen star: its ship, the pages held against those needed, and the build button.
    public UILabel labShipName;
    public UILabel labPages;
    public GameObject btnBuild;
    private WarshipConvertData curData;

    private ShipFactoryController shipFactoryController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController; }
    }

    private BackpackController backpackController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
    }

    public static ManagerBlueMapPanel GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public override IEnumerator Init()
    {
        if (AircraftCarrier != null)
            AircraftCarrier.Init();
        foreach (UIToggle t in new UIToggle[] { toggle0, toggle1, toggle2, toggle3, toggle4, toggle5 })
        {
            // Sharing one group keeps only one toggle on at a time.
            t.group = 1750;
            // onChange fires both when a toggle turns off and when one turns on. Checking
            // UIToggle.current.value makes only the toggle that turned on refresh the panel.
            EventDelegate.Add(t.onChange, delegate { if (UIToggle.current.value) OnCheckList(); });
        }
        toggle0.value = true;
        UIEventListener.Get(btnBuild).onClick = delegate { OnBuild(); };
        yield break;
    }

    public void OnCheckList()
    {
        UIToggle[] toggles = { toggle0, toggle1, toggle2, toggle3, toggle4, toggle5 };
        // If more than one toggle were on, the last one would win. Null toggles are skipped.
        for (int i = 0; i < toggles.Length; i++)
        {
            if (toggles[i] != null && toggles[i].value)
                selectLevel = i;
        }
        // For example, with toggle5 on, selectLevel is 5 and only the carrier exchange is shown.
        bool isCarrier = selectLevel == 5;
        if (AircraftCarrier != null)
        {
            AircraftCarrier.gameObject.SetActive(isCarrier);
            if (isCarrier)
                AircraftCarrier.Show();
        }
        Refresh();
    }

    public override void Refresh()
    {
        if (levelLabel != null)
            levelLabel.text = selectLevel.ToString();
        // Index 5 is also passed here as a level, so the carrier tab asks for level 5 convert data
        // as well.
        List<WarshipConvertData> list = shipFactoryController.GetWarshipConvertData((byte)selectLevel);
        // Only the first blueprint is used. An empty list leaves curData null, which blanks both
        // labels and hides the build button.
        curData = list.Count > 0 ? list[0] : null;
        btnBuild.SetActive(curData != null && curData.IsCanBuild);
        labShipName.text = curData != null ? curData.warshipConvertInfo.warshipName : string.Empty;
        BackpackData pages = curData != null ? backpackController.GetData(curData.warshipConvertInfo.needPageId) : null;
        // Shows the pages held over the pages needed: 3 held of 10 gives "3/10", and with none in
        // the backpack it gives "0/10".
        labPages.text = curData != null ? (pages != null ? pages.num : 0) + "/" + curData.warshipConvertInfo.needPageNum : string.Empty;
        // The carrier exchange is refreshed only while it is visible.
        if (AircraftCarrier != null && AircraftCarrier.gameObject.activeSelf)
            AircraftCarrier.Refresh();
    }

    /// <summary>
    /// Builds the ship when enough pages are held; too few shows the tip and sends nothing.
    /// </summary>
    public void OnBuild()
    {
        // curData is null when the chosen level has no blueprint.
        if (curData == null)
            return;
        // Sends the blueprint id with 0 as the second argument.
        if (curData.IsCanVoncert)
            shipFactoryController.ApplyBuildShip(curData.blueMapId, 0);
        else
            TipManager.GetInstance().ShowTip(16024);
    }
}
