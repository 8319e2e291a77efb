/*
 * Runs the recharge lottery wheel: twelve slot positions, each showing one reward of the current
 * grade. Init builds one item per slot and highlights slot 0. Refresh fills the slots and buttons
 * from the grade selected by curGradeMoney. GetReward sends a draw request. OnGetReward spins the
 * highlight around to the won slot, then plays that slot's animation and adds its reward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PurchaseLotteryActivityItemGroup : AbsActivityItemGroup
{
	public UIGrid gradeItemGrid;
	public List<GameObject> posList;
	public GameObject canObj;
	public GameObject noObj;
	public UILabel infoLabel;
	/// <summary>
	/// The highlighted slot, from 0 to 11, which PlayGetReward advances.
	/// </summary>
	private byte curPos;
	public GameObject chongzhiBtn;
	private UIItemListPool gradePool = new UIItemListPool();
	private List<PurchaseLotteryDataItem> itemList = new List<PurchaseLotteryDataItem>();
	private GameObject purchaseLotteryDataItemPrb;

	public GameObject fgObj;

	public override void Init()
	{
		gradePool.Init (Config.PurchaseLotteryGradeItem, 3, gradeItemGrid.gameObject);
		// The prefab's buttons: the recharge button's collider, the draw and recharge clicks.
		chongzhiBtn.AddComponent<BoxCollider> ();
		UIEventListener.Get (canObj).onClick = go => GetReward ();
		UIEventListener.Get (chongzhiBtn).onClick = go => ToChongZhi ();
		purchaseLotteryDataItemPrb = ResManager.LoadExist(Config.ComponentItemPath+Config.PurchaseLotteryDataItem) as GameObject;
		for (int i = 0; i < posList.Count; i++) {
			GameObject dataItem = NGUITools.AddChild(posList[i],purchaseLotteryDataItemPrb);
			// The "D4" suffix gives names such as "...0003" for slot 3, keeping sibling names
			// distinct.
			dataItem.name = purchaseLotteryDataItemPrb.name + i.ToString ("D4");
			itemList.Add(dataItem.GetComponent<PurchaseLotteryDataItem>());
			// SetItem runs before SetPos, so an empty slot first takes the background for position
			// 0; the next SetItem, in Refresh, uses its real position.
			itemList[i].SetItem(null);
			itemList[i].SetPos((byte)i);
			// Each item is selected against its own position here, and the SetPos(0) call below
			// leaves only slot 0 highlighted.
			itemList [i].Select ((byte)i);
		}
		if (limitActivityController.purchaseLotteryManager.gradeList.Count > 0) {
			limitActivityController.purchaseLotteryManager.curGradeMoney = limitActivityController.purchaseLotteryManager.gradeList [0].money;
		}
		curPos = 0;
		SetPos (curPos);
		fgObj.SetActive (false);
	}

	public override void Refresh()
	{
		// A curGradeMoney of 0 means no grade is chosen, so the first grade is used.
		if (limitActivityController.purchaseLotteryManager.curGradeMoney == 0 && limitActivityController.purchaseLotteryManager.gradeList.Count > 0) {
			limitActivityController.purchaseLotteryManager.curGradeMoney = limitActivityController.purchaseLotteryManager.gradeList [0].money;
		}
		List<PurchaseLotteryGrade> gradeList = limitActivityController.purchaseLotteryManager.gradeList;
		gradePool.Refresh (gradeList, "SetItem",string.Empty);
		gradeItemGrid.Reposition ();

		PurchaseLotteryGrade grade = limitActivityController.purchaseLotteryManager.GetCurGrade ();
		if (grade != null) {
			for (int i = 0; i < grade.purchaseLotteryDataList.Count; i++) {
				// Only as many entries as there are slots are shown; any extra entries are
				// ignored.
				if (i < itemList.Count) {
					itemList [i].SetItem (grade.purchaseLotteryDataList [i]);
				} else {
				    break;
				}
			}
			grid.Reposition ();

			// The draw button is shown only while the grade has draws left (lastCount above 0).
			if (grade.lastCount > 0) {
				canObj.SetActive (true);
				noObj.SetActive (false);
			} else {
				canObj.SetActive (false);
				noObj.SetActive (true);
			}
			// {A} is the grade's money and {B} is lastGetCount; the recharge collider is enabled
			// only while lastGetCount is above 0.
			string line1 = Config.ConfigString [2639].Replace ("{A}", grade.money.ToString ());
			infoLabel.text = line1.Replace ("{B}", grade.lastGetCount.ToString ());
			if(grade.lastGetCount > 0){
				chongzhiBtn.GetComponent<BoxCollider> ().enabled = true;
			}else{
				chongzhiBtn.GetComponent<BoxCollider> ().enabled = false;
			}
		} else {
			canObj.SetActive (false);
			noObj.SetActive (true);
			chongzhiBtn.GetComponent<BoxCollider> ().enabled = true;
		}
		// Turning the button off and back on runs its OnDisable and OnEnable again.
		chongzhiBtn.SetActive (false);
		chongzhiBtn.SetActive (true);
	}


	public override ActivityType GetActivityType()
	{
		return ActivityType.PURCHASE_LOTTERY;
	}

	public void OnGetReward(int money,byte pos)
	{
		StartCoroutine (PlayGetReward (money,pos));
	}
		
	public IEnumerator PlayGetReward(int money,byte pos)
	{
		fgObj.SetActive (true);
		// The grade is read before curGradeMoney switches to money, so the reward added at the end
		// comes from the grade that was current when the spin started.
		PurchaseLotteryGrade grade = limitActivityController.purchaseLotteryManager.GetCurGrade ();
		limitActivityController.purchaseLotteryManager.curGradeMoney = money;
		Refresh ();

		int count = 0;
		// Steps forward to the target with wrap-around: from 3 to 7 is 4 steps, from 9 to 2 is 2 +
		// 12 - 9 = 5 steps, and landing on the same slot is 12. Adding 36 puts three full laps in
		// front.
		if (pos > curPos) {
			count = pos - curPos;
		} else {
			count = pos + 12 - curPos;
		}
		count += 36;
		// The first six steps speed up from 0.16 to 0.06 seconds, the middle steps take 0.05, and
		// the last 14 steps slow down by 0.02 each, up to 0.33. With at least 37 steps, the middle
		// phase always occurs.
		float cTime=0.18f;

		for (int i = 0; i < count; i++) {
			curPos++;

			if (curPos >= 12) {
				curPos = 0;
			}

			if (i < 6) {
				cTime -= 0.02f;
			} else if (count - i < 15) {
				cTime += 0.02f;
			} else {
				cTime = 0.05f;
			}
			SetPos (curPos);
			// SetPos highlights the new slot, and Trun turns on the foreground of every other
			// slot.
			Trun (curPos);
			MusicManager.instance.Play (AudioConfig.TurnNext);
			yield return new WaitForSeconds (cTime);
		}
		PurchaseLotteryDataItem dataItem = GetItemByPos (pos);
		if (dataItem != null) {
			dataItem.PlayAnimation();
		}
		if (grade != null) {
			MusicManager.instance.Play (AudioConfig.DimAdd);
			PurchaseLotteryData curData = grade.GetPurchaseLotteryData (pos);
			activityController.AddTurnReward (curData.rewardData);
		}
		// After the spin, the slots are refilled for the grade now selected and the foreground is
		// hidden.
		Refresh ();
		fgObj.SetActive (false);
	}

	public void SetPos(byte pos)
	{
		for (int i = 0; i < itemList.Count; i++) {
			itemList [i].Select (pos);
		}
	}

	public void Trun(byte pos)
	{
		for (int i = 0; i < itemList.Count; i++) {
			itemList [i].Trun (pos);
		}
	}

	public PurchaseLotteryDataItem GetItemByPos(byte pos)
	{
		for (int i = 0; i < itemList.Count; i++) {
			if (itemList [i].GetPos () == pos) {
				return itemList [i];
			}
		}
		return null;
	}

	/// <summary>
	/// A draw is requested only when a grade is chosen, exists and has draws left.
	/// </summary>
	public void GetReward()
	{
		if (limitActivityController.purchaseLotteryManager.curGradeMoney != 0) {
			PurchaseLotteryGrade grade = limitActivityController.purchaseLotteryManager.GetCurGrade ();
			if (grade != null) {
				if(grade.lastCount > 0){
					LimitActivityAction.GetInstance ().PurchaseLotteryGetReward (limitActivityController.purchaseLotteryManager.curGradeMoney);
				}
			}
		}
	}

	public void ToChongZhi()
	{
		PanelManager.GetInstance ().ShowPanel (Config.ChongZhiPanel,false);
	}

	private LimitActivityController limitActivityController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
		}
	}

	private ActivityController activityController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
		}
	}
}
