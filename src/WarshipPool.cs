/*
 * Loads warships and world bosses into static tables. Data/warship is read twice, as WarshipInfo
 * rows and as FightProperty rows, paired by position. Each ship then gets its currency lists, soul
 * id list and unit list built from its columns, and its id is kept in file order. Bosses are read
 * last because each looks up its warship by id; their '$'-joined columns are then split into
 * per-nation entries.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Warships by id (Data/warship, whose rows also carry the ship's fight property columns) and the
/// world bosses (Data/worldBoss).
/// </summary>
public class WarshipPool : IDatabase
{
    /// <summary>
    /// A boss row: its warship and, '$'-joined by nation, what the boss looks like for that nation.
    /// </summary>
    public class BossRow
    {
        public int id;
        public int warshipId;
        public string shipNames;
        public string shipModels;
        public string noteOnes;
        public string noteTwos;
        public string mainTurretNums;
    }

    private static Dictionary<int, WarshipInfo> warshipTable = new Dictionary<int, WarshipInfo>();
    private static List<int> idList = new List<int>();
    private static Dictionary<int, WorldBossInfo> bossTable = new Dictionary<int, WorldBossInfo>();

    public override IEnumerator Read()
    {
        warshipTable.Clear();
        idList.Clear();
        bossTable.Clear();
        WarshipInfo info = new WarshipInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/warship"));
        // Copied so that the following FightProperty read into the helper's alList cannot alter
        // the ship rows.
        List<object> infos = new List<object>(XmlHelper.GetInstance().alList);
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new FightProperty(), "Data/warship"));
        List<object> props = XmlHelper.GetInstance().alList;
        for (int i = 0; i < infos.Count; i++)
        {
            info = (WarshipInfo)infos[i];
            info.SetFightProperty(i < props.Count ? (FightProperty)props[i] : new FightProperty());
            info.buyNeedCurrencyList = Currency.GetCurrencyListByString(info.buyNeedCurrencyTypeIds, info.buyNeedCurrencyNums);
            info.RepairNeedCurrencyList = Currency.GetCurrencyListByString(info.repairNeedCurrencyTypeIds, info.repairNeedCurrencyNums);
            info.warshipGhostIdLists = new List<int>();
            // A null column counts as empty, and pieces that do not parse are skipped, so "3$x$5"
            // gives 3 and 5.
            foreach (string s in (info.warshipGhostIds ?? string.Empty).Split('$'))
            {
                int ghostId;
                if (int.TryParse(s, out ghostId))
                {
                    info.warshipGhostIdLists.Add(ghostId);
                }
            }
            List<UnitOfWarshipInfo> units = new List<UnitOfWarshipInfo>();
            // Only the main gun count comes from the data; the tower, boiler and radar count one
            // each. AddUnit leaves out any unit whose id or count is 0 or below.
            AddUnit(units, UnitType.MAINGUN, info.mainGunId, info.mainTurretNum);
            AddUnit(units, UnitType.COMMANDERTOWER, info.commanderTowerId, 1);
            AddUnit(units, UnitType.BOILER, info.boilerId, 1);
            AddUnit(units, UnitType.RADAR, info.radarId, 1);
            info.SetUnitOfWarshipInfo(units);
            warshipTable[info.id] = info;
            // A repeated id replaces the table entry but appears twice in idList.
            idList.Add(info.id);
        }

        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new BossRow(), "Data/worldBoss"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            BossRow row = (BossRow)obj;
            WorldBossInfo boss = new WorldBossInfo();
            boss.id = row.id;
            // This is null when the boss names a warship that is not in the table.
            boss.warshipInfo = GetWarshipInfo(row.warshipId);
            foreach (string s in Split(row.shipNames)) boss.AddShipName(s);
            foreach (string s in Split(row.shipModels)) boss.AddShipModel(s);
            foreach (string s in Split(row.noteOnes)) boss.AddNoteOne(s);
            foreach (string s in Split(row.noteTwos)) boss.AddNoteTwo(s);
            // Each piece goes through int.Parse, which throws on a non-integer piece, while an
            // empty column adds nothing.
            foreach (string s in Split(row.mainTurretNums)) boss.AddMainTurretNum(int.Parse(s));
            bossTable[boss.id] = boss;
        }
    }

    private static string[] Split(string str)
    {
        // Null or empty input gives an empty array instead of one empty piece; "a$b" gives two
        // pieces.
        return string.IsNullOrEmpty(str) ? new string[0] : str.Split('$');
    }

    private static void AddUnit(List<UnitOfWarshipInfo> units, UnitType type, int unitInfoId, int num)
    {
        if (unitInfoId <= 0 || num <= 0)
        {
            return;
        }
        UnitOfWarshipInfo unit = new UnitOfWarshipInfo();
        unit.type = type;
        unit.unitInfoId = unitInfoId;
        unit.num = num;
        units.Add(unit);
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static WarshipInfo GetWarshipInfo(int id)
    {
        WarshipInfo info;
        warshipTable.TryGetValue(id, out info);
        return info;
    }

    /// <summary>
    /// Every warship id, in table order.
    /// </summary>
    public static List<int> GetTable()
    {
        // Returns the live list, so callers see it emptied and refilled on a reread.
        return idList;
    }

    public static WorldBossInfo GetWorldBossInfo(int id)
    {
        WorldBossInfo info;
        bossTable.TryGetValue(id, out info);
        return info;
    }
}
