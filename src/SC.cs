namespace GameClientNet
{
    /// <summary>
    /// World-boss reply ids: each is its request's id (CS) plus one. CMSG_BOSS_REWARD comes unasked.
    /// </summary>
    public enum SC : ushort
    {
        CMSG_BOSS_INFO = 6102,
        CMSG_BOSS_TEAM = 6104,
        CMSG_BOSS_TOP_RANK = 6106,
        CMSG_BOSS_DAMAGE = 6108,
        CMSG_BOSS_FIGHT = 6110,
        CMSG_BOSS_END_BATTLE = 6112,
        CMSG_BOSS_RELIVE = 6114,
        CMSG_BOSS_PLAYER_RANK = 6116,
        CMSG_BOSS_GUILD_RANK = 6118,
        CMSG_BOSS_MEMBER = 6120,
        CMSG_BOSS_REWARD = 6124,
    }
}
