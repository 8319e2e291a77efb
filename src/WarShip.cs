using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A warship in the scene, with its guns in the order that CannonPool's table numbers them. In a
/// battle it closes on the nearest enemy, fires its guns at it in range, takes the shells that reach
/// it and casts its captain's skill when its rage is full.
/// </summary>
public class WarShip : MonoBehaviour
{
    public Cannon[] cannons = new Cannon[0];
    public AbsWarship shipData;
    public FightCamp team;
    public bool IsUseSpell;
    public bool isCommaderShip;
    public WarShip hitTarget;
    public Vector3 externts = new Vector3(10, 10, 30);
    public HealthText bloodText;
    public HUDNumText bloodNumText;
    public FightShipItem fightShipItem;
    public FightBeAimItem fightBeAimItem;
    private float nextFireTime;
    private bool sunk;
    private WarShip lastAttacker;

    /// <summary>Floating numbers over the ship (health gained, rage).</summary>
    public class HealthText : MonoBehaviour
    {
        public string lastText;
        public void Add(int value, Color color, float stayDuration)
        {
            lastText = (value > 0 ? "+" : "") + value;
        }
    }

    /// <summary>The ship's card in the fight panel; shows the skill it charges.</summary>
    public class FightShipItem : MonoBehaviour
    {
        public UILabel spellLabel;
        public void ShowReadSpell(string name)
        {
            if (spellLabel != null) spellLabel.text = name;
        }
        public void ClearReadSpell()
        {
            if (spellLabel != null) spellLabel.text = string.Empty;
        }
    }

    /// <summary>The mark shown over a ship that a skill aims at.</summary>
    public class FightBeAimItem : MonoBehaviour
    {
        public bool aimed;
        public void BeAim()
        {
            aimed = true;
        }
    }

    // A fleet's lists hold the ships' data while the scene holds their WarShips: the two are equal
    // when the WarShip shows that ship.
    public static bool operator ==(AbsWarship data, WarShip ship)
    {
        return (object)data != null && (object)ship != null && ReferenceEquals(ship.shipData, data);
    }

    public static bool operator !=(AbsWarship data, WarShip ship)
    {
        return !(data == ship);
    }

    public bool isAlive
    {
        get { return shipData != null && !shipData.isDead; }
    }

    private BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    private float FireInterval
    {
        get { return 2f * 100f / (100f + Mathf.Max(0, shipData.GetFightProperty().atkSpeed)); }
    }

    public List<Cannon> GetMainCannon()
    {
        List<Cannon> list = new List<Cannon>();
        foreach (Cannon c in cannons)
        {
            if (c != null && c.cannonType == ArtilleryType.Main)
                list.Add(c);
        }
        return list;
    }

    public void ReSetCannonTime()
    {
        nextFireTime = Time.time + (shipData != null ? FireInterval : 2f);
    }

    public bool IsInAttackRange(WarShip other)
    {
        if (other == null || shipData == null)
            return false;
        float range = shipData.GetFightProperty().range;
        return range <= 0 || Vector3.Distance(transform.position, other.transform.position) <= range;
    }

    public List<WarShip> GetEnemyByAttackRange()
    {
        return InRange(ShipController.Instance.GetShips(team == FightCamp.Self ? FightCamp.Enemy : FightCamp.Self));
    }

    public List<WarShip> GetFriendByAttackRange()
    {
        List<WarShip> list = InRange(ShipController.Instance.GetShips(team));
        list.Remove(this);
        return list;
    }

    private List<WarShip> InRange(List<WarShip> ships)
    {
        List<WarShip> list = new List<WarShip>();
        foreach (WarShip s in ships)
        {
            if (s != null && s.isAlive && IsInAttackRange(s))
                list.Add(s);
        }
        return list;
    }

    void Update()
    {
        if (BattleController.gameState != FightStatus.Battle || !isAlive)
            return;
        // The buffs' trigger conditions are checked again as the fight goes on.
        shipData.fightBuffController.UpdateBalace();
        if (IsUseSpell || !battleController.isCanFire)
            return;
        hitTarget = ShipController.Instance.GetNearestEnemy(this);
        if (hitTarget == null)
            return;
        if (!IsInAttackRange(hitTarget))
        {
            float speed = Mathf.Max(shipData.GetFightProperty().speed, 10f);
            transform.position = Vector3.MoveTowards(transform.position, hitTarget.transform.position, speed * Time.deltaTime);
            return;
        }
        if (Time.time >= nextFireTime)
        {
            foreach (Cannon c in GetMainCannon())
                c.Fire(hitTarget);
            shipData.IsAttack = true;
            ReSetCannonTime();
        }
        if (shipData.rageValue >= AbsWarship.MaxRage && shipData.spell is DrivingSpell)
            CastSpell();
    }

    public void CastSpell()
    {
        shipData.rageValue = 0;
        Debug.Log("Skill: " + shipData.shipName + " - " + shipData.spell.spellInfo.name);
        FightCorps mine = team == FightCamp.Self ? battleController.selfFightCorps : battleController.enemyFightCorps;
        StartCoroutine(shipData.spell.UseSpell(shipData, mine.GetShipList(), mine.GetEnemyFightCorps().GetShipList()));
    }

    /// <summary>
    /// A shell reaches the ship: a plain shell may miss (the ship's dodge against the shooter's hit);
    /// a skill's shell or a buff's damage always lands.
    /// </summary>
    public void OnReceiveDamage(Shell shell, bool isBuff)
    {
        if (!isAlive || shell == null)
            return;
        if (!isBuff && !shell.isSpellBall && shell.ship != null && shell.ship.shipData != null)
        {
            float miss = (shipData.GetFightProperty().dodge - shell.ship.shipData.GetFightProperty().hit) / 10000f;
            if (Random.Range(0f, 1f) < Mathf.Clamp(miss, 0f, 0.9f))
                return;
        }
        shipData.IsBeAttack = true;
        if (shell.ship != null)
            shell.ship.shipData.AddRageValue(10f);
        lastAttacker = shell.ship;
        shipData.GetWarshipComponent().BeAttack(shell);
    }

    /// <summary>
    /// Called after each change of health; the first time it finds the ship dead, the ship sinks.
    /// </summary>
    public void UpdateState(float damage)
    {
        if (shipData != null && shipData.isDead && !sunk)
        {
            sunk = true;
            ShipController.Instance.OnShipSunk(this, lastAttacker);
            gameObject.SetActive(false);
        }
    }
}
