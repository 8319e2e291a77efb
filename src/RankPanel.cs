/*
 * Lists rankings through a pooled grid of ArenaPlayerRankItem rows. Show only sends the arena
 * ranking request. Refresh draws the ArenaController's current list, so rows appear once a Refresh
 * follows the reply. Any other rank type shows an empty list.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Rankings; curRankType names the list on show (the arena's comes from ArenaController).
/// </summary>
public class RankPanel : BasePanel
{
    public RankType curRankType = RankType.Arena;
    public UIGrid grid;
    public UILabel labTitle;
    private UIItemListPool itemListPool = new UIItemListPool();

    public override IEnumerator Init()
    {
        itemListPool.Init(Config.ArenaPlayerRankItem, 5, grid.gameObject);
        ArenaPanel.Button(gameObject, "BtnClose").onClick = go => OnClose();
        yield return GameManager.GetInstance().StartCoroutine(base.Init());
    }

    public override IEnumerator Show()
    {
        if (curRankType == RankType.Arena)
        {
            arenaController.ApplyArenaPlayerRanking();
        }
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();
        labTitle.text = curRankType.ToString();
        if (curRankType == RankType.Arena)
        {
            // Each pooled row receives one list element through its SetItemValue method.
            itemListPool.Refresh(arenaController.GetArenaPlayerRankingList(), "SetItemValue", string.Empty);
        }
        else
        {
            itemListPool.Refresh(0);
        }
        // The grid is repositioned after the row count changes, so rows do not keep stale
        // positions.
        grid.Reposition();
    }

    public void OnClose()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    private ArenaController arenaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController; }
    }
}
