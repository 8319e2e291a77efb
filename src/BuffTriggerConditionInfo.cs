/*
 * Holds one trigger condition's id, kind, and threshold value, which the ICondition checks compare
 * against.
 */
using UnityEngine;

public class BuffTriggerConditionInfo {

    public int id;

	public int Kind;
	
	public int value;

}
