/*
 * Gathers the client's global settings as mutable static strings, a string table loaded from data
 * files, and helpers that turn quality or ship level into colours and sprite names. LoadConfig
 * overwrites any public static string by its field name from Data/settings, so it must finish
 * before anything reads a path or interface name. The string table starts as empty strings and is
 * filled by the string loaders. The colour and sprite helpers all clamp quality to 1-6, mapping
 * ship levels two per step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// Names of the panels and prefabs (each the name of its MonoBehaviour, so Resources.Load builds it),
/// resource paths, the login server's address and interfaces, and the game's strings.
/// </summary>
public class Config
{
    /// <summary>
    /// Values match the quality numbers 1-6, so a clamped quality casts straight to a colour.
    /// </summary>
    public enum e_color
    {
        white = 1,
        green = 2,
        blue = 3,
        purple = 4,
        orange = 5,
        red = 6,
    }

    public enum RewardInfoType : byte
    {
        BaseInfo = 1,
    }

    // A row of Data/settings: a static string of this class and its value.
    public class Setting
    {
        /// <summary>
        /// key names a field of Config; value replaces that field's text.
        /// </summary>
        public string key;
        public string value;
    }

    // A row of the string tables.
    public class ConfigStringInfo
    {
        /// <summary>
        /// id indexes ConfigString; text becomes that entry.
        /// </summary>
        public int id;
        public string text;
    }

    /// <summary>
    /// Capacity of the string table: ids 0-9999 fit, and others are dropped on load.
    /// </summary>
    public const int MaxStringId = 10000;
    /// <summary>
    /// Filled with empty strings at start, so a lookup before any load gives an empty string rather
    /// than null.
    /// </summary>
    public static string[] ConfigString = NewStrings();

    /// <summary>
    /// Not a string, so Data/settings cannot change it; LoadConfig logs such a key as unknown.
    /// </summary>
    public static float Float_Tip_Lasts_Time = 2f;
    public static int ShowViewBtnGuanQiaId = 3;
    /// <summary>
    /// Empty until Data/settings sets it; GetResourcesVersion returns it as is.
    /// </summary>
    public static string ResourcesVersion = string.Empty;
    public static string ClientVersion = "1.0.0";

    // Login server, overridden by Data/settings.
    public static string LoginServerURL = string.Empty;
    /// <summary>
    /// Every one of these can be replaced by a Data/settings row carrying the field's exact name.
    /// </summary>
    public static string LoginInterface = "login";
    public static string RegistInterface = "regist";
    public static string GetServerList = "getServerList";
    public static string GetAnnounce = "getAnnounce";
    public static string GetMainAnnounce = "getMainAnnounce";
    public static string GetLogicPlayer = "getLogicPlayer";
    public static string SetPlayerAreaInterface = "setPlayerArea";
    public static string SetPlayerSexInterface = "setPlayerSex";
    public static string LoginInterface91 = "login91";
    public static string LoginInterfaceUC = "loginUC";
    public static string LoginInterfaceMzw = "loginMzw";
    public static string LoginInterfaceAiPai = "loginAiPai";
    public static string LoginInterfaceAnZhi = "loginAnZhi";
    public static string LoginInterfaceLJ = "loginLJ";
    public static string LoginInterfaceKuaiYong = "loginKuaiYong";
    public static string LoginInterfaceguanghu = "loginguanghu";
    public static string LoginInterfaceYouLong = "loginYouLong";
    public static string LoginInterfaceM4399 = "loginM4399";
    public static string LoginInterfaceKugou = "loginKugou";
    public static string LoginInterfaceTencent = "loginTencent";
    public static string LoginInterfaceOppo = "loginOppo";
    public static string LoginInterfaceMi = "loginMi";
    public static string LoginInterfaceBD = "loginBD";
    public static string LoginInterface360 = "login360";
    public static string LoginInterfaceHuawei = "loginHuawei";
    public static string LoginInterfaceVivo = "loginVivo";
    public static string LoginInterfaceCyreVo = "loginCyreVo";
    public static string LoginInterfaceFB = "loginFB";
    /// <summary>
    /// The field name starts lower-case, and a settings key must match it as written.
    /// </summary>
    public static string loginInterfaceEFun = "loginEFun";
    public static string LoginInterfaceVK = "loginVK";
    public static string LoginInterfaceUcube = "loginUcube";
    public static string HuaweiFloatKeyInterface = "huaweiFloatKey";

    // Prefab folders under Resources.
    public static string PanelPath = "Prefabs/Panels/";
    public static string ComponentItemPath = "Prefabs/Items/";
    public static string TipPath = "Prefabs/Tips/";

    // Icon folders: UIIcon loads "Icon/" + one of these + the icon's name.
    public static string ActivityIconPath = "Activity/";
    /// <summary>
    /// UIIcon joins "Icon/", the folder and the icon name, so a captain icon named c1 loads
    /// Icon/Captain/c1.
    /// </summary>
    public static string CaptainIconPath = "Captain/";
    public static string CaptainIconBigPath = "CaptainBig/";
    public static string CaptainRankPath = "CaptainRank/";
    public static string CountryIconPath = "Country/";
    public static string CountryIconBigPath = "CountryBig/";
    public static string PlayerIconPath = "Player/";
    public static string PlayerBigIconPath = "PlayerBig/";
    public static string PropIconPath = "Prop/";
    public static string ShipIconPath = "Ship/";
    public static string SkillIconPath = "Skill/";
    public static string MedalIconPath = "Medal/";
    /// <summary>
    /// These two already start with "Icon/", unlike the folders above.
    /// </summary>
    public static string SailorsIconPath = "Icon/Sailor/";
    public static string WarShipIconPath = "Icon/Warship/";

    // Panels and items.
    public static string ActiveRrewardItem = "ActiveRrewardItem";
    public static string ActiveRrewardPanel = "ActiveRrewardPanel";
    /// <summary>
    /// Values may hold a subfolder, here GrowUp/, inside the prefab folder.
    /// </summary>
    public static string ActivityGrowUpOpenItem = "GrowUp/ActivityOpenItem";
    public static string ActivityGrowUpPanel = "GrowUp/ActivityPanel";
    public static string ActivityOpenItem = "ActivityOpenItem";
    public static string ActivityPanel = "ActivityPanel";
    public static string ActivityRewardItem = "ActivityRewardItem";
    public static string AircraftCarrierToggleItem = "AircraftCarrierToggleItem";
    public static string AnnounceItem = "AnnounceItem";
    public static string ArchibaldGun = "ArchibaldGun";
    public static string ArenaFightBalancePanel = "ArenaFightBalancePanel";
    public static string ArenaPanel = "ArenaPanel";
    public static string ArenaPlayerRankItem = "ArenaPlayerRankItem";
    public static string ArenaShipItem = "ArenaShipItem";
    public static string ArenaStoreItem = "ArenaStoreItem";
    public static string ArenaRewardItem = "ArenaRewardItem";
    public static string BackpackItem = "BackpackItem";
    public static string BackpackPanel = "BackpackPanel";
    public static string BankGun = "BankGun";
    public static string BattleReportPanel = "BattleReportPanel";
    public static string BattleShipFactoryPanel = "BattleShipFactoryPanel";
    public static string BoxRewardItem = "BoxRewardItem";
    public static string BuffVauleItem = "BuffVauleItem";
    public static string CanAddBuffVauleItem = "CanAddBuffVauleItem";
    public static string CaptainExpItem = "CaptainExpItem";
    public static string CaptainExpPanel = "CaptainExpPanel";
    public static string CaptainForAcademyItem = "CaptainForAcademyItem";
    public static string CaptainItem = "CaptainItem";
    public static string CaptainPromotePanel = "CaptainPromotePanel";
    public static string CaptainRecruitedItem = "CaptainRecruitedItem";
    public static string ChampionGameReport2Panel = "ChampionGameReport2Panel";
    public static string ChatPanel = "ChatPanel";
    public static string ChongZhiPanel = "ChongZhiPanel";
    public static string ClimbingCheckCampPanel = "ClimbingCheckCampPanel";
    public static string ClimbingHomePanel = "ClimbingHomePanel";
    public static string ConsumeCaptainDetailItem = "ConsumeCaptainDetailItem";
    public static string CrossNationIslandDetailPanel = "CrossNationIslandDetailPanel";
    public static string CrossNationUnionMemberItem = "CrossNationUnionMemberItem";
    public static string CrossNationUnionWarPanel = "CrossNationUnionWarPanel";
    public static string CurrencyOrItem = "CurrencyOrItem";
    public static string CurrencyOrItemLabel = "CurrencyOrItemLabel";
    public static string DrawBlueMapPanel = "DrawBlueMapPanel";
    public static string EmptyGun = "EmptyGun";
    public static string FactoryFightBalancePanel = "FactoryFightBalancePanel";
    public static string FactoryPropItem = "FactoryPropItem";
    public static string FactorySweepItem = "FactorySweepItem";
    public static string FightPanel = "FightPanel";
    public static string FightTipsItem = "FightTipsItem";
    /// <summary>
    /// The same prefab name under Enemy/ and Other/, told apart only by path.
    /// </summary>
    public static string FightTipsItem2 = "Enemy/FightTipsItem";
    public static string FightTipsItem3 = "Other/FightTipsItem";
    public static string FundLevelItem = "FundLevelItem";
    public static string GmReplyItems = "GmReplyItems";
    public static string GuankaMapPanel = "GuankaMapPanel";
    public static string GuidePanel = "GuidePanel";
    public static string GuildGuankaPanel = "GuildGuankaPanel";
    public static string InstitutePanel = "InstitutePanel";
    public static string LimitActivityButtonItem = "LimitActivityButtonItem";
    public static string LimitActivityItem = "LimitActivityItem";
    public static string LimitActivityPanel = "LimitActivityPanel";
    public static string LimitBuyItem = "LimitBuyItem";
    public static string LimitBuyRewardItem = "LimitBuyRewardItem";
    public static string LimitCaptainPanel = "LimitCaptainPanel";
    public static string LimitCaptainPanel_Russian = "LimitCaptainPanel_Russian";
    public static string LimitShipPanel = "LimitShipPanel";
    public static string LimitShopGoodsItem = "LimitShopGoodsItem";
    public static string LoginPanel = "LoginPanel";
    public static string MailItem = "MailItem";
    public static string MailPanel = "MailPanel";
    public static string ManagCaptainSailorPanel = "ManagCaptainSailorPanel";
    public static string ManagerBlueMapPanel = "ManagerBlueMapPanel";
    public static string MedalPanel = "MedalPanel";
    public static string MilitaryRankPanel = "MilitaryRankPanel";
    public static string PagePoint = "PagePoint";
    public static string PlayerPanel = "PlayerPanel";
    public static string PlayerTitle = "PlayerTitle";
    public static string ProjectItem = "ProjectItem";
    public static string PurchaseLotteryDataItem = "PurchaseLotteryDataItem";
    public static string PurchaseLotteryGradeItem = "PurchaseLotteryGradeItem";
    public static string RankPanel = "RankPanel";
    public static string RegisterPanel = "RegisterPanel";
    public static string ResearchCostItem = "ResearchCostItem";
    public static string ResourceGuankaPanel = "ResourceGuankaPanel";
    public static string RewardItem = "RewardItem";
    public static string RocketGun = "RocketGun";
    public static string SchoolPanel = "SchoolPanel";
    /// <summary>
    /// The value, not the field name, is the prefab name: ServerBTItem gives ServerBTitem, and
    /// ShopPanel gives ShopNewPanel.
    /// </summary>
    public static string ServerBTItem = "ServerBTitem";
    public static string ServerItem = "ServerItem";
    public static string ServersPanel = "ServersPanel";
    public static string ShareMissionItem = "ShareMissionItem";
    public static string ShipBluePrints = "ShipBluePrintsPanel";
    public static string ShipBookItem = "ShipBookItem";
    public static string ShipBookPanel = "ShipBookPanel";
    public static string ShipHouse = "ShipHousePanel";
    public static string ShipIconForBoss = "ShipIconForBoss";
    public static string ShipListPanel = "ShipListPanel";
    public static string ShiphouseSailorItem = "ShiphouseSailorItem";
    public static string SailorRecruitedItem = "SailorRecruitedItem";
    public static string ShopGoodsItem = "ShopGoodsItem";
    public static string ShopPanel = "ShopNewPanel";
    public static string StartPanel = "StartPanel";
    public static string UIMiss = "UIMiss";
    public static string UINum = "UINum";
    public static string WarCenterPanel = "WarCenterPanel";
    public static string WorldBossFightBalancePanel = "WorldBossFightBalancePanel";
    public static string WorldBossGuildRankItem = "WorldBossGuildRankItem";
    public static string WorldBossMemberItem = "WorldBossMemberItem";
    public static string WorldBossPanel = "WorldBossPanel";
    /// <summary>
    /// Field and value differ here too: the prefab is WorldPlayerItem.
    /// </summary>
    public static string WorldBossPlayerRankItem = "WorldPlayerItem";
    public static string WorldRankItem = "WorldRankItem";

    private static string[] NewStrings()
    {
        // Runs in the static initializer; MaxStringId is a constant, so the size is known there.
        string[] strs = new string[MaxStringId];
        for (int i = 0; i < strs.Length; i++)
        {
            strs[i] = string.Empty;
        }
        return strs;
    }

    /// <summary>
    /// Reads Data/settings: each row sets the static string of this class that its key names.
    /// </summary>
    public static IEnumerator LoadConfig()
    {
        // Waits for XmlHelper to finish, then walks its alList as Setting rows.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new Setting(), "Data/settings"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            Setting setting = (Setting)obj;
            // Only public static fields are searched, and the key must match the field name
            // exactly, case included.
            FieldInfo field = typeof(Config).GetField(setting.key, BindingFlags.Public | BindingFlags.Static);
            // Non-string fields and constants are refused, so a MaxStringId or
            // Float_Tip_Lasts_Time row only logs a warning; a null value becomes empty.
            if (field != null && field.FieldType == typeof(string) && !field.IsLiteral)
            {
                // The target is null because the field is static.
                field.SetValue(null, setting.value ?? string.Empty);
            }
            else
            {
                // A mistyped key ends here as a warning, and the field keeps its default.
                Debug.LogWarning("Config: unknown setting " + setting.key);
            }
        }
    }

    /// <summary>
    /// The strings the start screen needs, from the shipped table.
    /// </summary>
    public static IEnumerator InitConfigStaticStringUnchanged()
    {
        // Always the shipped table, whatever language is chosen.
        yield return GameManager.GetInstance().StartCoroutine(ReadStrings("Data/configString"));
    }

    /// <summary>
    /// The strings in the chosen language (PlayerPrefs "CurLanguage"); the shipped table when no
    /// language was chosen or it has no table.
    /// </summary>
    public static IEnumerator InitConfigStaticString()
    {
        // An empty preference means no language was chosen.
        string lang = PlayerPrefs.GetString("CurLanguage", string.Empty);
        // Language fr needs Data/configString_fr; without that table the shipped one loads.
        if (!string.IsNullOrEmpty(lang) && ResManager.LoadExist("Data/configString_" + lang, typeof(TextAsset)) != null)
        {
            // Both branches wait for the load to finish before the coroutine ends.
            yield return GameManager.GetInstance().StartCoroutine(ReadStrings("Data/configString_" + lang));
        }
        else
        {
            yield return GameManager.GetInstance().StartCoroutine(ReadStrings("Data/configString"));
        }
    }

    private static IEnumerator ReadStrings(string path)
    {
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new ConfigStringInfo(), path));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            ConfigStringInfo info = (ConfigStringInfo)obj;
            // Ids outside 0-9999 are skipped. A repeated id keeps the last row. Ids absent from
            // the file keep their earlier text, so a language table loaded over the shipped one
            // leaves untranslated ids as they were.
            if (info.id >= 0 && info.id < MaxStringId)
            {
                // A missing text stores empty rather than null.
                ConfigString[info.id] = info.text ?? string.Empty;
            }
        }
    }

    public static string GetResourcesVersion()
    {
        return ResourcesVersion;
    }

    // Quality: 1 white, 2 green, 3 blue, 4 purple, 5 orange, 6 red.
    public static Color GetColor(int quality)
    {
        // Quality 1 and any value outside 2-6 give white.
        switch (quality)
        {
            // Each colour equals the tag in GetColorString: 0.2, 0.85, 0.2 is 33d933.
            case 2: return new Color(0.2f, 0.85f, 0.2f);
            case 3: return new Color(0.2f, 0.55f, 1f);
            case 4: return new Color(0.75f, 0.3f, 1f);
            case 5: return new Color(1f, 0.6f, 0.1f);
            case 6: return new Color(1f, 0.2f, 0.2f);
            default: return Color.white;
        }
    }

    public static string GetColorString(e_color color)
    {
        // NGUI colour tags to put before text and close with [-]; white and unknown values give
        // ffffff.
        switch (color)
        {
            case e_color.green: return "[33d933]";
            case e_color.blue: return "[338cff]";
            case e_color.purple: return "[bf4dff]";
            case e_color.orange: return "[ff9919]";
            case e_color.red: return "[ff3333]";
            default: return "[ffffff]";
        }
    }

    public static string GetColorNotShip(int quality)
    {
        // Out-of-range quality is clamped, not defaulted: 0 gives white, 9 gives red.
        return GetColorString(QualityColor(quality));
    }

    // Ship levels run 1-10: two levels a colour, from white up.
    public static string GetColorFormLv(int lv)
    {
        // Level 3 gives quality 2, green; level 10 gives 5, orange; red needs level 11 or more.
        return GetColorString(QualityColor(ShipQuality(lv)));
    }

    public static Color GetShipColor(int lv)
    {
        // The same level mapping as GetColorFormLv, returned as a Color.
        return GetColor(ShipQuality(lv));
    }

    public static Color GetColorOfGray()
    {
        // A fixed dark grey, independent of quality.
        return new Color(0.35f, 0.35f, 0.35f);
    }

    public static string GetBorderSpriteName(int quality, bool isBig = false)
    {
        // Quality 3 with isBig gives border_big_3; quality 8 gives border_6.
        return (isBig ? "border_big_" : "border_") + Mathf.Clamp(quality, 1, 6);
    }

    public static string GetQualityForSpriteName(int quality)
    {
        // Quality 0 gives quality_1, and 7 gives quality_6.
        return "quality_" + Mathf.Clamp(quality, 1, 6);
    }

    public static string GetShipBorderName(int lv, bool isBig)
    {
        // Level 10 with isBig gives border_big_5.
        return GetBorderSpriteName(ShipQuality(lv), isBig);
    }

    /// <summary>
    /// Border of any goods that has a public quality (or a ship level).
    /// </summary>
    public static string GetQualityBorderSpriteName(object goods)
    {
        int quality = 1;
        if (goods != null)
        {
            // A public field named quality wins over lv; properties are not looked at.
            FieldInfo field = goods.GetType().GetField("quality");
            if (field != null)
            {
                // Convert.ToInt32 accepts byte, short and similar numeric fields.
                quality = Convert.ToInt32(field.GetValue(goods));
            }
            else if ((field = goods.GetType().GetField("lv")) != null)
            {
                // A level field is mapped like a ship level: lv 7 gives quality 4.
                quality = ShipQuality(Convert.ToInt32(field.GetValue(goods)));
            }
        }
        // Null goods, or goods with neither field, give quality_1; otherwise the result is
        // "quality_" plus the number, e.g. quality_4.
        return GetQualityForSpriteName(quality);
    }

    // Property names are strings 600 + property id.
    public static string GetPropertyNameById(int id)
    {
        // Property 5 reads string 605; ids below -600 or from 9400 up give empty.
        int index = 600 + id;
        return index >= 0 && index < MaxStringId ? ConfigString[index] : string.Empty;
    }

    // Reform pages: the piece item of a star is 2700 + star.
    public static int GetWarshipPieceId(byte star)
    {
        // A byte star keeps ids in 2700-2955; star 3 gives 2703.
        return 2700 + star;
    }

    /// <summary>
    /// MD5 of what the buffer holds so far, which the server checks a battle result against.
    /// </summary>
    public static byte[] GetMd5Buffer(Util.ByteBuffer buffer)
    {
        // The hasher is disposed when the hash returns.
        using (MD5 md5 = MD5.Create())
        {
            // Hashes the bytes up to the buffer's length, whatever its cursor, giving 16 bytes, so
            // call it after the last write.
            return md5.ComputeHash(buffer.ToBytes());
        }
    }

    private static int ShipQuality(int lv)
    {
        // Integer division pairs levels: 1-2 give 1, 3-4 give 2, 9-10 give 5, and level 0 clamps
        // up to 1.
        return Mathf.Clamp((lv + 1) / 2, 1, 6);
    }

    private static e_color QualityColor(int quality)
    {
        // Clamped first, so the cast never yields a value outside the enum.
        return (e_color)Mathf.Clamp(quality, 1, 6);
    }
}
