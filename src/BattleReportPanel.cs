using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// After a stage fight: the captains of the fleet that fought, each animating the exp it gained.
/// </summary>
public class BattleReportPanel : BasePanel
{
    public UILabel labResult;
    public UIGrid captainGrid;
    private UIItemListPool captainItemPool = new UIItemListPool();

    private ShipHouseController shipHouseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }

    public override IEnumerator Init()
    {
        captainItemPool.Init(Config.CaptainExpItem, 1, captainGrid.gameObject);
        ArenaPanel.Button(gameObject, "BtnExit").onClick = go => OnClose();
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();
        BattleController battle = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        labResult.text = battle.IsWin ? "Victory" : "Defeat";
        List<Officer> captains = new List<Officer>();
        if (shipHouseController.WarShipTeam != null)
        {
            foreach (AbsWarship ship in shipHouseController.WarShipTeam.GetShipList())
            {
                if (ship.GetCaptain() != null)
                    captains.Add(ship.GetCaptain());
            }
        }
        foreach (GameObject item in captainItemPool.Refresh(captains))
        {
            // The level-up pop that Begin plays, a second after the item's refresh starts it.
            GameObject tip = item.GetComponent<CaptainExpItem>().upgradeTip;
            if (!tip.GetComponent<Animation>()) tip.AddComponent<Animation>();
        }
        captainGrid.Reposition();
    }

    public void OnClose()
    {
        ReturnBack();
    }

    /// <summary>
    /// Leaving the report leaves the battle, as the balance panels do.
    /// </summary>
    public override void ReturnBack()
    {
        (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController).ChangeScene();
    }
}
