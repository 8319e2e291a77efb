/*
 * Shows one server group tab with its name and a selection mark. A click tells the servers panel
 * to show that group, using the group's index.
 */
using UnityEngine;

/// <summary>
/// A group tab of ServersPanel: clicking it lists the group's servers.
/// </summary>
public class ServerBTitem : MonoBehaviour
{
    public UILabel nameLabel;
    public GameObject selectObj;

    private ServerGroup group;

    public void SetItemValue(object item)
    {
        // The tab keeps the group so the click can pass it on later.
        group = (ServerGroup)item;
        nameLabel.text = group.GetName();
    }

    public ServerGroup GetItemValue()
    {
        return group;
    }

    public void SetSelect(bool select)
    {
        selectObj.SetActive(select);
    }

    /// <summary>
    /// Called by the UI event system on a click. Before SetItemValue, group is null and the click
    /// does nothing.
    /// </summary>
    void OnClick()
    {
        ServersPanel panel = PanelManager.GetInstance().GetPanel(Config.ServersPanel) as ServersPanel;
        if (panel != null && group != null)
        {
            panel.SetCurGroup(group.index, group);
        }
    }
}
