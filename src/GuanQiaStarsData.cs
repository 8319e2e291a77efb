/*
 * Star reward entry: it becomes claimable once the guanka controller's star total reaches
 * rewardStar. For example, 30 stars with rewardStar 30 is claimable. The controller is fetched on
 * every read.
 */
using UnityEngine;

/// <summary>
/// 主线关卡星星奖励数据
/// </summary>
public class GuanQiaStarsData : ActivityRewardData
{
    /// <summary>
    /// 奖励关卡累计星星数
    /// </summary>
    public ushort rewardStar;

    public ActivityType activityType
    {
        get
        {
            return ActivityType.GUANKA_STAR;
        }
    }

	public override bool IsNewClaim {
		get {
			GuankaController guankaController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
			return guankaController.GetGuankaStar() >= rewardStar;
	   }
	}

}
