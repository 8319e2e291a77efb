/*
 * Plain record for one player's world boss result: identity, rank, damage, guild data and rewards.
 * It is read by the list items that show players.
 */
using UnityEngine;

public class WorldBossPlayer
{
    public int Id;
    public string Name;
    public int Rank;
    public int DamageNum;
    public byte Icon;
    public byte Lv;
    public string GuildName;
    public int DamagePercent;
    public GuildPosition Pos;
    public int RewardGold;
    public int RewardMedals;
    /// <summary>
    /// The damage shown previously; WorldRankItem rolls from this value up to DamageNum when it is
    /// lower.
    /// </summary>
    public int playerOldDamage = 0;

    /// <summary>
    /// Turns the guild position into config text 32 to 35. Any value outside the four cases uses
    /// the same text as Normal.
    /// </summary>
    public string PosToString
    {
        get
        {
            switch (Pos)
            {
                case GuildPosition.Normal:
                    return Config.ConfigString[32];
                case GuildPosition.Officer:
                    return Config.ConfigString[33];
                case GuildPosition.VicePresident:
                    return Config.ConfigString[34];
                case GuildPosition.President:
                    return Config.ConfigString[35];
                default:
                    return Config.ConfigString[32];
            }
        }
    }
}
