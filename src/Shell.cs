/*
 * Moves a pooled shell toward its target every frame while the battle is running. On arrival, the
 * target receives the shell once, and the shell goes back to the bullet controller. SetShell
 * clears the per-shot flags and the target, so a reused shell starts fresh. The fight stats come
 * from the artillery table by info id, or from SetFightProperty.
 */
using UnityEngine;

/// <summary>
/// A shell in flight from ship to target; on arrival the target takes it (hit or miss) and the
/// shell goes back to its pool.
/// </summary>
public class Shell : MonoBehaviour
{
    public WarShip ship;
    public WarShip target;
    public bool isDamage;
    public bool isSpellBall;
    public bool IsCrit;
    public int infoId;
    private Vector3 speed;
    private FightProperty fightProperty = new FightProperty();

    public void SetShell(Vector3 speed)
    {
        // The target is cleared here, so the shell stays still until a caller assigns one.
        this.speed = speed;
        isDamage = false;
        isSpellBall = false;
        IsCrit = false;
        target = null;
    }

    public void SetInfoId(int id)
    {
        infoId = id;
        ShellData data = ArtilleryPool.GetInfo(id);
        if (data != null && data.GetFightProperty() != null)
            fightProperty = data.GetFightProperty().Clone();
    }

    public void SetFightProperty(FightProperty property)
    {
        // Stored without copying, so later changes to property affect this shell.
        fightProperty = property;
    }

    public FightProperty GetFightProperty()
    {
        return fightProperty;
    }

    void Update()
    {
        // Nothing moves outside the Battle state, so shells pause in place and resume later.
        if (target == null || isDamage || BattleController.gameState != FightStatus.Battle)
            return;
        // The speed is at least 100 units per second. A speed of magnitude 40 with a frame of 0.02
        // s gives a step of 2 units.
        float step = Mathf.Max(speed.magnitude, 100f) * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, step);
        if (Vector3.Distance(transform.position, target.transform.position) <= 0.01f)
        {
            // The flag is set before the damage call, so the hit is applied only once even if more
            // frames run.
            isDamage = true;
            target.OnReceiveDamage(this, false);
            BulletController.Instance.Destroy(gameObject);
        }
    }
}
