using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lines from a project to the projects it opens; a line is lit once the project has the
/// level its child needs.
/// </summary>
public class InstituteLineItem : MonoBehaviour
{
    public List<UISprite> lineList = new List<UISprite>();
    public Color litColor = Color.white;
    public Color darkColor = Color.grey;

    public void Refresh(ProjectInfo info)
    {
        ProjectTreeInfo tree = info != null ? InstitutePool.GetProjectTreeInfo(info.type) : null;
        for (int i = 0; i < lineList.Count; i++)
        {
            bool lit = false;
            if (tree != null && i < tree.GetNextProjectTypeList().Count)
                lit = info.lv >= tree.GetNextNeedLvList()[i];
            lineList[i].color = lit ? litColor : darkColor;
        }
    }
}
