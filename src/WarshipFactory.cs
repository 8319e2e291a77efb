/*
 * Maps a warship type to a new concrete ship object. A type without a case yields null, and an
 * exception from a constructor is logged and also yields null.
 */
using System;
using UnityEngine;

public class WarshipFactory
{
	public WarshipFactory ()
	{
	}
	public static AbsWarship CreateWarship (WarshipType warshipType)
	{
		AbsWarship warship = null;
		try {
			switch (warshipType) {
			case WarshipType.DESTROYER:
				warship = new DestroyerWarship ();
				break;
			case WarshipType.LCRUISER:
				warship = new LcruiserWarship ();
				break;
			case WarshipType.BATTLAIR:
				warship = new BattleWarship ();
				break;
                    case WarshipType.LCARRIER:
                        warship = new LcarrierWarship();
                        break;
			// Unlisted types leave warship null, and that null is returned.
			default:
				break;
			}
		}
		catch (Exception) {
			Debug.Log ("[WarshipFactory] [createWarship] [warshipType:" + warshipType + "] [找不到此类型的军舰]");
		}
		return warship;
	}
}
