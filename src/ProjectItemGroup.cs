/*
 * Builds and updates the grid of ProjectItem nodes for the institute tree. Init loads the node
 * prefab from Resources. Refresh walks the controller's project list by index: it reuses an
 * existing node where one exists and creates, places and registers a new one where none does.
 * Nodes are positioned by project type when they are created. The first node created is stored as
 * a guide button on the institute panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProjectItemGroup : MonoBehaviour
{
	public UIGrid grid;
	public ProjectItemDetails projectItemDetails;
	public GameObject itemPrefab;
    
	UIItemListPool itemListPool = new UIItemListPool();
    private List<ProjectItem> itemList = new List<ProjectItem>();
	
    public void Init()
    {
		// This replaces any prefab set in the inspector, so Init must run before the first Refresh
		// creates nodes.
		itemPrefab = Resources.Load(Config.ComponentItemPath + Config.ProjectItem) as GameObject;
	}

    public void Refresh()
    {
        List<ProjectData> list = instituteController.GetAllProjectList();
        for (int i = 0; i < list.Count; i++)
        {
            // Node i always shows project i, so the controller's list order decides which node
            // shows which project.
            if (i < itemList.Count)
            {
                itemList[i].SetItemValue(list[i]);
            }
            else
            {
                GameObject obj = NGUITools.AddChild(grid.gameObject, itemPrefab);
                obj.name = obj.name + i;
                // The position is set only when a node is created; a reused node keeps the
                // position given for the type it first received.
                obj.transform.localPosition = instituteController.GetPositionByType(list[i].projectInfo.type);
                obj.GetComponent<ProjectItem>().SetItemValue(list[i]);
                itemList.Add(obj.GetComponent<ProjectItem>());
                if (i == 0)
                {
                    // Only the first node ever created is registered, in slot 0 of the panel's
                    // guide list.
                    InstitutePanel.GetInstance().GuideBtn_list[0] = obj;
                }
            }
        }
    }

	InstituteController instituteController
	{
		get{ return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController; }
	}
}
