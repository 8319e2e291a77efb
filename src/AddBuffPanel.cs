/*
 * Shows two pooled lists of buff entries, one under each grid, and fills both from the champion
 * game controller's addBuffVauleList. Init must run first to bind each pool to its item template
 * and grid, and Refresh then rebuilds both lists.
 */
using UnityEngine;

public class AddBuffPanel : MonoBehaviour
{
    public UIGrid buffGrid;

    public UIGrid canAddBuffGrid;

    private UIItemListPool buffItemListPool = new UIItemListPool();

    private UIItemListPool canAddBuffItemListPool = new UIItemListPool();

    public void Init()
    {
        buffItemListPool.Init(Config.BuffVauleItem, 5, buffGrid.gameObject);
        canAddBuffItemListPool.Init(Config.CanAddBuffVauleItem, 5, canAddBuffGrid.gameObject);
    }

    public void Refresh()
    {
        // SetItem is called on each pooled item with one list entry. Reposition runs afterwards so
        // that the grid lays out the items just refreshed.
        buffItemListPool.Refresh(championGameController.addBuffVauleList,"SetItem",string.Empty);
        buffGrid.Reposition();

        canAddBuffItemListPool.Refresh(championGameController.addBuffVauleList, "SetItem", string.Empty);
        canAddBuffGrid.Reposition();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    private ChampionGameController championGameController
    {
        get { return (ChampionGameController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame); }
    }
}
