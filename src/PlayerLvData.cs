/*
 * Player level reward entry: IsNewClaim is true once the player's level reaches rewardLv; e.g.
 * level 10 with rewardLv 10 is claimable and level 9 is not.
 */
using UnityEngine;

/// <summary>
/// 提升等级奖励数据
/// </summary>
public class PlayerLvData : ActivityRewardData
{
    /// <summary>
    /// 奖励领主等级
    /// </summary>
    public byte rewardLv;

    public ActivityType activityType
    {
        get
        {
            return ActivityType.PLAYER_LEVEL;
        }
    }

	public override bool IsNewClaim {
		get {
			return GameManager.GetInstance().GetPlayer().level>=rewardLv;
		}
	}
   
}
