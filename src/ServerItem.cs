/*
 * Shows one server's name, its state text and whether the account has a player there. A click on a
 * server that is not open or is under maintenance only shows its state as a float tip. A click on
 * any other server makes it the current server, saves its id under "logicid" in PlayerPrefs and
 * opens the start panel.
 */
using UnityEngine;

/// <summary>
/// A server of ServersPanel's list: clicking it chooses that server and goes back to the start.
/// </summary>
public class ServerItem : MonoBehaviour
{
    // Strings StateString + ServerState name each state.
    public const int StateString = 9000;

    public UILabel nameLabel;
    public UILabel stateLabel;
    public GameObject roleObj;

    private ServerInfo info;

    public static string GetServerState(ServerState state)
    {
        // For example, a state whose value is 2 reads string 9002.
        return Config.ConfigString[StateString + (int)state];
    }

    public void SetItemValue(object item)
    {
        info = (ServerInfo)item;
        nameLabel.text = info.Logicname;
        stateLabel.text = GetServerState(info.Status2);
        roleObj.SetActive(info.isHaveRole);
    }

    public object GetItemValue()
    {
        return info;
    }

    void OnClick()
    {
        if (info == null)
        {
            return;
        }
        if (info.Status2 == ServerState.NoOpen || info.Status2 == ServerState.WeiHu)
        {
            TipManager.GetInstance().ShowFloatTip(GetServerState(info.Status2));
            return;
        }
        AccountControl.GetInstance().currentServerId = info.Logicid;
        PlayerPrefs.SetInt("logicid", info.Logicid);
        PanelManager.GetInstance().ShowPanel(Config.StartPanel, false);
    }
}
