/*
 * Shows the boss team slots and their total fight power, plus a paged list of free ships, six per
 * page. Refresh reads the team and free ships from the controller again each time, so both stay
 * current. Page buttons change PageNum and redraw, and Back hands control back to WorldBossPanel's
 * main page.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossTeam : MonoBehaviour
{
    public List<ShipTeamPosItem> teamList;
    public UILabel label_CP;

    public UIGrid shipListGrid;

    public UILabel label_count;

    private int PageNum;
    private int PageMax;
    private int PageMin;

    private int PageCount = 6;

    private UIItemListPool itemPool = new UIItemListPool();

    public void Init()
    {
        itemPool.Init(Config.ShipIconForBoss, 1, shipListGrid.gameObject);
        ArenaPanel.Button(gameObject, "BtnLastShips").onClick = go => PageLast();
        ArenaPanel.Button(gameObject, "BtnNextShips").onClick = go => PageNext();

        // The controller checks the team once, during Init.
        worldBossController.CheckTeam();


    }

    public void Refresh()
    {
        List<ShipTeamPos> ships = worldBossController.GetShipOnTeam();

        int value = 0;
        // Only filled slots add power, but every slot is passed on. teamList must have at least as
        // many entries as there are ships.
        for (int i = 0; i < ships.Count; i++)
        {
            if (ships[i].ship != null)
                value += ships[i].ship.GetFightProperty().fightPower;

            teamList[i].SetItemValue(ships[i]);
        }

        List<AbsWarship> list = GetShipList();

        itemPool.Refresh(list, "SetItemValue");

        if (label_CP)
        {
            label_CP.text = value.ToString();
        }

        // The page text is 1-based. With no free ships MaxPage is 0, so it reads 1/0.
        label_count.text = Config.ConfigString[815] + "(" + (PageNum + 1) + "/" + MaxPage() + ")";
    }

    public void Back()
    {
        this.gameObject.SetActive(false);
        WorldBossPanel.GetInstance().bossPanelType = WorldBossPanel.WorldBossPanelType.BossMainPage;
        WorldBossPanel.GetInstance().Refresh();
    }

    public void PageLast()
    {
        if (PageNum > 0)
        {
            PageNum--;
            Refresh();
        }
    }

    public void PageNext()
    {
        // PageNum is 0-based, so the last page is MaxPage() - 1.
        if (PageNum < MaxPage() - 1)
        {
            PageNum++;
            Refresh();
        }
    }

    /// <summary>
    /// Rounds up: 13 ships give 2 full pages plus one partial, so 3 pages.
    /// </summary>
    private int MaxPage()
    {
        List<AbsWarship> list = worldBossController.GetShipFree();
        int value = list.Count / PageCount;
        if (list.Count % PageCount > 0)
            value++;
        return value;
    }


    public List<AbsWarship> GetShipList()
    {
        List<AbsWarship> ss = new List<AbsWarship>();

        List<AbsWarship> fullShip = worldBossController.GetShipFree();

        // Takes the slice for the page and skips indices past the end; page 2 of 13 ships returns
        // only index 12.
        for (int i = (PageNum * PageCount); i < (PageNum + 1) * PageCount; i++)
        {
            if (i < fullShip.Count)
            {
                ss.Add(fullShip[i]);
            }
        }
        return ss;
    }

    private WorldBossController worldBossController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController;
        }
    }
}
