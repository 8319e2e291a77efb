/*
 * Fixed data for one liveness task, as read from the table.
 */
using UnityEngine;

public class ActiveRrewardInfo {
	public int id;
	public string title;
	public string describe;
	public int finishValue;
	public int aeardLivenessValue;
	public int openType;
	public int openValue;
	public string unOpenDescribe;
	public int sort;
}
