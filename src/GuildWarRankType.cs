/// <summary>
/// Byte-backed ranking scope: Player = 1 and Guild = 2, numbered differently from
/// ChampionGameRankType.
/// </summary>
public enum GuildWarRankType : byte
{
    Player = 1,
    Guild = 2
}
