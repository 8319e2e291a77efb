/*
 * Keeps world boss table data as parallel lists, one entry per boss nation, filled in order by the
 * Add methods. Init stores the nation index and copies the matching name, model, two notes and
 * turret count onto the attached WarshipInfo. It also sets the main gun unit count to that turret
 * count. Each getter checks the index against its own list, so a short list yields an empty
 * string, or one turret, instead of an entry. The lists must be filled before Init runs, because
 * values are copied once and not reread.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossInfo
{
    //Boss战信息

    //序号ID
    public int id;

    private WarshipInfo _warshipInfo;

    private int bossNationId;

    #region BOSS表

    private List<string> shipNameList = new List<string>();

    private List<string> shipModelList = new List<string>();

    private List<string> noteOneList = new List<string>();

    private List<string> noteTwoList = new List<string>();

    private List<int> mainTurretNumList = new List<int>();

    /// <summary>
    /// Does nothing beyond storing the index when warshipInfo is unset, so assign it before
    /// calling. With lists of three entries and bossNationId 4, the ship gets empty texts and one
    /// turret.
    /// </summary>
    public void Init(int bossNationId)
    {
        this.bossNationId = bossNationId;
        if (warshipInfo != null)
        {
            warshipInfo.chineseName = GetShipName();
            warshipInfo.model = GetShipModel();
            warshipInfo.noteOne = GetNoteOne();
            warshipInfo.noteTwo = GetNoteTwo();
            warshipInfo.mainTurretNum = GetMainTurretNum();
            // The MAINGUN unit count is kept equal to the turret count just copied.
            UnitOfWarshipInfo unit = warshipInfo.GetUnitOfWarshipInfoByType(UnitType.MAINGUN);
            if (unit != null)
            {
                unit.num = warshipInfo.mainTurretNum;
            }
        }
    }

    public WarshipInfo warshipInfo
    {
        get
        {
            return _warshipInfo;
        }
        set { _warshipInfo = value; }
    }

    public void AddShipName(string name)
    {
        shipNameList.Add(name);
    }

    public string GetShipName()
    {
        if (bossNationId < shipNameList.Count)
        {
            return shipNameList[bossNationId];
        }

        return string.Empty;
    }
    
    public void AddShipModel(string model)
    {
        shipModelList.Add(model);
    }

    public string GetShipModel()
    {
        if (bossNationId < shipModelList.Count)
        {
            return shipModelList[bossNationId];
        }

        return string.Empty;
    }

    public void AddNoteOne(string oneNote)
    {
        noteOneList.Add(oneNote);
    }

    public string GetNoteOne()
    {
        if (bossNationId < noteOneList.Count)
        {
            return noteOneList[bossNationId];
        }

        return string.Empty;
    }

    public void AddNoteTwo(string name)
    {
        noteTwoList.Add(name);
    }

    public string GetNoteTwo()
    {
        if (bossNationId < noteTwoList.Count)
        {
            return noteTwoList[bossNationId];
        }

        return string.Empty;
    }

    public void AddMainTurretNum(int num)
    {
        mainTurretNumList.Add(num);
    }

    /// <summary>
    /// Unlike the string getters, a missing entry gives 1 rather than an empty value, so the ship
    /// keeps at least one main turret.
    /// </summary>
    public int GetMainTurretNum()
    {
        if (bossNationId < mainTurretNumList.Count)
        {
            return mainTurretNumList[bossNationId];
        }

        return 1;
    }


    #endregion
}
