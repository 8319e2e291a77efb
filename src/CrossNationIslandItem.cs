/*
 * Draws one union row in the cross-nation island list. It shows server, union name, nation, clear
 * mark and island icons from a CrossNationUnionIslands. On click, it stores that union as the
 * controller's selection and opens the detail panel, which reads the selection.
 */
using UnityEngine;

public class CrossNationIslandItem : MonoBehaviour, IItemValue {

    public UILabel labServer;
    public UILabel labUnion;
    public UIIcon iconNation;
    public GameObject clearSignObj;

    public System.Collections.Generic.List<UIIcon> islandIconList;

    CrossNationUnionIslands unionIslands;

    public void SetItemValue(object item)
    {
        unionIslands = (CrossNationUnionIslands)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return unionIslands;
    }

    private void Refresh()
    {
        string color = string.Empty;
        if (unionIslands.IsSelfUnion)
        {
            // NGUI colour tag that turns both labels green for the player's own union. Other
            // unions get no prefix.
            color = "[00ff00]";
        }

        labServer.text = color + unionIslands.UnionServerName;
        labUnion.text = color + unionIslands.UnionName;
        iconNation.SetIcon(unionIslands.nationInfo);

        if (unionIslands.IsClear)
        {
            clearSignObj.SetActive(true);
        }
        else
        {
            clearSignObj.SetActive(false);
        }

        System.Collections.Generic.List<CrossNationIsland> list = unionIslands.GetCrossNationIslandList();
        // Slots beyond the island count repeat the last island's icon; with no islands, all slots
        // are hidden.
        for (int i = 0; i < islandIconList.Count; i++)
        {
            // Each slot is hidden first and then shown again only if a case below fills it.
            islandIconList[i].gameObject.SetActive(false);
            if (i < list.Count)
            {
                islandIconList[i].gameObject.SetActive(true);
                islandIconList[i].SetIcon(list[i]);
            }
            else
            {
                if (i != 0 && list.Count > 0)
                {
                    islandIconList[i].gameObject.SetActive(true);
                    islandIconList[i].SetIcon(list[list.Count - 1]);
                }
                else
                {
                    islandIconList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    public void OnClickIsland()
    {
        // The selection must be set before ShowPanel, because the detail panel's Show uses it to
        // request data.
        crossNationUnionWarController.selectUnionIslands = unionIslands;
        PanelManager.GetInstance().ShowPanel(Config.CrossNationIslandDetailPanel);
    }

    private CrossNationUnionWarController crossNationUnionWarController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController;
        }
    }
}
