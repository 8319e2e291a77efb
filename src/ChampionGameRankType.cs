/// <summary>
/// Byte-backed ranking scope: Guild = 0, which is the default, or Player = 1.
/// </summary>
public enum ChampionGameRankType : byte {
    Guild = 0,
    Player = 1
}
