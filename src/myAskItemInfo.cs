/*
 * Fields of one support question and its reply, kept on a MonoBehaviour. Status 1 with
 * isCheckQuestion false marks a reply not yet viewed in the list rows.
 */
using UnityEngine;

public class myAskItemInfo : MonoBehaviour {
	public int fornums;
	public int getgmReplyState;
	public int askNums;
	public int askSort;
	public int status;
	public int askid;
	public int askType;

	public string askTitle;
	public string myAskQuestionsDescInfo;
	public bool isCheckQuestion;
	public bool isNewInfo;
	public string GmReplyDesc;
}
