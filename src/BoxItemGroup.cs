/*
 * Box opening panel. Init prepares the reward groups and wires the close and explain buttons.
 * Refresh binds gold, silver and copper BoxData objects to their rows. After an open,
 * OnApplyOpenBox starts OpenBox, which plays the reward window animation and then reads the
 * controller's box reward table. With more than one key it shows one BoxRewardItemGroup per key,
 * half a second apart, and scrolls the clipped panel after the third; with one key it shows the
 * single group. OnCloseBoxReward sets IsCancel, hides the groups, resets the scroll and clears the
 * shared table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class BoxItemGroup : AbsActivityItemGroup
{
	public BoxItem goldBoxItem;
	public BoxItem silverBoxItem;
	public BoxItem copperBoxItem;

	public GameObject boxRewardObj;

	public List<BoxRewardItemGroup> boxRewardItemGroupList;

	/// <summary>
	/// Kept across Refresh calls; only boxType is set, and BoxData reads the counts live.
	/// </summary>
	private BoxData boxDataG = new BoxData();
	private BoxData boxDataS = new BoxData();
	private BoxData boxDataC = new BoxData();

	public UIPanel panel;
	Vector3 pos = Vector3.zero;
	Vector2 offset = Vector2.zero;

	public BoxRewardItemGroup onlyBoxRewardGroup;

	public override void Init()
	{	
		onlyBoxRewardGroup.Init();

		foreach(BoxRewardItemGroup bir in boxRewardItemGroupList) {
			bir.Init();
			bir.gameObject.SetActive(false);
		}
		boxRewardObj.SetActive(false);
		// OpenBox plays this Animation, so it is added here if the prefab lacks one.
		if (!boxRewardObj.GetComponent<Animation>()) boxRewardObj.AddComponent<Animation>();
		ArenaPanel.Button(boxRewardObj, "BtnCloseReward").onClick = go => OnCloseBoxReward();
		ArenaPanel.Button(gameObject, "BtnExplain").onClick = go => CheckExplain();
		pos = new Vector3(panel.transform.localPosition.x,panel.transform.localPosition.y,panel.transform.localPosition.z);
		offset = new Vector2(panel.clipOffset.x, panel.clipOffset.y);
	}
	
	public override void Refresh()
	{
		boxDataG.boxType = (int)BoxType.GOLD;
		goldBoxItem.SetItemValue(boxDataG);
		boxDataS.boxType = (int)BoxType.SILVER;
		silverBoxItem.SetItemValue(boxDataS);
		boxDataC.boxType = (int)BoxType.COPPER;
		copperBoxItem.SetItemValue(boxDataC);
	}
	
	public override ActivityType GetActivityType()
	{
		return ActivityType.OPEN_BOXES;
	}

	
	public void OnApplyOpenBox()
	{
		// A coroutine can't start on an inactive object, so nothing is shown while the panel is
		// hidden.
		if(gameObject.activeInHierarchy)
			StartCoroutine(OpenBox());
	}

	/// <summary>
	/// Set by OnCloseBoxReward and read by OpenBox after it resumes; each run resets it to false.
	/// </summary>
	bool IsCancel = false;
	IEnumerator OpenBox()
	{
		IsCancel = false;
		boxRewardObj.SetActive(true);
		boxRewardObj.GetComponent<Animation>().Play();

		// Yields one frame per loop until the window animation finishes.
		while(boxRewardObj.GetComponent<Animation>().isPlaying)
			yield return 1;
		
		// Closed while the animation played: the table is already cleared.
		if(IsCancel)
			yield break;
		pos = Vector3.zero;
		offset = Vector2.zero;
		// The table belongs to the activity controller and is cleared by OnCloseBoxReward.
		Dictionary<ushort, List<RewardData>> table = activityController.GetBoxRewardTable();
		int count = 0;
		// pos was just zeroed, so both the position and the clip offset start at zero.
		panel.transform.localPosition = new Vector3(pos.x,pos.y,pos.z);
		panel.clipOffset = new Vector2(pos.x, pos.y);
		if(table.Keys.Count > 1)
		{
			onlyBoxRewardGroup.gameObject.SetActive(false);
			foreach(ushort i in table.Keys)
			{
				count++;
				// From the fourth group on, each step moves the panel up 125 and sets the clip
				// offset to the negative of that, which keeps the new group in view; e.g. the
				// fifth key gives pos.y 250 and offset.y -250.
				if(count > 3)
				{
					pos.y += 125;
					offset.y = -pos.y;
					panel.gameObject.transform.localPosition = pos;
					panel.clipOffset = offset;
				}
				// The table key is used directly as an index into boxRewardItemGroupList, so the
				// list needs an entry for every key value.
				boxRewardItemGroupList[i].gameObject.SetActive(true);
				boxRewardItemGroupList[i].Refresh(table[i]);
				grid.Reposition();
				
				// Stops the reveal once the window has been closed.
				if(IsCancel)
					break;
				MusicManager.instance.Play(AudioConfig.openBox,null);
				yield return new WaitForSeconds(0.5f);
			}
		}
		else
		{
			onlyBoxRewardGroup.gameObject.SetActive(true);
			// The single-group case reads the entry under key 0.
			onlyBoxRewardGroup.Refresh(table[0]);
			MusicManager.instance.Play(AudioConfig.openBox,null);
		}
		yield break;
	}

	public void  OnCloseBoxReward()
	{
		// Set first, so a running OpenBox stops at its next check.
		IsCancel = true; 
		Dictionary<ushort, List<RewardData>> table = activityController.GetBoxRewardTable();
		foreach(ushort i in table.Keys)
		{	
			boxRewardItemGroupList[i].gameObject.SetActive(false);
		}
		// Undoes any scrolling from OpenBox for the next open.
		panel.gameObject.transform.localPosition = Vector3.zero;
		panel.clipOffset = Vector2.zero;
		table.Clear();
		boxRewardObj.SetActive(false);
		onlyBoxRewardGroup.gameObject.SetActive(false);
	}

	public void CheckExplain() {
		TipManager.GetInstance ().ShowHelpTip (GameHelpType.ARMY_PAY);
	}

	public void ClosedExplain(){
	}
}
