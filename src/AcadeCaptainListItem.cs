/*
 * Shows a paged grid of the player's officers, twelve cells per page, filtered by the country
 * toggles, and drives the mode in which officers are picked for firing. CheckCaptainList rebuilds
 * the filtered list from OfficerHandler and recomputes the page count. Refresh sorts that list,
 * gives the current page's slice to the item pool, and updates the labels and buttons. Paging,
 * country clicks and the B/C/D quality toggles all end in Refresh. The fire selection is kept in
 * the handler's SelectCapList, which both the quality toggles and each cell's checkbox edit, and
 * ApplyFireReturnGoods sends it as ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class AcadeCaptainListItem : MonoBehaviour, IItemValue
{
	/// <summary>
	/// Cells per page. The page-count formulas in ClickOnToggle and CheckCaptainList use the
	/// literal 12, so both must change together.
	/// </summary>
	private const int pageCellNum = 12;
		
	public UIGrid captainGrid;
		
	public UIToggle toggleUS;
		
	public UIToggle toggleUK;
		
	public UIToggle toggleJAP;
		
	public UIToggle toggleNAZI;
		
	public UIToggle toggleRus;

		
	public Animation pageAni;

		
	public UILabel labPage;

		
	public UILabel labTotalCaptain;
		
	public UILabel fireLabel;

		
	public GameObject SelectWin;

		
	public GameObject confimButton;

		
	public UIToggle Toggle_B;
		
	public UIToggle Toggle_C;

		
	public UIToggle Toggle_D;

		
	public GameObject btnRecruitCaptain;

		
	public GameObject btnRecruitSailor;

		
	/// <summary>
	/// Pooled cell objects, built by Init. Refresh fills them, and FireAll and CheckAllToggle set
	/// their IsNeedFire flag.
	/// </summary>
	private UIItemListPool captainItemListPool = new UIItemListPool();

		
	private ShipHousePanel shipHousePanel;

		
	/// <summary>
	/// Kept only for GetItemValue; the rows shown are read from the handler, not from this list.
	/// </summary>
	private List<Officer> captainList;

		
	private CaptainCountry CurCountry = CaptainCountry.Jeapan;

		
	/// <summary>
	/// Zero-based page index, clamped into range by CheckCaptainList.
	/// </summary>
	private int viewIndex;

		
	/// <summary>
	/// Page count, the ceiling of the filtered count over 12; it is 0 when no officer passes the
	/// filters.
	/// </summary>
	private int totalPage;

		
	/// <summary>
	/// The filtered, sorted officers that the pages are cut from.
	/// </summary>
	private List<Officer> tmpCaptainList = new List<Officer>();

		
	/// <summary>
	/// Set by ClickOnToggle so the next Refresh uses the list it just built instead of rebuilding
	/// it; Refresh clears it again.
	/// </summary>
	private bool isChecked;

		
	/// <summary>
	/// The first Refresh fills the pool through a coroutine; later ones fill it synchronously.
	/// </summary>
	private bool isFristRefresh = true;
		
	/// <summary>
	/// Fire-selection mode. FireAll flips it, and Refresh reads it to swap the buttons shown.
	/// </summary>
	public bool IsNeedFireAll;

		
	/// <summary>
	/// Looked up from the player on each access; the as cast yields null if the handler is not an
	/// OfficerHandler.
	/// </summary>
	private OfficerHandler captainController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
		}
	}

		
	/// <summary>
	/// Must run before the first Refresh, since it builds the pool that Refresh fills under
	/// captainGrid.
	/// </summary>
	public void Init()
	{
		this.captainItemListPool.Init(Config.CaptainForAcademyItem, 1, this.captainGrid.gameObject);
	}

		
	/// <summary>
	/// Stores the list and redraws; the display itself is still rebuilt from the handler.
	/// </summary>
	public void SetItemValue(object item)
	{
		this.captainList = (List<Officer>)item;
		this.Refresh();
	}

		
	public void ClickOnToggle()
	{
		this.isChecked = true;
		this.CheckCaptainList();
		// Ceiling division: 25 officers give 25 / 12 = 2 with remainder 1, so 3 pages; 24 give
		// exactly 2; none give 0.
		this.totalPage = ((this.tmpCaptainList.Count % 12 <= 0) ? (this.tmpCaptainList.Count / 12) : (this.tmpCaptainList.Count / 12 + 1));
		// Goes back to the first page whenever the country filter changes.
		this.viewIndex = 0;
		this.Refresh();
	}

		
	public void Refresh()
	{
		// Skips the rebuild once after ClickOnToggle, which has already filtered the list and
		// reset the page.
		if (this.isChecked)
		{
			this.isChecked = false;
		}
		else
		{
			this.CheckCaptainList();
		}
		// Uses Officer's default comparison, so the order is whatever Officer defines.
		this.tmpCaptainList.Sort();
		int cellNumRealtime = AcadeCaptainListItem.pageCellNum;
		// Shortens the last page. With 25 officers on page index 2, 24 + 12 >= 25, so only 25 - 24
		// = 1 cell is taken; an empty list gives 0 cells and an empty range.
		if (this.viewIndex * AcadeCaptainListItem.pageCellNum + cellNumRealtime >= this.tmpCaptainList.Count)
		{
			cellNumRealtime = this.tmpCaptainList.Count - this.viewIndex * AcadeCaptainListItem.pageCellNum;
		}
		List<Officer> list = this.tmpCaptainList.GetRange(this.viewIndex * AcadeCaptainListItem.pageCellNum, cellNumRealtime);
		if (this.isFristRefresh)
		{
			this.isFristRefresh = false;
			base.StartCoroutine(this.captainItemListPool.RefreshAsyn(list, "SetItemValue", string.Empty));
		}
		else
		{
			this.captainItemListPool.Refresh(list, "SetItemValue", string.Empty);
		}
		this.captainGrid.Reposition();
		// Shows "0 / 0" when there are no pages, otherwise the one-based page over the total.
		this.labPage.text = ((this.totalPage != 0) ? (this.viewIndex + 1) : 0) + " / " + this.totalPage;
		this.labTotalCaptain.text = this.tmpCaptainList.Count.ToString();
		// In fire mode the selection window and confirm button show and the captain-recruit button
		// hides; outside it, the reverse.
		if (this.IsNeedFireAll)
		{
			this.fireLabel.text = Config.ConfigString[221];
			this.SelectWin.SetActive(true);
			this.confimButton.SetActive(true);
			this.btnRecruitCaptain.SetActive(false);
		}
		else
		{
			this.fireLabel.text = Config.ConfigString[220];
			this.SelectWin.SetActive(false);
			this.confimButton.SetActive(false);
			this.btnRecruitCaptain.SetActive(true);
		}
	}

		
	public void SetGuideBtn()
	{
	}

		
	public UIItemListPool GetItemPool()
	{
		return this.captainItemListPool;
	}

		
	/// <summary>
	/// Filters the handler's promote-rank list while a promote-rank pick is in progress, otherwise
	/// all officers. Only nationalities whose toggle is on are kept, and any nationality outside
	/// the five cases is dropped.
	/// </summary>
	private void CheckCaptainList()
	{
		this.tmpCaptainList.Clear();
		List<Officer> list = new List<Officer>();
		if (this.captainController.isSelectPromoteRankCaptain)
		{
			list = this.captainController.GetPromoteRankCaptainList();
		}
		else
		{
			list = this.captainController.GetOfficerList();
		}
		foreach (Officer item in list)
		{
			switch ((CaptainCountry)item.officerInfo.nationality)
			{
			case CaptainCountry.America:
			{
				if (this.toggleUS.value)
				{
					this.tmpCaptainList.Add(item);
					break;
				}
				break;
			}
			case CaptainCountry.England:
			{
				if (this.toggleUK.value)
				{
					this.tmpCaptainList.Add(item);
					break;
				}
				break;
			}
			case CaptainCountry.Germany:
			{
				if (this.toggleNAZI.value)
				{
					this.tmpCaptainList.Add(item);
					break;
				}
				break;
			}
			case CaptainCountry.Jeapan:
			{
				if (this.toggleJAP.value)
				{
					this.tmpCaptainList.Add(item);
					break;
				}
				break;
			}
			case CaptainCountry.Russ:
			{
				if (this.toggleRus.value)
				{
					this.tmpCaptainList.Add(item);
					break;
				}
				break;
			}
			}
		}
		// Recomputes the page count and clamps viewIndex. When the list shrinks to 0 pages,
		// viewIndex first becomes -1 and then 0.
		this.totalPage = ((this.tmpCaptainList.Count % 12 <= 0) ? (this.tmpCaptainList.Count / 12) : (this.tmpCaptainList.Count / 12 + 1));
		if (this.viewIndex >= this.totalPage)
		{
			this.viewIndex = this.totalPage - 1;
		}
		if (this.viewIndex < 0)
		{
			this.viewIndex = 0;
		}
	}

		
	public void PageUp()
	{
		// Already on the first page, so nothing happens.
		if (this.viewIndex == 0)
		{
			return;
		}
		// The index changes before the coroutine starts, so its mid-animation Refresh draws the
		// new page.
		this.viewIndex--;
		base.StartCoroutine(this.PageUpE());
	}

		
	public IEnumerator PageUpE()
	{
		this.pageAni.Play("PageUpStart");
		// Waits for the start clip, stopping early if this object is disabled or destroyed or the
		// animation is gone.
		while (this.gameObject != null && this.gameObject.activeSelf && this.pageAni != null && this.pageAni.isPlaying)
		{
			yield return 1;
		}
		// The page content is swapped between the start and end clips.
		this.Refresh();
		if (this.gameObject != null && this.gameObject.activeSelf && this.pageAni != null)
		{
			this.pageAni.Play("PageUpEnd");
		}
		while (this.pageAni.isPlaying)
		{
			yield return 1;
		}
		// Moves the animated object back to x = 0 if the clip left it offset, then deactivates and
		// reactivates it.
		if (this.pageAni.transform.localPosition.x != 0f)
		{
			this.pageAni.transform.localPosition = new Vector3(0f, this.pageAni.transform.localPosition.y, this.pageAni.transform.localPosition.z);
		}
		this.pageAni.gameObject.SetActive(false);
		this.pageAni.gameObject.SetActive(true);
		yield break;
	}

		
	public void PageDown()
	{
		// Stops on the last page.
		if (this.viewIndex == this.totalPage - 1)
		{
			return;
		}
		this.viewIndex++;
		base.StartCoroutine(this.PageDownE());
	}

		
	/// <summary>
	/// Follows the same sequence as PageUpE, using the page-down clips.
	/// </summary>
	public IEnumerator PageDownE()
	{
		this.pageAni.Play("PageDownStart");
		while (this.gameObject != null && this.gameObject.activeSelf && this.pageAni != null && this.pageAni.isPlaying)
		{
			yield return 1;
		}
		this.Refresh();
		if (this.gameObject != null && this.gameObject.activeSelf && this.pageAni != null)
		{
			this.pageAni.Play("PageDownEnd");
		}
		while (this.pageAni.isPlaying)
		{
			yield return 1;
		}
		if (this.pageAni.transform.localPosition.x != 0f)
		{
			this.pageAni.transform.localPosition = new Vector3(0f, this.pageAni.transform.localPosition.y, this.pageAni.transform.localPosition.z);
		}
		this.pageAni.gameObject.SetActive(false);
		this.pageAni.gameObject.SetActive(true);
		yield break;
	}

		
	public object GetItemValue()
	{
		return this.captainList;
	}

		
	public void Cancel()
	{
		this.gameObject.SetActive(false);
	}

		
	/// <summary>
	/// Toggles fire mode. Both recruit buttons hide first. Leaving the mode clears the handler's
	/// selection, unticks B, C and D, and shows the buttons again. Every pooled cell then gets the
	/// new flag, and Refresh redraws.
	/// </summary>
	public void FireAll()
	{
		this.btnRecruitCaptain.SetActive(false);
		this.btnRecruitSailor.SetActive(false);
		this.IsNeedFireAll = !this.IsNeedFireAll;
		if (!this.IsNeedFireAll)
		{
			this.captainController.SelectCapList.Clear();
			this.Toggle_B.value = false;
			this.Toggle_C.value = false;
			this.Toggle_D.value = false;
			this.btnRecruitCaptain.SetActive(true);
			this.btnRecruitSailor.SetActive(true);
		}
		List<GameObject> itemList = this.captainItemListPool.GetItemList();
		for (int i = 0; i < itemList.Count; i++)
		{
			itemList[i].GetComponent<CaptainForAcademyItem>().IsNeedFire = this.IsNeedFireAll;
		}
		this.Refresh();
	}

		
	/// <summary>
	/// Re-syncs the quality selection each time the list is shown.
	/// </summary>
	private void OnEnable()
	{
		this.CheckAllToggle();
	}

		
	/// <summary>
	/// Adds or removes each quality's officers in the handler's selection to match its toggle, in
	/// the order C, D, B.
	/// </summary>
	public void CheckAllToggle()
	{
		if (this.Toggle_C.value)
		{
			this.captainController.AddSelectCaptainByLv(CaptainQualityType.C);
		}
		else
		{
			this.captainController.RemoveSelectCaptainByLv(CaptainQualityType.C);
		}
		if (this.Toggle_D.value)
		{
			this.captainController.AddSelectCaptainByLv(CaptainQualityType.D);
		}
		else
		{
			this.captainController.RemoveSelectCaptainByLv(CaptainQualityType.D);
		}
		if (this.Toggle_B.value)
		{
			this.captainController.AddSelectCaptainByLv(CaptainQualityType.B);
		}
		else
		{
			this.captainController.RemoveSelectCaptainByLv(CaptainQualityType.B);
		}
		// Cell checkboxes follow whether Toggle_C is active in the hierarchy, not IsNeedFireAll.
		if (this.Toggle_C.gameObject.activeInHierarchy)
		{
			List<GameObject> itemList = this.captainItemListPool.GetItemList();
			for (int i = 0; i < itemList.Count; i++)
			{
				itemList[i].GetComponent<CaptainForAcademyItem>().IsNeedFire = true;
			}
		}
		else
		{
			List<GameObject> itemList2 = this.captainItemListPool.GetItemList();
			for (int j = 0; j < itemList2.Count; j++)
			{
				itemList2[j].GetComponent<CaptainForAcademyItem>().IsNeedFire = false;
			}
		}
		this.Refresh();
	}

		
	public void ApplyFireReturnGoods()
	{
		// With nothing selected, shows a tip and sends nothing.
		if (this.captainController.SelectCapList.Count == 0)
		{
			TipManager.GetInstance().ShowTip(22032, null, null, null, null);
			return;
		}
		// Only ids are sent, in selection order.
		List<int> list = new List<int>();
		for (int i = 0; i < this.captainController.SelectCapList.Count; i++)
		{
			list.Add(this.captainController.SelectCapList[i].id);
		}
		OfficerAction.GetInstance().ApplyFireCapForGoods(list);
	}

		
	/// <summary>
	/// Mirrors Toggle_B into the handler's selection, then redraws so the cells' checkboxes show
	/// it; SelectC and SelectD do the same for C and D.
	/// </summary>
	public void SelectB()
	{
		if (this.Toggle_B.value)
		{
			this.captainController.AddSelectCaptainByLv(CaptainQualityType.B);
		}
		else
		{
			this.captainController.RemoveSelectCaptainByLv(CaptainQualityType.B);
		}
		this.Refresh();
	}

		
	public void SelectC()
	{
		if (this.Toggle_C.value)
		{
			this.captainController.AddSelectCaptainByLv(CaptainQualityType.C);
		}
		else
		{
			this.captainController.RemoveSelectCaptainByLv(CaptainQualityType.C);
		}
		this.Refresh();
	}

		
	public void SelectD()
	{
		if (this.Toggle_D.value)
		{
			this.captainController.AddSelectCaptainByLv(CaptainQualityType.D);
		}
		else
		{
			this.captainController.RemoveSelectCaptainByLv(CaptainQualityType.D);
		}
		this.Refresh();
	}
}
