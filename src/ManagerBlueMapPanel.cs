using System.Collections;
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
        yield break;
    }

    public void OnCheckList()
    {
        UIToggle[] toggles = { toggle0, toggle1, toggle2, toggle3, toggle4, toggle5 };
        for (int i = 0; i < toggles.Length; i++)
        {
            if (toggles[i] != null && toggles[i].value)
                selectLevel = i;
        }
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
        if (AircraftCarrier != null && AircraftCarrier.gameObject.activeSelf)
            AircraftCarrier.Refresh();
    }
}
