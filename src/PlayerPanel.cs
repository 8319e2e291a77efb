using System.Collections;
using UnityEngine;

/// <summary>
/// The main screen over the island.
/// </summary>
public class PlayerPanel : BasePanel
{
    public static PlayerPanel instance;
    public IslandPanel islandPanel;
    public bool IsLookingBuild;

    public override IEnumerator Init()
    {
        instance = this;
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();
        if (!IsLookingBuild)
            islandPanel.buildItem.gameObject.SetActive(false);
    }

    /// <summary>
    /// The bar building opens the activities.
    /// </summary>
    public void OnActivity()
    {
        PanelManager.GetInstance().ShowPanel(Config.ActivityPanel, false, false);
    }

    public override void Destory()
    {
        if (instance == this)
            instance = null;
        base.Destory();
    }
}
