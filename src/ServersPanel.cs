/*
 * Server selection screen. Init builds the server groups and, when a user id exists, waits for the
 * server status coroutine before refreshing. Refresh then fills one pool with group buttons and
 * another with the servers of the current group. GetGroup splits AccountControl's server list into
 * blocks of ten behind a recommended group. SetCurGroup changes the chosen group and redraws, and
 * EnterIn starts the player with AccountControl's stored values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ServersPanel : BasePanel
{
    /// <summary>
    /// Passed as the starting size for both item pools.
    /// </summary>
    public const int TotalLastLoginServer = 1;
    public UIGrid lastLoginServers;       //上次登录服务器列表容器
    public UIGrid allServers;             //所有服务器列表容器

    public UILabel CurGroupServerName;
    public UILabel CurServerLabel;

    /// <summary>
    /// Null until SetGroup or SetCurGroup assigns it. InitList fills it on the first refresh.
    /// </summary>
    private ServerGroup CurGroup;
    private List<ServerGroup> AllGroup = null;
    private int curGroup_index;

    public GameObject titleObj;
    public UIFullBackgroup fullBackGroup;
    public UITexture titleSprite;

    public static int curserverid;
    public static bool isLogin;
    public static bool isFirstLogin;

    //选服使用数组标记当前服
    public int Curindex;

    UIItemListPool lastPool = new UIItemListPool();
    UIItemListPool allPool = new UIItemListPool();
    UIItemListPool SeletServerPool = new UIItemListPool();

    public override IEnumerator Init()
    {
        // allPool lists servers in the lastLoginServers grid, and SeletServerPool lists group
        // buttons in the allServers grid.
        allPool.Init(Config.ServerItem, TotalLastLoginServer, lastLoginServers.gameObject);
        SeletServerPool.Init(Config.ServerBTItem, TotalLastLoginServer, allServers.gameObject);
        ArenaPanel.Button(gameObject, "BtnRefresh").onClick = go => CurRefresh();
        ArenaPanel.Button(gameObject, "BtnBack").onClick = go => OnBack();
        ArenaPanel.Button(gameObject, "BtnEnter").onClick = go => EnterIn();

        ServerInfo info = AccountControl.GetInstance().GetServerInfo(AccountControl.GetInstance().currentServerId);
        // AllGroup is built only when the current server is known. Otherwise it stays null, and
        // InitList skips the lists because it checks the same server.
        if (info != null)
        {
            int index = (info.index - 1) / 10;

            AllGroup = GetGroup();

            // With a zero udid, the status request is skipped.
            if (AccountControl.udid != 0)
            {
                yield return StartCoroutine(InitServerList());
            }
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
        else
        {
            Debug.LogError("Not Find Game Server!");
        }
        yield return GameManager.GetInstance().StartCoroutine(base.Init());
    }

    public IEnumerator InitServerList()
    {
        yield return StartCoroutine(AccountControl.GetInstance().GetServerStatus());  
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        yield break;
    }

    public override void Refresh()
    {
        InitList();

        titleObj.SetActive(true);
        if (titleSprite != null)
        {
            titleSprite.MakePixelPerfect();
        }

        // The full-screen background is turned off only for the Korea area.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
        {
            fullBackGroup.enabled = false;
        }
        else
        {
            fullBackGroup.enabled = true;
        }
        base.Refresh();
    }


    public void CurRefresh()
    {
        if (lastLoginServers != null)
        {
            lastLoginServers.Reposition();
        }
    }

    void InitList()
    {
        List<ServerInfo> serverInfoList = AccountControl.GetInstance().serList;
        ServerInfo currInfo = AccountControl.GetInstance().GetServerInfo(AccountControl.GetInstance().currentServerId);
        if (currInfo != null)
        {
            CurServerLabel.text = currInfo.Logicname + ServerItem.GetServerState(currInfo.Status2);

            // The group is chosen only once. After that, SetCurGroup is what changes it.
            if (CurGroup == null)
            {
                SetGroup();
            }
            List<GameObject> g2 = SeletServerPool.Refresh(AllGroup, "SetItemValue");
            for (int i = 0; i < g2.Count; i++)
            {
                ServerBTitem bt = g2[i].GetComponent<ServerBTitem>();
                // Groups are compared by reference, so exactly the CurGroup object's button is
                // highlighted.
                if (bt.GetItemValue() == CurGroup)
                {
                    bt.SetSelect(true);
                }
                else
                {
                    bt.SetSelect(false);
                }
            }

            List<GameObject> gl = allPool.Refresh(CurGroup.InfoList, "SetItemValue");

            CurGroupServerName.text = CurGroup.GetName();
            lastLoginServers.Reposition();
            allServers.Reposition();
        }
        else
        {
            Debug.LogError("Not Find Server!");
        }

    }

    /// <summary>
    /// A linear search of the given list that returns the first server with a matching Logicid, or
    /// null.
    /// </summary>
    public ServerInfo GetServerInfo(int id, List<ServerInfo> serverInfoList)
    {
        foreach (ServerInfo si in serverInfoList)
        {
            if (si.Logicid == id)
            {
                return si;
            }
        }
        return null;
    }

    public void OnBack()
    {
        PanelManager.GetInstance().ShowPanel(Config.StartPanel, false);
    }

    public void EnterIn()
    {
        PlayerAction.GetInstance().InitPlayer(AccountControl.udid, AccountControl.mess);

    }

    public List<ServerGroup> GetGroup()
    {
        List<ServerGroup> groups = new List<ServerGroup>();
        int total = 0;
        int exactly = 0;
        // Block count is Count/10 in integer division plus 1 when there are more than 10 servers.
        // 25 servers give 3 blocks (0–9, 10–19, 20–24), 10 give 1, and exactly 20 give 3 with the
        // last block empty.
        if (AccountControl.GetInstance().serList.Count > 10)
        {
            total = Mathf.FloorToInt(AccountControl.GetInstance().serList.Count / 10) + 1;
        }
        else
        {
            total = 1;
        }
        exactly = total - 1;

        List<ServerInfo> serInfo = AccountControl.GetInstance().serList;
        // Reverse works in place on AccountControl's own serList, so the shared list order is
        // flipped on every call.
        serInfo.Reverse();

        for (int j = 0; j < total; j++)
        {
            ServerGroup sg = new ServerGroup();
            sg.index = j;

            exactly = exactly - 1;

            for (int i = 0; i < 10; i++)
            {
                if ((j * 10 + i) < serInfo.Count)
                {
                    sg.InfoList.Add(serInfo[j * 10 + i]);
                }
            }
            groups.Add(sg);
        }

        // This is the same list object as groups, so the recommended group inserted below also
        // appears at index 0 of allServerGroup.
        AccountControl.GetInstance().allServerGroup = groups;


        ServerGroup sg1 = new ServerGroup();
        sg1.index = -1;
        sg1.isRecommend = true;
        if (AccountControl.GetInstance().serList.Count > 0)
        {
            // Takes the last two entries of the now-reversed list, which are the first two of the
            // order before this call. With only one server, the group holds that single entry.
            sg1.InfoList.Add(AccountControl.GetInstance().serList[AccountControl.GetInstance().serList.Count - 1]);
            if (AccountControl.GetInstance().serList.Count - 1 > 0)
            {
                sg1.InfoList.Add(AccountControl.GetInstance().serList[AccountControl.GetInstance().serList.Count - 2]);
            }
        }

        // The recommended group, with index -1, always comes first in the returned list.
        groups.Insert(0, sg1);

        return groups;
    }

    public void SetCurGroup(int index, ServerGroup group)
    {
        curGroup_index = index;
        CurGroup = group;
        // Logs the group label's text from before the refresh.
        Debug.Log(CurGroupServerName.text);
        Refresh();
    }

    public void SetGroup()
    {
        List<ServerGroup> groups = AllGroup;
        // All groups are scanned with no early exit, so the last group holding the current server
        // wins. A server in both the recommended group and a numbered block ends up with its
        // numbered block.
        foreach (ServerGroup sg in groups)
        {
            for (int i = 0; i < sg.InfoList.Count; i++)
            {
                if (sg.InfoList[i].Logicid == AccountControl.GetInstance().currentServerId)
                {
                    CurGroup = sg;
                }
            }
        }
    }
}
