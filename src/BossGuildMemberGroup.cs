/*
 * Shows one guild's name and rank above a list of world boss members, six per page, paged with
 * next and last buttons. The members come from the world boss controller's MemberList, which is
 * looked up through the player on every access, not from the guild passed in. GetList cuts out one
 * page, and Refresh pushes that page into the pooled grid and rewrites the page label. Init must
 * run before SetItemValue so the pool and buttons are ready.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BossGuildMemberGroup : MonoBehaviour
{
    public UIGrid MemberGrid;
    public UILabel label_page;
    public UILabel label_name;
    public UILabel label_rank;
    /// <summary>
    /// Zero-based page index; MaxPage holds the page count from the last Refresh.
    /// </summary>
    int NowPage = 0;
    int MaxPage = 0;
    WorldBossGuild guild;
    private UIItemListPool MemberItemPool = new UIItemListPool();
	public void Init()
    {

        MemberItemPool.Init(Config.WorldBossMemberItem, 1, MemberGrid.gameObject);
        ArenaPanel.Button(gameObject, "BtnNextMembers").onClick = go => ShowNext();
        ArenaPanel.Button(gameObject, "BtnLastMembers").onClick = go => ShowLast();
    }
    public void SetItemValue(object item)
    {
        guild = (WorldBossGuild)item;
        
        label_name.text =guild.name;
        label_rank.text = guild.rank.ToString();
        Refresh();
    }
	public void Refresh()
    {
        List<WorldBossPlayer> list = GetList( NowPage);
        MemberItemPool.Refresh(list, "SetItemValue", "");
        int tPage =NowPage+1;
        int tMaxpage=0;
        // The page count is the ceiling of count/6, with a minimum of one. With 13 members, 13/6 =
        // 2, plus 1 for the remainder, gives 3 pages; 0 to 6 members give 1 page.
        if (worldBossController.MemberList.Count>6)
        {
            if (worldBossController.MemberList.Count % 6 == 0)
            {
                tMaxpage = worldBossController.MemberList.Count/6;
            }
            else
            {
                tMaxpage = (worldBossController.MemberList.Count / 6)+1;
            }
        }
        else
        {
            tMaxpage = 1;
        }
        MaxPage = tMaxpage;
        label_page.text = tPage + "/" + tMaxpage;
    }
    public void ShowNext()
    {
        // MaxPage-1 is the last valid index, so with a single page the button does nothing.
        if (NowPage < MaxPage-1)
        {
            NowPage++;
            Refresh();
        }
    }
    public void ShowLast()
    {
        if (NowPage > 0)
        {
            NowPage--;
            Refresh();
        }
    }
    public void ShowGuild()
    {
        gameObject.SetActive(false);
        WorldBossPanel.GetInstance().ShowGuild();
    }
    public List<WorldBossPlayer> GetList(int num)
    {
        List<WorldBossPlayer> list = new List<WorldBossPlayer>();
        // Page num covers indexes num*6 through num*6+5, and indexes past the end of the list are
        // skipped. The last page can therefore hold fewer than six; page 2 of 13 members holds
        // only index 12.
        for (int i = num*6; i < num * 6 + 6; i++)
        {
            if (i < worldBossController.MemberList.Count)
            {
                list.Add(worldBossController.MemberList[i]);
            }
        }
        return list;
    }
    WorldBossController worldBossController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController;
        }
    }

}
