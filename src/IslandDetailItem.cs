using UnityEngine;

/// <summary>
/// One island of the union shown in the detail panel, with the one holding it; tapping it shows
/// the holder, from whom an enemy can capture it.
/// </summary>
public class IslandDetailItem : MonoBehaviour
{
    public UIIcon islandIcon;
    public UILabel labIslandLv;
    public UILabel labDefender;
    public GameObject capturedObj;

    private CrossNationIsland island;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = go => OnShowDefender();
    }

    public void SetItemValue(CrossNationIsland island)
    {
        this.island = island;
        islandIcon.SetIcon(island.Icon);
        labIslandLv.text = island.IslandLvName;
        labDefender.text = island.defender.PlayerName;
        capturedObj.SetActive(island.isCaptured);
    }

    public void OnShowDefender()
    {
        CrossNationIslandDetailPanel panel = PanelManager.GetInstance().GetPanel(Config.CrossNationIslandDetailPanel) as CrossNationIslandDetailPanel;
        if (panel == null || island == null)
        {
            return;
        }
        CrossNationUnionWarController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController;
        controller.selectIsland = island;
        controller.selectUnionPlayer = island.defender;
        panel.ShowPlayerDetail(true);
        // An NPC holder has no fleet on the server to ask for.
        if (island.defender.isNPC)
        {
            controller.ResetShipList();
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
        else
        {
            CrossNationUnionWarAction.GetInstance().ApplyCheckIslandDefenderDetail(island.defender.playerId);
        }
    }
}
