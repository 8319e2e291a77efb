/// <summary>
/// Byte-backed sailor posts numbered contiguously from 1 to 12, so any byte from 1 to 12 maps to a
/// named member.
/// </summary>
public enum SailorPostType : byte
{
    PIERCING_GUNNER = 1,
    PRECISION_GUNNER = 2,
    MAIN_GUNNER = 3,
    GUNNER_OFFICER_NOR = 4,
    SEAMAN = 5,
    HELMSMAN = 6,
    MECHANIC = 7,
    BOATSWAIN_NOR = 8,
    GUNNER_OFFICER_ATK=9,
    GUNNER_OFFICER_CRIT=10,
    BOATSWAIN_HP=11,
    BOATSWAIN_DOGE=12
    
}
