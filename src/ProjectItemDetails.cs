/*
 * Detail panel for the institute project currently selected on the institute controller. Refresh
 * reads that shared selection and fills the description, main-base, prestige and parent-project
 * requirements, the pooled cost rows and the button state. Update counts down the remaining time
 * and the diamond cost to finish early while research runs. Init must run before Refresh so the
 * cost-row pool exists. The buttons send research, cancel and finish requests to the controller;
 * cancel goes through a confirmation object, and finishing goes through a time-to-diamond tip that
 * calls back CompleteResearch by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectItemDetails : MonoBehaviour
{
	public UIIcon icon;
	public UILabel labName;
	public UILabel labLevel;
	public UILabel labDescribe;
	public UILabel labNeedMainBaseLv;
	public UILabel labNowMainBaseLv;
	public UILabel labNeedPrestige;
	public UILabel labNowPrestige;
	public UILabel labNeedTime;
    public UILabel labNextDescribe;
	public GameObject allowMainBase;
	public GameObject unallowMainBase;
	public GameObject allowPrestige;
	public GameObject unallowPrestige;
    public GameObject lightButton;
    public GameObject darkButton;
    public GameObject finishButton;
    public GameObject cancelButton;
    public GameObject Label_Time;
    public UILabel labTip;
    public UIGrid currencyGrid;
    public GameObject tipObj;
    public UILabel SpeedUpFontLabel;

    public UILabel labParentPro1;
    public UILabel labNeedPro1Lv;
    public UILabel labNowPro1Lv;
    public UILabel labParentPro2;
    public UILabel labNeedPro2Lv;
    public UILabel labNowPro2Lv;
    public GameObject allowPro1;
    public GameObject unallowPro1;
    public GameObject allowPro2;
    public GameObject unallowPro2;

    public Transform resourceTrans;
    public UITexture texture;

    /// <summary>
    /// Refresh sets this when time remains, and Update clears it at zero, so the time and cost
    /// labels stop changing once the timer ends.
    /// </summary>
    private bool flag = false;
    /// <summary>
    /// Pool of ResearchCostItem rows under currencyGrid, set up by Init and filled on each Refresh.
    /// </summary>
    UIItemListPool currencyListPool = new UIItemListPool();
 
    void Awake()
    {
        UIEventListener.Get(lightButton).onClick = go => OnResearch();
        UIEventListener.Get(finishButton).onClick = go => OnFinishResearch();
        // Cancelling takes two clicks: the cancel button only shows tipObj, and clicking tipObj
        // performs the cancel and hides it again.
        UIEventListener.Get(cancelButton).onClick = go => OnShowTip();
        UIEventListener.Get(tipObj).onClick = go => OnCancelResearch();
        ArenaPanel.Button(gameObject, "BtnCloseDetail").onClick = go => OnCloseDetail();
        // The confirmation starts hidden, so the panel opens without a pending cancel prompt.
        tipObj.SetActive(false);
    }

    void Update()
	{
        // This reads the controller's selection every frame instead of a stored copy, so it always
        // follows whichever project is selected.
        if (flag && instituteController.selectProjectData.isResearching)
        {
            if ((int)instituteController.selectProjectData.surplusSecond.currentTime > 0)
            {
                labNeedTime.text = TimeManager.TimeToString((int)instituteController.selectProjectData.surplusSecond.currentTime);
                // The diamond price is recomputed from the remaining time every frame, so it falls
                // as the timer runs.
                int createDiamond = currencyController.CostNeedDiamond(instituteController.selectProjectData.surplusSecond.currentTime);
                labTip.text = createDiamond.ToString();
                if(SpeedUpFontLabel)
                {   
                    // When the cost is zero or less, entry 110 is put in front of entry 704 on the
                    // speed-up label; otherwise entry 704 is shown alone. The label is optional
                    // and is skipped when unassigned.
                    SpeedUpFontLabel.text =  createDiamond <= 0 ? Config.ConfigString[110] + Config.ConfigString[704] : Config.ConfigString[704];
                }
                
            }
            else
            {
                flag = false;
            }
        }
    }

    public void Init()
    {
        // The pool is created for the ResearchCostItem prefab with 5 as its size setting, under
        // the grid object.
        currencyListPool.Init(Config.ResearchCostItem, 5, currencyGrid.gameObject);
    }

	
	public void Refresh()
	{
        ProjectData projectData = instituteController.selectProjectData;
        Debug.Log("instituteController.selectProjectData: " + instituteController.selectProjectData);
        // The tint is reset to white so that the gray set for a locked project does not stay after
        // the selection changes.
        texture.color = new Color(1, 1, 1);
        if (projectData != null && projectData.projectInfo != null)
		{
            if ((int)projectData.surplusSecond.currentTime > 0)
            {
                flag = true;
            }
            icon.SetIcon(projectData.projectInfo);
            labName.text = projectData.projectInfo.name;
            labLevel.text = "LV." + projectData.projectInfo.lv.ToString();
            labDescribe.text = projectData.projectInfo.describe;

            // next lv describe
            ProjectInfo nextProjectInfo = InstitutePool.GetProjectInfoById(projectData.projectInfo.nextLevelId);
            // When the next-level info exists, its description is shown in red after entry 607; at
            // the top level, entry 608 is shown in yellow instead.
            if (nextProjectInfo != null)
            {
                labNextDescribe.text = "[ff0000]" + Config.ConfigString[607] + nextProjectInfo.describe;
            }
            else
            {
                labNextDescribe.text = "[ffff00]" + Config.ConfigString[608];
            }

			// mainbase
			int nowMainBase = buildingController.GetBuilding(1).GetBuildingInfo().level;
			// The building fetched with id 1 gives the current level that is compared with the
			// project's mainBaseLv; the check and cross markers are switched so that only one is
			// visible.
			labNeedMainBaseLv.text = "LV." + projectData.projectInfo.mainBaseLv.ToString();
			labNowMainBaseLv.text = "LV." + nowMainBase.ToString();
			if(nowMainBase >= projectData.projectInfo.mainBaseLv)
			{
				allowMainBase.SetActive(true);
				unallowMainBase.SetActive(false);
			}
			else
			{
				unallowMainBase.SetActive(true);
				allowMainBase.SetActive(false);
			}
			// prestige
			labNeedPrestige.text = GameManager.GetInstance().GetPlayer().ToChineseK(projectData.projectInfo.needPrestige);
			// Both values are shaped by the player's ToChineseK for display, but the comparison
			// below uses the raw prestige number.
			labNowPrestige.text = GameManager.GetInstance().GetPlayer().ToChineseK(GameManager.GetInstance().GetPlayer().prestige);
			int nowPrestige = GameManager.GetInstance().GetPlayer().prestige;
			if(nowPrestige >= projectData.projectInfo.needPrestige)
			{
				allowPrestige.SetActive(true);
				unallowPrestige.SetActive(false);
			}
			else
			{
				unallowPrestige.SetActive(true);
				allowPrestige.SetActive(false);
			}
            // parent project
            labParentPro1.text = string.Empty;
            // All parent rows and markers are cleared first so a project with fewer parents does
            // not show rows left from the previous selection.
            labNeedPro1Lv.text = string.Empty;
            labNowPro1Lv.text = string.Empty;
            labParentPro2.text = string.Empty;
            labNeedPro2Lv.text = string.Empty;
            labNowPro2Lv.text = string.Empty;
            allowPro1.SetActive(false);
            unallowPro1.SetActive(false);
            allowPro2.SetActive(false);
            unallowPro2.SetActive(false);

            // Only the first two parents are shown; list entries after index 1 are ignored by the
            // loop.
            List<byte> list = instituteController.GetParentTypeList(projectData.projectInfo.type);
            for (int i = 0; i < list.Count; i++)
            {
                if(i == 0)
                {
                    ProjectData parentProjectData = instituteController.GetProjectDataType(list[i]);
                    ProjectTreeInfo treeInfo = InstitutePool.GetProjectTreeInfo(list[i]);
                    labParentPro1.text = parentProjectData.projectInfo.name;
                    // The required level comes from the parent's tree info, using this project's
                    // type as the key. For example, a parent with next types [3,5] and levels
                    // [2,4] requires LV.4 for type 5.
                    labNeedPro1Lv.text = "LV." + treeInfo.GetLv(projectData.projectInfo.type).ToString();
                    labNowPro1Lv.text = "LV." + parentProjectData.projectInfo.lv.ToString();
                    if (parentProjectData.projectInfo.lv >= treeInfo.GetLv(projectData.projectInfo.type))
                    {
                        allowPro1.SetActive(true);
                    }
                    else
                    {
                        unallowPro1.SetActive(true);
                    }
                }
                else if(i == 1)
                {
                    ProjectData parentProjectData = instituteController.GetProjectDataType(list[i]);
                    ProjectTreeInfo treeInfo = InstitutePool.GetProjectTreeInfo(list[i]);
                    labParentPro2.text = parentProjectData.projectInfo.name;
                    labNeedPro2Lv.text = "LV." + treeInfo.GetLv(projectData.projectInfo.type).ToString();
                    labNowPro2Lv.text = "LV." + parentProjectData.projectInfo.lv.ToString();
                    if (parentProjectData.projectInfo.lv >= treeInfo.GetLv(projectData.projectInfo.type))
                    {
                        allowPro2.SetActive(true);
                    }
                    else
                    {
                        unallowPro2.SetActive(true);
                    }
                }
            }
            Vector3 pos = resourceTrans.localPosition;
            // With two parent rows the cost block moves down to y = -218 instead of -178, so it
            // sits below the second row.
            if(list.Count > 1)
            {
                pos.y = -218;
            }
            else
            {
                pos.y = -178;
            }
            resourceTrans.localPosition = pos;

            // need time
            labNeedTime.text = TimeManager.TimeToString(projectData.projectInfo.upLevelNeedTime);
            // The type and amount lists are paired by index, so the amount list must be at least
            // as long as the type list.
            List<byte> currencyTypeList = projectData.projectInfo.GetNeedCurrencyTypeIdList();
            List<int> currencyNumList = projectData.projectInfo.GetNeedCurrencyNumList();
            List<ResearchCostInfo> currencyInfoList = new List<ResearchCostInfo>();
            for (int i = 0; i < currencyTypeList.Count; i++)
            {
                ResearchCostInfo info = new ResearchCostInfo();
                info.currencyType = currencyTypeList[i];
                info.needCurrencyNum = currencyNumList[i];
                // Each row captures the player's current amount at Refresh time, so its enough
                // check does not change until the next Refresh.
                info.nowCurrencyNum = GameManager.GetInstance().GetPlayer().GetCurrentCurrencyNum(currencyTypeList[i]);
                currencyInfoList.Add(info);
            }
            currencyListPool.Refresh(currencyInfoList, "SetItemValue", string.Empty);

            // This block does not end the button setup: the researching, waiting or idle chain
            // below runs anyway and sets the buttons again. A max-level project that is idle ends
            // in the last branch.
            if (projectData.isMaxLevel)
            {
                finishButton.SetActive(false);
                cancelButton.SetActive(false); 
                lightButton.SetActive(false);
                darkButton.SetActive(false);
                Label_Time.SetActive(true);
            }
            if (projectData.isResearching)
            {
                finishButton.SetActive(true);
                cancelButton.SetActive(false);
                lightButton.SetActive(false);
                darkButton.SetActive(false);
                Label_Time.SetActive(true);
            }
            else if (projectData.isWaiting)
            {
                finishButton.SetActive(false);
                cancelButton.SetActive(true);
                lightButton.SetActive(false);
                darkButton.SetActive(false);
                Label_Time.SetActive(false);
            }
            else
            {
                finishButton.SetActive(false);
                cancelButton.SetActive(false);
                Label_Time.SetActive(true);
                // Only the lit button starts research, and the dark one is a placeholder. Gray
                // tint is used for locked projects but not for projects at max level.
                if (projectData.IsResearchAllowed)
                {
                    lightButton.SetActive(true);
                    darkButton.SetActive(false);
                }
                else
                {
                    darkButton.SetActive(true);
                    lightButton.SetActive(false);
                    if (!projectData.isMaxLevel)
                    {
                        texture.color = Config.GetColorOfGray();
                    }
                }
            }
		}
	}

    public void OnResearch()
    {
        // Research starts only when a project is selected and allowed. UseAllCurrency receives
        // this object and the method name ResearchProjectByDim; when it returns true, research is
        // requested at once with mode 0.
        if (instituteController.selectProjectData != null && instituteController.selectProjectData.IsResearchAllowed)
        {
            if (currencyController.UseAllCurrency(instituteController.selectProjectData.projectInfo.GetCurrencyList(), this.gameObject, "ResearchProjectByDim"))
            {
                ResearchProject();
            }
        }
    }

    public void OnCancelResearch()
    {
        // The cancel request is sent before the confirmation is hidden.
        instituteController.ApplyCancelResearch();
        OnCloseTip();
    }
	public void ResearchProject()
	{
        // Mode 0 is the direct request after UseAllCurrency returns true; ResearchProjectByDim
        // sends the same request with mode 1.
        instituteController.ApplyResearchProject(instituteController.selectProjectData.projectInfo.type, 0);
	}

    public void ResearchProjectByDim()
    {
        instituteController.ApplyResearchProject(instituteController.selectProjectData.projectInfo.type, 1);
    }

	public void OnCloseDetail()
	{
		this.gameObject.SetActive(false);
	}
	
	public void OnFinishResearch()
	{
        // The tip gets the remaining timer and the CompleteResearch callback name. Its key is "4$"
        // followed by type-level, so type 3 at level 2 gives "4$3-2".
        TipManager.GetInstance().ShowTimeToDimTip(instituteController.selectProjectData.surplusSecond, this.gameObject, "CompleteResearch", "4$" + instituteController.selectProjectData.projectInfo.type + "-" + instituteController.selectProjectData.projectInfo.lv);
	}

    public void CompleteResearch()
    {
        // Completion is requested for the selected project's type with the flag set to true.
        instituteController.ApplyCompleteResearch(instituteController.selectProjectData.projectInfo.type, true);
    }

    public void OnShowTip()
    {
        tipObj.SetActive(true);
    }

    public void OnCloseTip()
    {
        tipObj.SetActive(false);
    }

    InstituteController instituteController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController; }
    }

    ConstructionController buildingController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController; }
    }

    CurrencyController currencyController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController; }
    }
}
