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
        while (GuideBtn_list.Count < 4)
            GuideBtn_list.Add(null);
        projectItemGroup.Init();
        projectItemDetails.Init();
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
