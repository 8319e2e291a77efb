/*
 * Shows the player's sailors in a pooled grid, sorted under the SCHOOL sort state, with their
 * count. Init must run before Refresh so the pool has its item prefab and parent.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sailor list of the academy's management screen.
/// </summary>
public class ManageSailorsGroup : MonoBehaviour
{
    public UIGrid grid;
    public UILabel labCount;
    private UIItemListPool sailorItemPool = new UIItemListPool();

    private SailorController sailorController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController; }
    }

    public void Init()
    {
        sailorItemPool.Init(Config.ShiphouseSailorItem, 1, grid.gameObject);
    }

    public void Refresh()
    {
        List<SailorData> list = sailorController.GetSailorList();
        // The sort state is set before Sort so the sort runs under SCHOOL. The list returned by
        // the controller is sorted in place.
        sailorController.sailorSortState = SailorSortState.SCHOOL;
        list.Sort();
        sailorItemPool.Refresh(list);
        grid.Reposition();
        labCount.text = list.Count.ToString();
    }
}
