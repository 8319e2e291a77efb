using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The institute screen: the project tree and the detail of the selected project.
/// </summary>
public class InstitutePanel : BasePanel
{
    private static InstitutePanel instance;
    public ProjectItemGroup projectItemGroup;
    public ProjectItemDetails projectItemDetails;
    // Objects the guide points at; [0] is the first project node.
    public List<GameObject> GuideBtn_list = new List<GameObject>();

    public static InstitutePanel GetInstance()
    {
        return instance;
    }

    public override IEnumerator Init()
    {
        instance = this;
        GuideBtn_list.ForEach(go => go.SetActive(false));
        while (GuideBtn_list.Count < 4)
            GuideBtn_list.Add(null);
        // One detail view, hidden until a project is picked; the group's own copy and prefab child are dropped.
        projectItemGroup.projectItemDetails.gameObject.SetActive(false);
        projectItemGroup.itemPrefab.SetActive(false);
        projectItemGroup.projectItemDetails = projectItemDetails;
        projectItemDetails.gameObject.SetActive(false);
        projectItemGroup.Init();
        projectItemDetails.Init();
        ArenaPanel.Button(gameObject, "BtnClose").onClick = go => OnClose();
        yield break;
    }

    public override IEnumerator Show()
    {
        ConstructionAction.GetInstance().ApplyInstituteProject();
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();
        projectItemGroup.Refresh();
        if (projectItemDetails.gameObject.activeSelf)
            projectItemDetails.Refresh();
    }

    public void OnShowProjectDetail()
    {
        projectItemDetails.gameObject.SetActive(true);
        projectItemDetails.Refresh();
    }

    public void OnClose()
    {
        ReturnBack();
    }

    public override void Destory()
    {
        instance = null;
        base.Destory();
    }
}
