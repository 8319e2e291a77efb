/*
 * Panel with a captain tab and a sailor tab. Init wires every button and toggle once. Refresh
 * shows one side according to the school handler's manageOfficer, refreshing the detail items only
 * if they are open. While the officer handler's isSelectPromoteRankCaptain flag is set, the
 * captain tab is forced and the hideButtonList objects are hidden; both return paths clear that
 * flag. The recruit buttons check that the school is open, send three school requests and open the
 * school panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagCaptainSailorPanel : BasePanel {
	
	public  AcadeCaptainListItem captainList;
	public  ManageSailorsGroup manageSailorsGroup;
	public  CaptainOperateItem captainOperateItem;
	public CaptainRankItem captainRankItem;
	public  SailorDetailItem sailorDitailItem;
	public  GameObject captainObj;
	public  GameObject sailorObj;
	public GameObject toggleRus;
	public List<GameObject> hideButtonList; 
	public GameObject tabCaptain;
	public GameObject tabSailor;
    public PanelType pType = PanelType.Normal;
    
	private static ManagCaptainSailorPanel instance;
	
	public static ManagCaptainSailorPanel GetInstance(){
		return instance;
	}

	public override IEnumerator Init() {
		
		instance = this;
		captainList.Init();
		manageSailorsGroup.Init();
		captainOperateItem.Init();
		captainRankItem.gameObject.SetActive(false);
		// All five nation toggles are set on before ClickOnToggle is added, so that assignment is
		// made without the handler attached.
		foreach (UIToggle t in new UIToggle[] { captainList.toggleUS, captainList.toggleUK, captainList.toggleJAP, captainList.toggleNAZI, captainList.toggleRus })
		{ t.value = true; EventDelegate.Add(t.onChange, captainList.ClickOnToggle); }
		UIEventListener.Get(captainList.btnRecruitCaptain).onClick = delegate { OnRecruitCaptain(); };
		UIEventListener.Get(captainList.btnRecruitSailor).onClick = delegate { OnRecruitSailor(); };
		UIEventListener.Get(captainList.fireLabel.gameObject).onClick = delegate { captainList.FireAll(); };
		UIEventListener.Get(captainList.confimButton).onClick = delegate { captainList.ApplyFireReturnGoods(); };
		ArenaPanel.Button(captainList.gameObject, "BtnPageUp").onClick = delegate { captainList.PageUp(); };
		ArenaPanel.Button(captainList.gameObject, "BtnPageDown").onClick = delegate { captainList.PageDown(); };
		ArenaPanel.Button(captainList.gameObject, "BtnCancel").onClick = delegate { captainList.Cancel(); };
		ArenaPanel.Button(manageSailorsGroup.gameObject, "btnSailorDetail").onClick = delegate { ShowSailorDetials(); };
		ArenaPanel.Button(gameObject, "BtnReturn").onClick = delegate { OnReturnBack(); };
		EventDelegate.Add(captainList.Toggle_B.onChange, captainList.SelectB);
		EventDelegate.Add(captainList.Toggle_C.onChange, captainList.SelectC);
		EventDelegate.Add(captainList.Toggle_D.onChange, captainList.SelectD);
		// Switching tabs only changes manageOfficer; Refresh does the rest.
		UIEventListener.Get(tabCaptain).onClick = delegate { schoolController.manageOfficer = OfficialPosition.Captain; Refresh(); };
		UIEventListener.Get(tabSailor).onClick = delegate { schoolController.manageOfficer = OfficialPosition.Sailor; Refresh(); };

		return base.Init();
	}
	
	public override IEnumerator Show() {
		// The player title is hidden before the base Show runs.
		PlayerTitle.GetInstance().HidePlayerTitle();
		return base.Show();
	}
	
	public override void Refresh ()
	{
		base.Refresh ();

		// Promote-rank selection mode forces the captain tab and hides the listed buttons; normal
		// mode shows them again.
		if (captainController.isSelectPromoteRankCaptain)
		{	
			schoolController.manageOfficer = OfficialPosition.Captain;
			foreach (GameObject g in hideButtonList)
			{
				g.SetActive(false);
			}
			
		}
		else
		{
			foreach (GameObject g in hideButtonList)
			{
				g.SetActive(true);
			}
		}
		
		
		
		
		
		// Any value other than Captain or Sailor leaves both sides as they were.
		switch (schoolController.manageOfficer)
		{
		case OfficialPosition.Captain:
			ShowCaptainObj();
			captainList.Refresh();
			// The operate item is refreshed only if it is already open.
			if (captainOperateItem.gameObject.activeSelf)
			{
				captainOperateItem.Refresh();
			}

			// The Russian nation toggle is shown only in the Russian area.
			if(AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
			{
				toggleRus.SetActive(true);
			}
			else 
			{
				toggleRus.SetActive(false);
			}
			
			break;
		case OfficialPosition.Sailor:
			ShowSailorObj();
			
			manageSailorsGroup.Refresh();	

			if(sailorDitailItem.gameObject.activeSelf){
				sailorDitailItem.Refresh();
			}
			
			break;
		}
		
	}
	
	/// <summary>
	/// 船长详细信息
	/// </summary>
	/// <param name="captain">Captain.</param>

	public void ShowDetail(Officer captain){
		// The captain is stored on the school handler, and the operate item is switched to captain
		// mode and activated before its value is set and it is shown.
		schoolController.curCaptain = captain;
		captainOperateItem.captainOperateType = CaptainOperateItem.CaptainOperateType.Captain;
		NGUITools.SetActive(captainOperateItem.gameObject,true);
		captainOperateItem.SetItemValue(captain);
		captainOperateItem.Show();

	}
	/// <summary>
	/// 显示船长操作界面
	/// </summary>
	public void ShowCaptainObj(){
        captainObj.SetActive(true);
        sailorObj.SetActive(false);
	}
	/// <summary>
	/// 显示船员操作界面
	/// </summary>
	public void ShowSailorObj(){
        sailorObj.SetActive(true);
        captainObj.SetActive(false);
	}
	
	public void ShowSailorDetials()
	{
		sailorDitailItem.gameObject.SetActive(true);
		// Requests the current sailor's removal reward after the detail item is shown and
		// refreshed.
		sailorDitailItem.Refresh();
		sailorController.ApplyRemoveSailorReward(sailorController.currentSelectSailor);
	}

	public void OnReturnBack(){
		// A pending fire-all is applied before leaving, and the promote selection flag is cleared
		// on this path as well as in ReturnBack.
		captainController.isSelectPromoteRankCaptain = false;
		if (captainList.IsNeedFireAll)
		{
			captainList.FireAll();

		}
		PanelManager.GetInstance().ShowPreviousWindow();
	}
	/// <summary>
	/// 点击招募船长按钮
	/// </summary>



	public void OnRecruitCaptain(){
		// A closed school shows tip 40013 and stops before any request is sent.
		bool canOpen = schoolController.CheckOpenSchool();
		if(canOpen){
		}
		else{
			TipManager.GetInstance().ShowTip(40013);
			return;
		}

		// Three school requests are sent before the school panel opens; OnCheckCaptains runs only
		// if the panel resolves as a SchoolPanel.
		schoolController.ApplyRecruitCost();
		schoolController.ApplyLeightenPosition();
		schoolController.ApplyEmployedSailors();
		
		PanelManager.GetInstance().ShowPanel(Config.SchoolPanel,false,true);
		SchoolPanel schoolPanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
		if(schoolPanel!=null){
			schoolPanel.OnCheckCaptains();
		}
	}
	/// <summary>
	/// 点击招募船员按钮
	/// </summary>

	public void OnRecruitSailor(){

		// Same flow as OnRecruitCaptain, ending in OnCheckSailors instead.
		bool canOpen = schoolController.CheckOpenSchool();
		if(canOpen){
		}
		else{
			TipManager.GetInstance().ShowTip(40013);
			return;
		}

		schoolController.ApplyRecruitCost();
		schoolController.ApplyLeightenPosition();
		schoolController.ApplyEmployedSailors();
		
		PanelManager.GetInstance().ShowPanel(Config.SchoolPanel,false,true);
		SchoolPanel schoolPanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
		if(schoolPanel!=null){
			schoolPanel.OnCheckSailors();
		}
	}
	

	
	public override void ReturnBack ()
	{
		captainController.isSelectPromoteRankCaptain = false;
		base.ReturnBack ();
	}
	
	SchoolHandler schoolController
	{
		get
		{
			// These handler lookups run on every access and return null if the handler has another
			// type.
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
		}
	}
	
	SailorController sailorController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
		}
	}
	
	ShipHouseController shipHouseController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
		}
	}
	
	OfficerHandler captainController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
		}
	}
	#region 枚举
	public enum PanelType
    {
        /// <summary>
        /// Fire follows Normal and takes the value 2.
        /// </summary>
        Normal = 1,
        Fire,//可开除
    }
	#endregion
}
