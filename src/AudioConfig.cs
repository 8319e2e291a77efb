/*
 * Gathers in one class the string keys that name sound effects and music tracks, so callers refer
 * to a field instead of typing key text. The value a field holds is the key; the field name and
 * its key often differ, and several fields share one key. Apart from the single const, every entry
 * is a mutable static field, so code anywhere can reassign a key at runtime and all later readers
 * see the new value. Nothing here loads or plays audio.
 */
using UnityEngine;

/// <summary>
/// 声效配置类
/// </summary>
public class AudioConfig
{
	/// <summary>
	/// This is the only const here, so its value is compiled into each caller, and changing it
	/// means rebuilding those callers. The static fields below are read when used instead.
	/// </summary>
	public const string BGMVolum = "SoundVolume";


	/// <summary>
	/// Battle event keys. The key text does not always follow the field name (buildingDie holds
	/// IslandDie), so match assets by the value, not by the field.
	/// </summary>
	public static string shipDie= "Battle_Ship_Dead";
  public static string buildingDie= "IslandDie";  
  public static string airCraftFly="AirCraftStart";  
  public static string shipMove= "Battle_Ship_Move";  
  public static string shipBurn= "Battle_Ship_Buring";  
  public static string shipFarFire= "Battle_Ship_Fire_Far";  
  public static string Build_FightCenter="Build_FightCenter";  
   /// <summary>
   /// Music keys for several screens. The _1 and PVP variants are separate entries, so a caller
   /// choosing between them has to pick the field itself.
   /// </summary>
   public static string UI_StartPanel_BG = "UI_StartPanel_BG"; 
   public static string BG_Main = "BG_Main"; 
   public static string BG_Frist = "BG_Frist"; 
   public static string BG_Fight = "BG_Fight"; 
	public static string BG_Fight_1 = "BG_Fight_1";
	public static string BG_Fight_PVP = "BG_Fight_PVP";
	public static string BG_Fight_PVP_1 = "BG_Fight_PVP_1";

	/// <summary>
	/// These three music fields use a different naming pattern from the BG_ keys above, so
	/// switching a caller to them switches to another family of keys.
	/// </summary>
	public static string BG_Korea_Main = "BGM001";
	public static string BG_Korea_PVP = "BGM003_PVP"; 
	public static string BG_Korea_PVE = "BGM002_PVE"; 




   public static string missle= "Battle_RocketLauncher";  
    public static string spellCannon= "Battle_big_spell";  
    public static string heavyCannon= "Battle_big_cannon";  
    /// <summary>
    /// midCannon and lightCannon hold the same key, so both request one clip. Giving one of them
    /// its own sound means changing only that field's value.
    /// </summary>
    public static  string midCannon= "Battle_small_cannon";  
    public static  string lightCannon= "Battle_small_cannon";  
    public static  string assistCannon= "Battle_Cannon_Fire1";  
 /// <summary>
 /// hitWater and hitWater1 are two distinct keys, and which one is requested is left to the caller.
 /// </summary>
 public static   string hitWater = "Battle_Water_Impact";
 public static   string hitWater1 = "Battle_Water_Impact1";
 public static   string hitShip = "Battle_Ship_Hit";
  public static  string littleHitShip = "Battle_littleHitShip";
   public static string bigHitShip = "Battle_bigHitShip";
   public static string  spellHitShip = "Battle_spellHitShip";
    public static  string hitIsland = "Battle_Bldg_Hit";
    public static  string torpedo = "Battle_Torpedo";
    /// <summary>
    /// These keys equal their field names exactly, so renaming a field leaves its key unchanged
    /// unless the value is edited too.
    /// </summary>
    public static string  JiaXue = "JiaXue";
    public static  string JiaGong = "JiaGong";
  public static  string JianShang = "JianShang";
  public static  string HengPai = "Battle_HengPai";
public static  string ShuPai = "Battle_ShuPai";
     public static  string Fruit_Machine = "Fruit_Machine";
	 public static  string Battle_Ship_Fire_Far1 = "Battle_Ship_Fire_Far1";
	 public static  string Battle_Ship_BeHit = "Battle_Ship_BeHit";
     public static   string battleBegin = "Battle_Begin";
	public static   string UI_BattleBegin = "UI_BattleBegin";
    public static   string captainSpeak = "Battle_Captain_Speak";
    public static   string captainDie = "Battle_Captain_Dead";
	public static  string UI_GetCaptainOrSailor_Item="UI_GetCaptainOrSailor_Item";
	public static  string UI_CaptainLevelUP="UI_CaptainLevelUP";

	





    /// <summary>
    /// From here to the popup entries, the keys carry Common_ and UI_ prefixes that the field names
    /// lack; for example, selectUI holds UI_select.
    /// </summary>
    public static   string skillSound = "Battle_Capain_Spell";
    public static  string gameWin = "Battle_Win";
	public static  string gameLose = "Battle_Lose";
	public static  string playerLevelUp = "Common_Hero_Lvlup";
	public static  string unitLevelUp = "Common_Equip_Success";
	public static string repairShip = "Common_Repair";
	public static string addingScore = "Common_Score";
	public static string toggle_On="Common_toggleon";
	public static string toggle_Off="Common_toggleoff";
	public static string selectUI="UI_select";
	public static string cancelUI="UI_cancel";
	public static string popup_IN_UI="UI_popup_open";
	public static string popup_OFF_UI="UI_popup_close";
	public static string  sliderUI="UI_slide";
	/// <summary>
	/// Keys in this run equal their field names.
	/// </summary>
	public static string  turnTen="turnTen";
	public static string  openBox="openBox";
	public static string  roleNum="roleNum";
	public static string  tableRole="tableRole";
	public static string  openMap="openMap";
	public static string  cheers="cheers";
	public static string  Russ_Cheers="Russ_Cheers";
	public static string  Sailor_IsWork="Sailor_IsWork";

	/// <summary>
	/// The _Formosa_ fields hold short prefixed codes whose digit width differs (JP_22 against
	/// GER_022), so they cannot all be built from one format string.
	/// </summary>
	public static string Sailor_IsWork_Formosa_J="JP_22";

    public static string Sailor_IsWork_Formosa_G="GER_022";
	public static string Sailor_IsWork_Formosa_M="USA_022";
	public static string Sailor_IsWork_Formosa_Y="UK_022";
	public static string Sailor_IsWork_01_korea="Sailor_IsWork_01";
	public static string Sailor_IsWork_02_korea="Sailor_IsWork_02";


	public static string  Russ_Sailor_IsWork="Russ_Sailor_IsWork";
	public static string Russ_Captain_IsWork="Russ_Captain_IsWork";
	/// <summary>
	/// These captain counterparts end in 21 or 021, while the sailor entries above end in 22 or
	/// 022.
	/// </summary>
	public static string Captain_IsWork_Formosa_Y="UK_021";
	public static string Captain_IsWork_Formosa_M="USA_021";
	public static string Captain_IsWork_Formosa_G="GER_021";
	public static string Captain_IsWork_Formosa_J="JP_21";


	/// <summary>
	/// Captain_IsWork1 holds Captain_IsWork and Captain_IsWork2 holds Captain_IsWork1, so each
	/// field's suffix runs one ahead of its key's suffix.
	/// </summary>
	public static string  Captain_IsWork1="Captain_IsWork";
	public static string  Captain_IsWork2="Captain_IsWork1";
	public static string Captain_IsWork_01_korea="Captain_IsWork_01";
	public static string Captain_IsWork_02_korea="Captain_IsWork_02";
	public static string  UI_MenuBT_Open="UI_MenuBT_Open";
    public static string  UI_MenuBT_Close="UI_MenuBT_Close";

    /// <summary>
    /// Building keys mix the Bldg_, Build_ and Prop_ prefixes. Only the value reaches callers, so a
    /// new entry must copy the exact key text.
    /// </summary>
    public static string commanderCenter = "Build_CommderCenter";
    public static string forge = "Bldg_zhu_bi_chang";
    public static string refinery = "Bldg_oil_factory";
    public static string ironOre = "Bldg_iron_factory";
    public static string metalFactory = "Bldg_metal_factory";
    public static string siliconFactory = "Bldg_silicon_factory";
    public static string researchCenter = "Bldg_ke_yan_zhong_xin";
    public static string storage = "Bldg_cang_ku";
    public static string getship = "Prop_Get_Ship";
    public static string shipHall = "Bldg_chuan_ku";
    public static string collectResource = "Bldg_get_resource";
    

    /// <summary>
    /// These two differ only by a trailing 1: UI_ClickShipItem_BT holds UI_ClickShipItem1 and
    /// UI_MakeShip_BT holds UI_ClickShipItem.
    /// </summary>
    public static string UI_ClickShipItem_BT="UI_ClickShipItem1";
    public static string UI_MakeShip_BT="UI_ClickShipItem";
    public static string UI_MakeShipMap_StartBT="UI_MakeShipMap_StartBT";
    public static string UI_MakeShipMap_Ture="UI_MakeShipMap_Ture";
    /// <summary>
    /// UI_SelletBattleCheckPoint and UI_SelletWarCenter share one key, as do UI_SelletCheck and
    /// UI_SelletBattle_SaoDang, so each pair requests a single clip.
    /// </summary>
    public static string UI_SelletBattleCheckPoint="UI_SelletBattleCheckPoint1";
    public static string UI_SelletWarCenter="UI_SelletBattleCheckPoint1";
     public static string UI_SelletCheck="UI_SelletBattle_SaoDang";
     public static string   UI_SelletBattle_SaoDang="UI_SelletBattle_SaoDang";


    public static string UI_MakeShipMap_False="UI_MakeShipMap_False";
    public static string UI_RetiredButton="UI_RetiredButton";

    /// <summary>
    /// This field's key begins UI_RetiredResouse rather than matching its own name.
    /// </summary>
    public static string  UI_CloseResousePanel="UI_RetiredResouse_Panel";
    public static string UI_ClickLevelUP_BT="UI_ClickLevelUP";






    /// <summary>
    /// UI_Award_BT holds UI_Award_BD_Get, while the field named UI_Award_BD_Get holds UI_Award_BT1,
    /// so the field and the key text with the same name do not correspond.
    /// </summary>
    public static string  UI_Award_BT="UI_Award_BD_Get";
    public static string  UI_Award_BD_Get="UI_Award_BT1";
    public static string  UI_Return_BT="UI_Return_BT";



    /// <summary>
    /// These Build_ keys equal their field names.
    /// </summary>
    public static string Build_Activity="Build_Activity";
    public static string Build_Academy="Build_Academy";
    public static string Build_Shop="Build_Shop";
    public static string Build_Metal_Factory="Build_Metal_Factory";
    public static string Build_Institute="Build_Institute";
    public static string Build_IslandUp="Build_IslandUp";

    /// <summary>
    /// There are five numbered keys, one per field, and no array, so a caller choosing by number
    /// must map the number to a field itself.
    /// </summary>
    public static string Build_buildUp1="Build_buildUp1";
    public static string Build_buildUp2="Build_buildUp2";
    public static string Build_buildUp3="Build_buildUp3";
    public static string Build_buildUp4="Build_buildUp4";
    public static string Build_buildUp5="Build_buildUp5";


    public static string  Btn_StartFight="Btn_StartFight";




    /// <summary>
    /// The SlotMachine keys equal their field names and are separate from the Fruit_Machine key
    /// above.
    /// </summary>
    public static string  SlotMachineing="SlotMachineing";
    public static string  SlotMachineStop="SlotMachineStop";

    public static string  SlotMachineEnd="SlotMachineEnd";
    public static string  SlotMachineJieSuan="SlotMachineJieSuan";
    /// <summary>
    /// In this last group each key equals its field name. Adding a sound means adding another
    /// static field here.
    /// </summary>
    public static string  GetReward="GetReward";
    public static string TurnNext = "TurnNext";
    public static string DimAdd = "DimAdd";
    public static string Rage = "Rage";
    public static string DragPage = "DragPage";
}
