using System.Collections;
using UnityEngine;

/// <summary>
/// The war center: a horizontal list of entries (arena, shipyard, tower, world boss, resource
/// levels) in WarCenterType order, each opening its own panel.
/// </summary>
public class WarCenterPanel : BasePanel
{
    private static WarCenterPanel instance;

    public UIScrollView scrollView;
    public GameObject btnArena;
    public GameObject btnShipFactory;
    public GameObject btnClimbingTower;
    public GameObject btnWorldBoss;
    public GameObject btnResourceGuanka;
    public float itemWidth = 300f;
    public int index;

    private Vector3 startPos;

    /// <summary>
    /// Null unless the panel is open (the guides wait on it).
    /// </summary>
    public static WarCenterPanel GetInstance()
    {
        return instance;
    }

    public override IEnumerator Init()
    {
        startPos = scrollView.transform.localPosition;
        UIEventListener.Get(btnArena).onClick = delegate { PanelManager.GetInstance().ShowPanel(Config.ArenaPanel, true, false); };
        UIEventListener.Get(btnShipFactory).onClick = delegate
        {
            ShipFactoryAction.GetInstance().ApplyShipFactoryData();
            PanelManager.GetInstance().ShowPanel(Config.BattleShipFactoryPanel, true, false);
        };
        UIEventListener.Get(btnClimbingTower).onClick = delegate
        {
            ClimbingAction.GetInstance().ApplyClimbingData();
            PanelManager.GetInstance().ShowPanel(Config.ClimbingHomePanel, true, false);
        };
        UIEventListener.Get(btnWorldBoss).onClick = delegate
        {
            // As the first commit's other ways in: the boss state and its HP (top rank) come with the panel.
            WorldBossAction.GetInstance().ApplyInfo();
            WorldBossAction.GetInstance().ApplyTopRank();
            PanelManager.GetInstance().ShowPanel(Config.WorldBossPanel, true, false);
        };
        UIEventListener.Get(btnResourceGuanka).onClick = delegate { PanelManager.GetInstance().ShowPanel(Config.ResourceGuankaPanel, true, false); };
        return base.Init();
    }

    public override IEnumerator Show()
    {
        instance = this;
        PlayerTitle.GetInstance().HidePlayerTitle();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        SetPosByIndex(index);
    }

    void OnDisable()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void SetPosByType(WarCenterType type)
    {
        SetPosByIndex((int)type);
    }

    /// <summary>
    /// Scrolls so the entry at index is the first one in view.
    /// </summary>
    public void SetPosByIndex(int tIndex)
    {
        index = tIndex;
        SpringPanel.Begin(scrollView.gameObject, startPos - new Vector3(itemWidth * index, 0f, 0f), 8f);
    }
}
