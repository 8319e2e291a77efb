/*
 * Plain data record for one contribution tier, looked up by currency type and count.
 */
using UnityEngine;

public class ContributionInfo  {	
	public string name;
	public byte type;
	public int time;//multiple time
	
	public int numbers;
	public int value;
}
