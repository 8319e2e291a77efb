using Util;

/// <summary>
/// One building of the home base, by id (its BuildingType); its row comes from infoId, and time
/// counts down an upgrade in progress.
/// </summary>
public abstract class Construction : IConstruction
{
    public int id;
    public int infoId;
    public MyTime time;
    protected BuildingType buildingType;
    protected BuildingState state = BuildingState.CLOSED;

    public void upLevel(int buildingId)
    {
        infoId = buildingId;
        state = BuildingState.OPENED;
        if (time != null)
            TimeManager.GetInstance().RemoveTime(time);
        time = null;
    }

    public void setBuildingType(BuildingType type)
    {
        buildingType = type;
    }

    public BuildingType getBuildingType()
    {
        return buildingType;
    }

    public virtual void SetComponent(IConstruction building)
    {
    }

    public void setBuildingInfo(BuildingType type, int buildingInfoId)
    {
        buildingType = type;
        infoId = buildingInfoId;
    }

    /// <summary>
    /// Starts the upgrade countdown; with no time given the row's upgrade time is used.
    /// </summary>
    public void StarLevelUp(float C_time = 0)
    {
        ConstructionInfo info = GetBuildingInfo();
        if (time != null)
            TimeManager.GetInstance().RemoveTime(time);
        time = TimeManager.GetInstance().AddTime(C_time > 0 ? C_time : (info != null ? info.upLevelTime : 0));
        time.onFinish = SendFinishLevelUp;
        state = BuildingState.UPLEVELING;
    }

    /// <summary>
    /// byte state, int32 infoId, int32 seconds left of an upgrade.
    /// </summary>
    public void ReadData(ByteBuffer buffer)
    {
        byte s;
        int seconds;
        buffer.ReadByte(out s);
        buffer.ReadInt32(out infoId);
        buffer.ReadInt32(out seconds);
        state = (BuildingState)s;
        if (state == BuildingState.UPLEVELING)
            StarLevelUp(seconds);
        else if (time != null)
        {
            TimeManager.GetInstance().RemoveTime(time);
            time = null;
        }
    }

    public Construction GetOneBuilding(int buildingId)
    {
        return buildingId == id ? this : null;
    }

    public abstract ConstructionInfo GetBuildingInfo();

    public BuildingState GetBuildingState()
    {
        return state;
    }

    public void SetBuildingState(BuildingState buildingState)
    {
        state = buildingState;
    }

    public int GetBuildCount()
    {
        return 1;
    }

    /// <summary>
    /// Tells the server the countdown is over.
    /// </summary>
    public void SendFinishLevelUp()
    {
        if (state == BuildingState.UPLEVELING)
            ConstructionAction.GetInstance().FinishLevelUp(1, (byte)id, 0);
    }
}
