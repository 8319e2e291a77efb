namespace GameClientNet
{
    /// <summary>
    /// World-boss request ids; each reply (SC) is the next even id.
    /// </summary>
    public enum CS : ushort
    {
        CMSG_BOSS_INFO = 6101,
        CMSG_BOSS_TEAM = 6103,
        CMSG_BOSS_TOP_RANK = 6105,
        CMSG_BOSS_DAMAGE = 6107,
        CMSG_BOSS_FIGHT = 6109,
        CMSG_BOSS_END_BATTLE = 6111,
        CMSG_BOSS_RELIVE = 6113,
        CMSG_BOSS_PLAYER_RANK = 6115,
        CMSG_BOSS_GUILD_RANK = 6117,
        CMSG_BOSS_MEMBER = 6119,
        CMSG_BOSS_TEAM_CHANGE = 6121,
    }
}
