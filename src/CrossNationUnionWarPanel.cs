using System.Collections;
using UnityEngine;

/// <summary>
/// The war map: every union with its islands. Rows are copies of the template child unionItem;
/// tapping one opens its detail panel.
/// </summary>
public class CrossNationUnionWarPanel : BasePanel
{
    public UIGrid unionGrid;
    public CrossNationIslandItem unionItem;

    private CrossNationUnionWarController crossNationUnionWarController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController; }
    }

    public override IEnumerator Init()
    {
        unionItem.gameObject.SetActive(false);
        // A union's group shows three island icons, as many as island levels.
        while (unionItem.islandIconList.Count > 3)
        {
            Destroy(unionItem.islandIconList[3].gameObject);
            unionItem.islandIconList.RemoveAt(3);
        }
        return base.Init();
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        CrossNationUnionWarAction.GetInstance().ApplyUnionIslandsList();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        // The template may sit in the grid itself: every other child goes.
        for (int i = unionGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject child = unionGrid.transform.GetChild(i).gameObject;
            if (child != unionItem.gameObject)
            {
                child.transform.parent = null;
                Destroy(child);
            }
        }
        foreach (CrossNationUnionIslands islands in crossNationUnionWarController.GetUnionIslandsList())
        {
            GameObject go = NGUITools.AddChild(unionGrid.gameObject, unionItem.gameObject);
            go.SetActive(true);
            CrossNationIslandItem item = go.GetComponent<CrossNationIslandItem>();
            item.SetItemValue(islands);
            UIEventListener.Get(go).onClick = delegate { item.OnClickIsland(); };
        }
        unionGrid.Reposition();
    }
}
