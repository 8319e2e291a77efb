/// <summary>
/// Arena rank reward row: it is claimable when the player's arena ranking is nonzero and at most
/// rewardRank, e.g. ranking 5 with rewardRank 10, while ranking 0 never counts.
/// </summary>
public class ArenaRankData : ActivityRewardData
{
    public ushort rewardRank;

    public ActivityType activityType
    {
        get
        {
            return ActivityType.ARENA_RANK;
        }
    }

    public override bool IsNewClaim
    {
        get
        {
            if (GameManager.GetInstance().GetPlayer().arenaRanking == 0)
            {
                return false;
            }
            return GameManager.GetInstance().GetPlayer().arenaRanking <= rewardRank;
        }
    }
}
