/*
 * Displays a list of announcements as pooled rows in a table, and is reachable through a static
 * instance while open.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnnounceTip : MonoBehaviour {

	public	UITable	announceTable;

	public UIPanel itemPanel;

	private static AnnounceTip instance;
	
	 List<Announce> announceList = new List<Announce>();

	private UIItemListPool itemListPool = new UIItemListPool();

	public static AnnounceTip GetInstance()
	{
		return instance;
	}

	// Use this for initialization
	void Start () {
		// GetInstance returns null until Start runs and again after Close.
		instance = this;
	}

	public void Show(List<Announce> announceList)
	{
		// Rows draw one depth above this object's panel, so they appear over it.
		itemPanel.depth = this.gameObject.GetComponent<UIPanel>().depth + 1;
		itemListPool.Init(Config.AnnounceItem, 1, this.announceTable.gameObject);

		itemListPool.Refresh(announceList, "SetItemValue");

		announceTable.Reposition();

	}

	public void Close()
	{
		instance = null;
		Destroy(this.gameObject);
	}
}
