using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The institute (research) projects of the player, one ProjectData per project type; only one
/// research runs at a time.
/// </summary>
public class InstituteController : IHandler
{
    private Player player;
    // Projects the server reported as researched (also what an enemy's fight player carries).
    private List<ProjectData> researchedProList = new List<ProjectData>();
    private SortedDictionary<byte, ProjectData> projectDic = new SortedDictionary<byte, ProjectData>();
    public ProjectData selectProjectData;

    public HandlerType GetHanderType()
    {
        return HandlerType.Institute;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    public List<ProjectData> GetResearchedProList()
    {
        return researchedProList;
    }

    /// <summary>
    /// Every project type, at the player's level of it (its first level when not researched).
    /// </summary>
    public List<ProjectData> GetAllProjectList()
    {
        foreach (ProjectInfo info in InstitutePool.GetFirstLevelList())
        {
            if (!projectDic.ContainsKey(info.type))
            {
                ProjectData data = new ProjectData();
                data.infoId = (ushort)info.id;
                projectDic.Add(info.type, data);
            }
        }
        return new List<ProjectData>(projectDic.Values);
    }

    public ProjectData GetProjectDataType(byte type)
    {
        if (projectDic.Count == 0)
            GetAllProjectList();
        ProjectData data;
        projectDic.TryGetValue(type, out data);
        return data;
    }

    public ProjectData GetProjectDataByType(byte type)
    {
        return GetProjectDataType(type);
    }

    /// <summary>
    /// The project types whose tree opens the given type.
    /// </summary>
    public List<byte> GetParentTypeList(byte type)
    {
        List<byte> list = new List<byte>();
        foreach (ProjectTreeInfo tree in InstitutePool.GetProjectTreeDic().Values)
        {
            if (tree.GetNextProjectTypeList().Contains(type))
                list.Add(tree.institutetechType);
        }
        return list;
    }

    /// <summary>
    /// Tree layout: a column per depth in the tree, a row per project within the column.
    /// </summary>
    public Vector3 GetPositionByType(byte type)
    {
        int depth = 0;
        byte current = type;
        List<byte> parents = GetParentTypeList(current);
        while (parents.Count > 0 && depth < 32)
        {
            depth++;
            current = parents[0];
            parents = GetParentTypeList(current);
        }
        int row = 0;
        foreach (ProjectData data in projectDic.Values)
        {
            if (data.projectInfo == null || data.projectInfo.type == type)
                break;
            if (GetDepth(data.projectInfo.type) == depth)
                row++;
        }
        return new Vector3(depth * 220f, -row * 140f, 0f);
    }

    private int GetDepth(byte type)
    {
        int depth = 0;
        List<byte> parents = GetParentTypeList(type);
        while (parents.Count > 0 && depth < 32)
        {
            depth++;
            parents = GetParentTypeList(parents[0]);
        }
        return depth;
    }

    public bool IsIdle
    {
        get
        {
            foreach (ProjectData data in projectDic.Values)
            {
                if (data.isResearching)
                    return false;
            }
            return true;
        }
    }

    public void ApplyInstituteProject()
    {
        ConstructionAction.GetInstance().ApplyInstituteProject();
    }

    /// <summary>
    /// payMode 1 pays with diamonds.
    /// </summary>
    public void ApplyResearchProject(byte type, byte payMode)
    {
        ConstructionAction.GetInstance().ApplyResearchProject(type, payMode);
    }

    public void ApplyCancelResearch()
    {
        if (selectProjectData != null && selectProjectData.projectInfo != null)
            ConstructionAction.GetInstance().ApplyCancelResearch(selectProjectData.projectInfo.type);
    }

    /// <summary>
    /// byDiamond finishes now for diamonds; otherwise it reports a countdown that ran out.
    /// </summary>
    public void ApplyCompleteResearch(byte type, bool byDiamond)
    {
        ConstructionAction.GetInstance().ApplyCompleteResearch(type, byDiamond);
    }

    /// <summary>
    /// A project's state from the server: its row, 0 idle / 1 researching / 2 waiting, seconds
    /// left.
    /// </summary>
    public void OnProjectState(ushort infoId, byte state, int seconds)
    {
        ProjectInfo info = InstitutePool.GetProjectInfoById(infoId);
        if (info == null)
            return;
        ProjectData data = GetProjectDataType(info.type);
        if (data == null)
        {
            data = new ProjectData();
            projectDic[info.type] = data;
        }
        data.infoId = infoId;
        data.isResearching = state == 1;
        data.isWaiting = state == 2;
        if (data.surplusSecond != null)
            TimeManager.GetInstance().RemoveTime(data.surplusSecond);
        data.surplusSecond = TimeManager.GetInstance().AddTime(data.isResearching || data.isWaiting ? seconds : 0);
        if (data.isResearching)
            data.surplusSecond.onFinish = data.ApplyCompleteResearch;
        researchedProList.RemoveAll(p => p.projectInfo != null && p.projectInfo.type == info.type);
        researchedProList.Add(data);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
