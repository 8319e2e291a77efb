/*
 * Shows one research project as a node in the institute tree. SetItemValue stores the ProjectData
 * and calls Refresh, which sets the icon, name, level, button, waiting label and tint from the
 * project's state, then turns on the one connector-line widget that matches the tree layout. While
 * the project is researching, Update redraws its countdown until the remaining time reaches zero.
 * Clicking the node or its button stores the project as the institute controller's selection and
 * asks the institute panel to show details, which ProjectItemDetails then reads.
 */
using System.Collections.Generic;
using UnityEngine;


public class ProjectItem : MonoBehaviour, IItemValue
{
	public UIIcon icon;
	public UILabel labName;
	public UILabel labLevel;
	public UILabel labTime;
    public GameObject researchButtonObj;
    public UILabel labWaiting;
    public GameObject border;
    public UITexture texture;
    public InstituteLineItem oneLine1;
    public InstituteLineItem oneLine2;
    public InstituteLineItem twoLines;
    public InstituteLineItem threeLines;
	
    private ProjectData projectData;
    private ProjectItemGroup projectItemGroup;
    /// <summary>
    /// Refresh sets this when time remains, and Update clears it at zero, so the countdown label is
    /// rewritten only while a timer is running.
    /// </summary>
    private bool flag = false;

    void Awake()
    {
        // A click on the node and a click on its research button do the same thing; neither starts
        // research directly.
        UIEventListener.Get(gameObject).onClick = go => OnShowDetail();
        UIEventListener.Get(researchButtonObj).onClick = go => OnShowDetail();
    }

	void Update()
	{
        if (flag && projectData != null && projectData.isResearching)
        {
            // The cast truncates, so 0.7 seconds left counts as 0 and the label is cleared and
            // updates stop one frame earlier than the raw value would suggest.
            if ((int)projectData.surplusSecond.currentTime <= 0)
            {
                flag = false;
                labTime.text = string.Empty;
            }
            else
            {
                labTime.gameObject.SetActive(true);
                labTime.text = TimeManager.TimeToString((int)projectData.surplusSecond.currentTime);
            }
        }
	} 
    
    public void SetItemValue(object item)
	{
        projectData = (ProjectData)item;
        Refresh();
    }
	
	public object GetItemValue()
	{
		return projectData;
	}
	
	public void Refresh()
	{
        if(projectData != null && projectData.projectInfo != null)
        {
            if((int)projectData.surplusSecond.currentTime > 0)
            {
                flag = true;
            }
            // The border is reset first because items are reused across refreshes; only the
            // researching or waiting branch turns it back on.
            border.SetActive(false);

            icon.SetIcon(projectData.projectInfo);
            labName.text = projectData.projectInfo.name;
            // Level 1 shows no level text, and Lv.2 and higher show "Lv.n". The max-level branch
            // below can replace this with "MAX".
            if (projectData.projectInfo.lv > 1)
            {
                labLevel.text = "Lv." + projectData.projectInfo.lv.ToString();
            }
            else
            {
                labLevel.text = string.Empty; ;
            }
            // The tint is reset to white before the branches, so a reused item that was grayed for
            // a locked project recovers when its new project is unlocked.
            texture.color = new Color(1, 1, 1);
            if (projectData.isResearching || projectData.isWaiting)
            {
                researchButtonObj.SetActive(false);
                border.SetActive(true);
            }
            else if (projectData.IsResearchAllowed)
            {
                // The button is shown only when research is allowed, resources are enough and the
                // institute is idle; in any other case the node has no button.
                if (projectData.IsResourceEnough && instituteController.IsIdle)
                {
                    researchButtonObj.SetActive(true);
                }
                else
                { researchButtonObj.SetActive(false); }
            }
            else if (projectData.isMaxLevel)
            {
                researchButtonObj.SetActive(false);
                labLevel.text = "MAX";
            }
            else { texture.color = Config.GetColorOfGray(); researchButtonObj.SetActive(false); }

            // The countdown text is cleared whenever the project is not researching, so a reused
            // item keeps no old timer.
            if (projectData.isResearching)
            {
                researchButtonObj.SetActive(false);
            }
            else { labTime.text = string.Empty; }

            if (projectData.isWaiting)
            {
                labWaiting.gameObject.SetActive(true);
            }
            else { labWaiting.gameObject.SetActive(false); }

            // All four connector widgets are hidden and exactly one may be shown. Type 1 gets
            // three lines. More than one next type gets two lines. Exactly one next type gets
            // oneLine2 when that child has several parents and oneLine1 when it has one. No next
            // type shows no line.
            ProjectTreeInfo treeInfo = InstitutePool.GetProjectTreeInfo(projectData.projectInfo.type);
            oneLine1.gameObject.SetActive(false);
            oneLine2.gameObject.SetActive(false);
            twoLines.gameObject.SetActive(false);
            threeLines.gameObject.SetActive(false);
            if (projectData.projectInfo.type == 1)
            {
                threeLines.gameObject.SetActive(true);
                threeLines.Refresh(projectData.projectInfo);
            }
            else if (treeInfo.GetNextProjectTypeList().Count > 1 )
            {
                twoLines.gameObject.SetActive(true);
                twoLines.Refresh(projectData.projectInfo);
            }
            else if (treeInfo.GetNextProjectTypeList().Count == 1)
            {
                // The count of parents of the single child decides whether the connector joins
                // into a shared line (oneLine2) or runs straight down (oneLine1).
                List<byte> parentList = instituteController.GetParentTypeList(treeInfo.GetNextProjectTypeList()[0]);
                if (parentList.Count > 1)
                {
                    oneLine2.gameObject.SetActive(true);
                    oneLine2.Refresh(projectData.projectInfo);
                }
                else
                {
                    oneLine1.gameObject.SetActive(true);
                    oneLine1.Refresh(projectData.projectInfo);
                }
            }
        }
    }

	public void OnShowDetail() 
	{
        // The selection is stored on the shared controller before the panel is looked up, so it is
        // set even when the panel is not open and nothing is shown.
        instituteController.selectProjectData = projectData;
		InstitutePanel panel = PanelManager.GetInstance().GetPanel(Config.InstitutePanel) as InstitutePanel;
		if(panel != null)
		{
			panel.OnShowProjectDetail();
		}
	}
	
	private InstituteController instituteController
	{
		get{ return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController; }
	}

}
