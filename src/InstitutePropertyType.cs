/// <summary>
/// Byte-backed property ids. Output and building values run from 1 to 8. The ship attack and HP
/// pairs run from 10 to 23, with ATK on even values and HP on odd ones. The AircraftCarrier pair
/// reverses this: ATK is 31 and HP is 32. No member has the value 9 or any value from 24 to 30.
/// </summary>
public enum InstitutePropertyType : byte
{
    GOLD_MINE_OUTPUT = 1,
    STEEL_MINE_OUTPUT = 2,
    OIL_MINE_OUTPUT = 3,
    COLORMETAL_MINE_OUTPUT = 4,
    PRECISIONPART_MINE_OUTPUT = 5,
    BUILD_BUILDING_SPEED = 6,
    STORE_LIMIT = 7,
    BATTLE_EXP = 8,
    DESTROYER_WARSHIP_ATK = 10,
    DESTROYER_WARSHIP_HP = 11,
    CRUISER_WARSHIP_ATK= 12,
    CRUISER_WARSHIP_HP = 13,
    BATTLE_WARSHIP_ATK = 14,
    BATTLE_WARSHIP_HP = 15,
    JAPAN_SHIP_ATK = 16,
    JAPAN_SHIP_HP = 17,
    NAZI_SHIP_ATK = 18,
    NAZI_SHIP_HP = 19,
    UK_SHIP_ATK = 20,
    UK_SHIP_HP = 21,
    US_SHIP_ATK = 22,
    US_SHIP_HP = 23,
    AircraftCarrier_ATK = 31,
    AircraftCarrier_HP = 32
}
