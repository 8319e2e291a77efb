/*
 * Panel for choosing a warship to place into the arena fleet. Init prepares the ship group's
 * prefab before the base initialization, Show hides the player title first, and Refresh rebuilds
 * the ship list before the base refresh.
 */
using System.Collections;
using UnityEngine;

public class ShipListPanel : BasePanel {
	
	public ArenaShipItemGroup arenaShipItemGroup;
	
	public override IEnumerator Init ()
	{
		arenaShipItemGroup.Init();
		yield return GameManager.GetInstance().StartCoroutine(base.Init());
	}
	
	public override IEnumerator Show ()
	{
		PlayerTitle.GetInstance().HidePlayerTitle();
		return base.Show ();
	}

	public override void Refresh ()
	{
		arenaShipItemGroup.Refresh();
		base.Refresh ();
	}
}
