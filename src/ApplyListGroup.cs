/*
 * Shows the guild's pending applications five to a page in a fixed set of item slots, with a
 * "current/max" page label. Refresh recomputes the page count from the guild controller's
 * ApplyList, takes the current page through GetList and passes each entry to its slot. The paging
 * methods change NowNum, put the table's position back to the value Init saved, zero the clip
 * offset, then call Refresh. Init has to run before any paging call, or the saved position is
 * still the zero vector.
 */
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class ApplyListGroup : MonoBehaviour 
{
	private const int PageCount = 5;
	
	public List<GuildApplyItem> Apply_List;
	public UILabel PageNum;
	public UITable table;
	
	private int NowNum = 1;
	private int MaxNum = 1;
	private Vector3 pos;
	
	private GuildController guildController{get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;}}
	
	public void Refresh()
	{
		// Rounds up, and an empty list still counts as one page: 10 entries give 2 pages, 11 give
		// 3, 0 gives 1.
		MaxNum = guildController.ApplyList.Count % 5 == 0 && guildController.ApplyList.Count > 0 ? guildController.ApplyList.Count / 5 : guildController.ApplyList.Count / 5 + 1;
		List<GuildPlayer> tList = GetList(NowNum - 1);
		for(int i = 0; i < Apply_List.Count; i++)
		{
			// tList always holds exactly five entries, with null in every position past the end of
			// ApplyList, so each slot gets either an applicant or null.
			Apply_List[i].SetItemValue(tList[i]);
		}
		PageNum.text = NowNum.ToString() + "/" + MaxNum.ToString();
	}
	
	public void Init()
	{
		pos = table.transform.localPosition;
	}
	
	
	public void NextPage()
	{
		if(NowNum < MaxNum)
		{
			NowNum++;
			table.transform.localPosition = pos;
			table.GetComponent<UIPanel>().clipOffset = Vector2.zero;
			Refresh();
		}
	}
	
	public void TopLeft()
	{
		NowNum = 1;
		table.transform.localPosition = pos;
		table.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		Refresh();
	}
	
	public void TopRight()
	{
		NowNum = MaxNum;
		table.transform.localPosition = pos;
		table.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		Refresh();
	}
	
	
	public void LastPage()
	{
		if(NowNum > 1)
		{
			NowNum--;
			table.transform.localPosition = pos;
			table.GetComponent<UIPanel>().clipOffset = Vector2.zero;
			Refresh();
		}
	}
	public List<GuildPlayer> GetList(int page)
	{
		List<GuildPlayer> tList = new List<GuildPlayer>();
		// page is zero-based, which is why Refresh passes NowNum - 1: page 1 covers indexes 5 to
		// 9.
		for(int i = page * 5; i < page * 5 + 5; i++)
	 	{
			if(i < guildController.ApplyList.Count)
				tList.Add(guildController.ApplyList[i]);
			else
				tList.Add(null);
		}
		return tList;
	}
}
