/*
 * Builds a ship's combat state from its table row and keeps it current during a fight. Init
 * creates the buff controller, component and charged skill, then computes the values and fills
 * health. ReSetFightProperty layers the captain, reform, cabins, buffs and the side's PvP bonus
 * onto the row and caches the result in fightProperty. SetCaptain reruns that step, while SetHp,
 * HealHealth and Damage only move health within hpVolume. UseSpellByFightPhasic applies the
 * non-charging skills when the captain boards and picks the charged skill on entering the fight.
 * CompareTo orders ships by the static sortType, which every instance shares.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A ship of a fleet: its table row, captain, cabins, units and souls, and its fight state (health,
/// rage, buffs, the skill it charges). warShip is its object in the battle scene, when there is one.
/// </summary>
public abstract class AbsWarship : MySprite, IComparable<AbsWarship>
{
    public enum SortType
    {
        FightPwoer,
        PosInTeam,
        Hp,
    }

    /// <summary>
    /// Static, so setting it before a sort changes the order of every ship list sorted afterwards.
    /// </summary>
    public static SortType sortType = SortType.FightPwoer;

    /// <summary>
    /// Upper bound for AddRageValue, which keeps rage between 0 and this value.
    /// </summary>
    public const float MaxRage = 100f;

    public WarshipInfo warshipInfo;
    public WarShip warShip;
    public int posInTeam;
    public int reformId;
    public int reformSucessPoint;
    public bool isNPC;
    public bool IsEnemy;
    public bool isEnemyClimbingShip;
    public bool isFlagShip;
    public bool IsAttack;
    public bool IsBeAttack;
    public int onceMaxDamage;
    public float allDamage;
    public float rageValue;
    public float EnterBattleAttack;
    public SpellForPlayer spell;
    public DrivingSpell readySpell;
    public WarshipCabin gunnerCabin = new WarshipCabin();
    public WarshipCabin seamanCabin = new WarshipCabin();

    protected Player player;
    protected Officer captain;
    protected UnitCollection unitCollection;
    protected int durability;
    protected FightProperty fightProperty;
    protected IUnit warshipComponent;
    /// <summary>
    /// Keyed by ghost id and filled by InitWarShipSoul.
    /// </summary>
    private Dictionary<int, WarShipSoulData> souls = new Dictionary<int, WarShipSoulData>();

    public WarShip shipView
    {
        get { return warShip; }
    }

    public string shipName
    {
        get { return warshipInfo != null ? warshipInfo.chineseName : string.Empty; }
    }

    public WarshipReformInfo warshipReformInfo
    {
        get { return WarshipReformPool.GetWarshipReformInfo(reformId); }
    }

    public bool isDead
    {
        // False until a fight property has been computed, because fightProperty is still null
        // then.
        get { return fightProperty != null && fightProperty.hp <= 0; }
    }

    public int fightPower
    {
        get { return GetFightProperty().fightPower; }
    }

    public virtual void Init()
    {
        warshipInfo = WarshipPool.GetWarshipInfo(id);
        seamanCabin.cabinType = SailorType.SEAMAN;
        // These must exist before ReSetFightProperty runs below, since it adds
        // buffAddFightProperty.
        fightBuffController = new FightBuffController(this);
        buffAddFightProperty = new FightProperty();
        warshipComponent = new WarshipComponent(this);
        if (warshipInfo != null)
        {
            durability = warshipInfo.durability;
            // A spell id of 0 means no ship skill, and then spell is left as it was.
            if (warshipInfo.spell != 0)
            {
                spell = SpellFactory.CreatSpell(warshipInfo.spell);
                if (spell != null)
                {
                    spell.level = warshipInfo.spellLevel;
                    spell.isOpen = 1;
                }
            }
        }
        ReSetFightProperty();
        // On a repeated Init, ReSetFightProperty carries the old health over. This line refills
        // health to the new maximum.
        ReSetHp();
    }

    public void SetPlayer(Player oPlayer)
    {
        player = oPlayer;
    }

    public WarshipInfo GetWarshipInfo()
    {
        return warshipInfo;
    }

    public void SetUnitCollection(UnitCollection collection)
    {
        unitCollection = collection;
    }

    public UnitCollection GetUnitCollection()
    {
        return unitCollection;
    }

    public IUnit GetWarshipComponent()
    {
        return warshipComponent;
    }

    /// <summary>
    /// One soul per ghost id of the table row, all at level 0 until the server says otherwise.
    /// </summary>
    public void InitWarShipSoul()
    {
        souls.Clear();
        if (warshipInfo == null)
            return;
        // The indexer overwrites, so a ghost id listed twice yields one entry.
        foreach (int soulId in warshipInfo.warshipGhostIdLists)
            souls[soulId] = new WarShipSoulData();
    }

    public WarShipSoulData GetSoul(int soulId)
    {
        WarShipSoulData data;
        // An unknown soul id returns null.
        souls.TryGetValue(soulId, out data);
        return data;
    }

    public void SetCaptain(Officer officer)
    {
        captain = officer;
        ReSetFightProperty();
    }

    public Officer GetCaptain()
    {
        return captain;
    }

    public void SetFlagShip(bool flag)
    {
        isFlagShip = flag;
    }

    public void SetDurability(int value)
    {
        durability = value;
    }

    public int GetDurability()
    {
        return durability;
    }

    /// <summary>
    /// The ship's own values: its table row, its captain and its sailors, without buffs.
    /// </summary>
    public override FightProperty GetInfoFightProperty()
    {
        // Starts from the row's values, or from an empty property when the row or its values are
        // missing.
        FightProperty fp = warshipInfo != null && warshipInfo.fightProperty != null ? warshipInfo.fightProperty.Clone() : new FightProperty();
        if (captain != null)
        {
            fp.atk += captain.attackProp;
            fp.hpVolume += captain.hpVolumeProp;
        }
        WarshipReformInfo reform = warshipReformInfo;
        if (reform != null)
        {
            fp.atk += reform.addAtk;
            fp.hpVolume += reform.addHp;
        }
        FightPropertyTable cabins = new FightPropertyTable();
        cabins.MergeTable(gunnerCabin.GetFightProperty());
        cabins.MergeTable(seamanCabin.GetFightProperty());
        // The merged cabin table is evaluated against fp as it stands after the captain and reform
        // additions, so reordering these steps changes what it receives.
        fp.Add(cabins.CalculateAdditionFightProperty(fp));
        // Health is full here. Only ReSetFightProperty limits it to the live value.
        fp.hp = fp.hpVolume;
        return fp;
    }

    public override FightProperty GetFightProperty()
    {
        // Computed lazily on first use.
        if (fightProperty == null)
            ReSetFightProperty();
        return fightProperty;
    }

    /// <summary>
    /// The live values of the fight; the health in it is what hits take away.
    /// </summary>
    public FightProperty GetMyFightProperty()
    {
        return GetFightProperty();
    }

    /// <summary>
    /// Recomputes the values from the ship's own and those its buffs add (and the PvP bonus of its
    /// side); the current health is kept, within the new maximum.
    /// </summary>
    public void ReSetFightProperty()
    {
        FightProperty fp = GetInfoFightProperty();
        fp.Add(buffAddFightProperty);
        BattleController battle = GetBattleController();
        // The PvP bonus applies only when the ship has a scene object whose team equals the bonus
        // camp.
        if (battle != null && battle.myPvpPlusFightProperty != null && warShip != null && warShip.team == battle.myPvpPlusFightProperty.plusFightCamp)
            fp.Add(battle.myPvpPlusFightProperty.fightProperty);
        // Keeps live health within the new maximum. For example, hp 800 with a new hpVolume of 600
        // gives 600, while hp 500 stays 500. The first computation starts full.
        fp.hp = fightProperty == null ? fp.hpVolume : Mathf.Min(fightProperty.hp, fp.hpVolume);
        // For example, atk 100, hpVolume 1000, other stats 0 and baseCombat 50 give 200 + 200 =
        // 400, truncated, plus 50 = 450.
        fp.fightPower = (int)(fp.atk * 2 + fp.hpVolume / 5f + fp.hit + fp.dodge + fp.crit + fp.resistCrit + fp.reduction) + (warshipInfo != null ? warshipInfo.baseCombat : 0);
        fightProperty = fp;
    }

    public void ReSetHp()
    {
        GetFightProperty().hp = GetFightProperty().hpVolume;
    }

    public void SetHp(float hp)
    {
        // Clamped to the range 0 to hpVolume, so overhealing or overkill can never leave health
        // outside it.
        GetFightProperty().hp = Mathf.Clamp(hp, 0, GetFightProperty().hpVolume);
    }

    public override void HealHealth(float value)
    {
        // Dead ships cannot be healed. The view receives the heal as a negative change, the same
        // way Damage passes damage as a positive one.
        if (isDead)
            return;
        SetHp(GetFightProperty().hp + value);
        if (warShip != null)
            warShip.UpdateState(-value);
    }

    /// <summary>
    /// Damage dealt by another ship outside a shell hit (a buff's damage over time).
    /// </summary>
    public void Damage(AbsWarship source, float damage)
    {
        // Zero or negative damage is ignored, as is any damage to a dead ship.
        if (isDead || damage <= 0)
            return;
        SetHp(GetFightProperty().hp - damage);
        BattleController battle = GetBattleController();
        if (battle != null && source != null)
            battle.RecordShipDamage(true, source, damage, (int)damage);
        if (warShip != null)
            warShip.UpdateState(damage);
    }

    public void AddRageValue(float value)
    {
        rageValue = Mathf.Clamp(rageValue + value, 0, MaxRage);
    }

    public void Balance(int launchingStage)
    {
        if (fightBuffController != null && fightBuffController.GetFightBuff() != null)
            fightBuffController.GetFightBuff().Balance(launchingStage);
    }

    public void ReadSpell(DrivingSpell drivingSpell)
    {
        readySpell = drivingSpell;
    }

    /// <summary>
    /// Main guns in the scene, or the table's turret count; at least 1 as it divides damage.
    /// </summary>
    public int GetMainCannonAndPosCount()
    {
        int count = 0;
        // Scene cannons take precedence. The table count is used only when the scene gives none.
        if (warShip != null)
            count = warShip.GetMainCannon().Count;
        if (count == 0 && warshipInfo != null)
            count = warshipInfo.mainTurretNum;
        // For example, no scene object and mainTurretNum 0 still give 1.
        return Math.Max(count, 1);
    }

    /// <summary>
    /// The captain's open skills and the ship's own skill that work without charging (buffs) take
    /// effect on the given friends when the captain boards; on entering the fight the skill the
    /// ship charges in battle is picked.
    /// </summary>
    public void UseSpellByFightPhasic(SpellFightPhasic phasic, List<AbsWarship> friendList = null)
    {
        List<SpellForPlayer> spells = GetAllSpell();
        if (phasic == SpellFightPhasic.EVENT_CAPTAIN_ON_SHIP)
        {
            // Without a friend list, the skills affect only this ship.
            List<AbsWarship> friends = friendList ?? new List<AbsWarship> { this };
            foreach (SpellForPlayer s in spells)
            {
                if (s is DrivingSpell || s.spellInfo == null)
                    continue;
                IEnumerator e = s.UseSpell(this, friends, new List<AbsWarship>());
                // Drains the enumerator at once, so every step runs in this call and any yielded
                // values are ignored.
                while (e.MoveNext()) { }
            }
        }
        else if (phasic == SpellFightPhasic.EVENT_SHIP_ENTER_FIGHT_SCENE)
        {
            // Clears per-fight state left over from an earlier fight.
            readySpell = null;
            IsAttack = false;
            IsBeAttack = false;
            foreach (SpellForPlayer s in spells)
            {
                // Picks the first charged skill in GetAllSpell's order, where captain skills come
                // before the ship's own. If there is none, spell stays unchanged.
                if (s is DrivingSpell)
                {
                    spell = s;
                    break;
                }
            }
        }
    }

    public List<SpellForPlayer> GetAllSpell()
    {
        List<SpellForPlayer> list = new List<SpellForPlayer>();
        if (captain != null)
        {
            foreach (SpellForPlayer s in captain.GetEquipSpellList())
            {
                // Each call stamps the captain's current promotion level onto every equipped
                // skill.
                s.captainPrometLv = captain.promotionStarlv;
                list.Add(s);
            }
        }
        // The ship's own skill goes last and is skipped if the captain list already holds it.
        if (spell != null && !list.Contains(spell))
            list.Add(spell);
        return list;
    }

    public int CompareTo(AbsWarship other)
    {
        // A null comparand sorts after this ship.
        if (other == null)
            return -1;
        switch (sortType)
        {
            case SortType.PosInTeam:
                return posInTeam.CompareTo(other.posInTeam);
            case SortType.Hp:
                return GetFightProperty().hp.CompareTo(other.GetFightProperty().hp);
            default:
                // The operands are reversed, so higher fight power comes first, while PosInTeam
                // and Hp sort ascending.
                return other.fightPower.CompareTo(fightPower);
        }
    }

    protected BattleController GetBattleController()
    {
        // Returns null outside a game session, and callers then skip their battle-specific steps.
        if (GameManager.GetInstance() == null || GameManager.GetInstance().GetPlayer() == null)
            return null;
        return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
    }
}
