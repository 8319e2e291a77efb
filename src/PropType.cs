/*
 * Byte-backed item kinds. The values run from 1 to 25 without gaps, then take 36, 42 to 50, and
 * 105 to 108.
 */
using Util;


//道具类型
public enum PropType : byte
{
    NORMAL = 1, 
    LOW_MOVE_ISLAND_TOKEN = 2, 
    HIGH_MOVE_ISLAND_TOKEN = 3, 
    DEFEND_COVER = 4, 
    BREAK_DEFEND_COVER = 5, 
    RCC_CARD = 6, 
    ATK_TOKEN = 7, 
    DEFEND_TOKEN = 8, 
    CRIT_TOKEN = 9, 
    RESISTCRIT_TOKEN = 10, 
    HIT_TOKEN = 11, 
    DODGE_TOKEN = 12, 
    CANNON_COVER_TOKEN = 13, 
    COMMANDERTOWER_COVER_TOKEN = 14, 
    POWER_MEDICINE_TOKEN = 15, 
    ENERGY_MEDICINE = 16, 
    FUEL_BAG = 17, 
    RANDOM_BOX = 18, 
    WARSHIP_CHIP = 19, 
    DIAMOND_BAG = 20, 
    GOLD_BAG = 21, 
    STEEL_BAG = 22, 
    OIL_BAG = 23, 
    COLORMETAL_BAG = 24, 
    PRECISIONPART_BAG = 25, 
    EXP_BOOK = 36,
    NEW_BAG = 42, 
    SPEED_UP_CARD = 43,
    BLUE_MAP=44,
    BLUE_MAP_CLIP_0 = 45,
    BLUE_MAP_CLIP_1 = 46,
    BLUE_MAP_CLIP_2 = 47,
    BLUE_MAP_CLIP_3 = 48,
    BLUE_MAP_CLIP_4 = 49,
    BLUE_MAP_CLIP_5 = 50,
    /// <summary>
    /// This member sits at 108, past the shop scrolls, so the blueprint clip members do not form
    /// one contiguous range from 45.
    /// </summary>
    BLUE_MAP_CLIP_6 = 108,
	//商店卷	
	Soul_Shop_Scroll = 105,	
	Shop_Scroll = 106,
	Guild_Shop_Scroll = 107
}
