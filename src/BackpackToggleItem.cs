/*
 * Marks a tab toggle with the item type it shows.
 */
using UnityEngine;

public class BackpackToggleItem : MonoBehaviour 
{
	public BackPackDataType type;
}
