/*
 * Holds one announcement's title and description text for display.
 */
using UnityEngine;

public class Announce {
	public string title;
	
	public string des;
}
