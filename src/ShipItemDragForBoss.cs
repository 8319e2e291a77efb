/*
 * Handles a drop during boss team setup. Dropping a slotted ship onto a free ship icon takes it
 * off its slot, dropping a free ship icon onto a slot puts it there, and dropping one slot onto
 * another swaps their positions. After any release, the current panel is refreshed and then the
 * base release logic runs.
 */
using UnityEngine;

public class ShipItemDragForBoss : CommonDragDropItem
{
	public ShipItemDragForBoss ()
	{
	}


	WorldBossController worldBossController {
		get{
			return GameManager.GetInstance ().GetPlayer ().GetHandler (
			HandlerType.WorldBoss) as WorldBossController;
		}
	}

	
	WarshipController warshipController {
		get{
			return GameManager.GetInstance ().GetPlayer ().GetHandler (
			HandlerType.WARSHIP) as WarshipController;
		}
	}
	protected override void OnDragDropRelease (GameObject surface)
	{
		Debug.Log ("surface: "+surface);
		if (surface != null) {
			
			// These checks are separate ifs rather than else branches, so a surface that carries
			// both components can trigger more than one change.
			if (surface.GetComponent<ShipIconForBoss> ()  && GetComponent<ShipTeamPosItem>()) {
				
				ShipTeamPos ship = (ShipTeamPos)GetComponent<ShipTeamPosItem> ().GetItemValue ();
				worldBossController.ChangeShipToFree( GetComponent<ShipTeamPosItem>().pos,GetComponent<ShipTeamPosItem>().shipID);
				Debug.LogError("下阵");
				
			}
			
			if (GetComponent<ShipIconForBoss> ()) {
				
				ShipIconForBoss ship = GetComponent<ShipIconForBoss> ();
				
				if(surface.GetComponent<ShipTeamPosItem> ())
				{
					Debug.LogError("上阵");
					int shipId = ship.shipId;
					// The drop resolves the ship by the id stored on the icon, through the warship
					// controller.
					AbsWarship _ship = warshipController.GetWarship(shipId);
					worldBossController.ChangeShipToWar (_ship, surface.GetComponent<ShipTeamPosItem> ().pos);
					
				}
				
				
			}
			
			
			if (GetComponent<ShipTeamPosItem> ()) {
				
				ShipTeamPosItem ship = GetComponent<ShipTeamPosItem> ();
				
				if(surface.GetComponent<ShipTeamPosItem> ())
				{
					Debug.LogError("阵上交换");
					
					ShipTeamPosItem ship2=surface.GetComponent<ShipTeamPosItem> ();
					worldBossController.ChangeShipPos(ship.pos,ship2.pos);
					
				}
				
				
			}
			
		}
		// This runs even when surface is null, so a drop outside any target still redraws the
		// panel.
		PanelManager.GetInstance().RefrushCurrentPanel();
		base.OnDragDropRelease (surface);
	}
}
