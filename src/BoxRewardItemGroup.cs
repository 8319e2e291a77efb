/*
 * Rebuilds a grid of BoxRewardItem children from a reward list. Init must run first, because it
 * loads the prefab that Refresh instantiates. Each Refresh deletes the grid's current items, adds
 * one child per reward and re-lays out the grid.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 奖励物品组
/// </summary> 
public class BoxRewardItemGroup : MonoBehaviour {
	
	public UIGrid grid;
	
	private GameObject itemPrefab;
	
	public void Init()
	{
		itemPrefab = Resources.Load(Config.ComponentItemPath + Config.BoxRewardItem) as GameObject;
	}
	
	/// <summary>
	/// 刷新获得的奖励
	/// </summary>
	public void Refresh(List<RewardData> rewardDataList)
	{
		BasePanel.DelAllItem(grid);
		
		for (int i = 0; i < rewardDataList.Count ; i++)
		{
			GameObject o = NGUITools.AddChild(grid.gameObject, itemPrefab);
			o.GetComponent<BoxRewardItem>().SetItemValue(rewardDataList[i]);
		}
		grid.Reposition();
	}
}
