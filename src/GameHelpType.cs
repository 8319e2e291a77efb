/// <summary>
/// Byte-backed help topic ids, contiguous from NONE = 0 to CrossNationUnionWar = 15, so every byte
/// from 0 to 15 maps to a named member.
/// </summary>
public enum GameHelpType : byte
{
    NONE = 0,
    FLEET = 1,
    ARENA = 2,
    CLIMBING = 3,
    MILITARY_RANK = 4,
    ARMY_PAY = 5,
    ART_BOOK = 6,
    WORLD_BOSS = 7,
    SHIP_FACTORY = 8,
    ACADEMY = 9,
    ChampionGame = 10,
    GuildGuanka = 11,
    GuildBattle = 12,
    CrossServerWar = 13,
    WarshipReform = 14,
    CrossNationUnionWar = 15
}
