/*
 * Wires the close button to go back to the previous window and runs the notice group's Init and
 * Refresh before the base panel's.
 */
using System.Collections;
using UnityEngine;
public class OptionNoticePanel : BasePanel
{
	public NoticeItemGroup noticeItemGroup;
	public GameObject btnClose;
	public override IEnumerator Init()
	{
		UIEventListener.Get(this.btnClose).onClick = delegate { this.OnClose(); };
		this.noticeItemGroup.Init();
		return base.Init();
	}
	public override void Refresh()
	{
		this.noticeItemGroup.Refresh();
		base.Refresh();
	}
	public void OnClose()
	{
		PanelManager.GetInstance().ShowPreviousWindow();
	}
}
