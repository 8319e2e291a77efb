/*
 * Building level reward entry: it becomes claimable once the building fetched with id 1 reaches
 * rewardLv. For example, with rewardLv 5 a level 6 building is claimable and a level 4 building is
 * not. Both values are read fresh on each access.
 */
using UnityEngine;

/// <summary>
/// 升级建筑奖励数据
/// </summary>
public class BuildLvData : ActivityRewardData
{

    /// <summary>
    /// 奖励建筑等级
    /// </summary>
    public byte rewardLv;

    public ActivityType activityType
    {
        get
        {
            return ActivityType.BUILD_LEVEL_UP;
        }
    }

    public override bool IsNewClaim
    {
        get
        {
			return constructionController.GetBuilding(1).GetBuildingInfo().level >=rewardLv;
        }
    }
        private ConstructionController constructionController
        {
            get { return (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING); }
        }
}
