using System.Collections;
using UnityEngine;

/// <summary>
/// One gun of a warship: its aiming axes, and the scale and position that CannonPool's table keeps.
/// It fires shells at its ship's target, and a skill's shells on demand.
/// </summary>
public class Cannon : MonoBehaviour
{
    public ArtilleryType cannonType;
    public Vector3 leftSightAxis = Vector3.left;
    public Vector3 righSightAxis = Vector3.right;
    public bool needBase;
    public float radius = 1f;
    public GameObject newCannon;
    public GameObject cannonBase;
    [HideInInspector]
    public WarShip belongTo;
    public string shellModel = "cannonBall4_big";

    private Shell NewShell(WarShip target, float atk)
    {
        string model = belongTo.team == FightCamp.Self ? shellModel : shellModel + "_enemy";
        Shell shell = BulletController.Instance.GetBullet(model, transform.position, (target.transform.position - transform.position).normalized * 100f);
        shell.ship = belongTo;
        shell.target = target;
        FightProperty fp = new FightProperty();
        fp.atk = atk;
        shell.SetFightProperty(fp);
        return shell;
    }

    /// <summary>
    /// A normal shot: the ship's attack shared among its main guns; a crit multiplies it.
    /// </summary>
    public Shell Fire(WarShip target)
    {
        AbsWarship data = belongTo.shipData;
        FightProperty fp = data.GetFightProperty();
        float atk = fp.atk / data.GetMainCannonAndPosCount();
        AbsWarship enemy = target.shipData;
        float critChance = Mathf.Clamp01((fp.crit - (enemy != null ? enemy.GetFightProperty().resistCrit : 0)) / 10000f);
        bool crit = Random.Range(0f, 1f) < critChance;
        if (crit)
            atk *= 1.5f + fp.critHurt / 10000f;
        Shell shell = NewShell(target, atk);
        shell.IsCrit = crit;
        return shell;
    }

    /// <summary>
    /// A skill's volley: shellNum shells of atk each, interval seconds apart; ends when the last one
    /// has landed.
    /// </summary>
    public IEnumerator SpellFireShell(WarShip target, float atk, int shellNum, float interval, bool isSpellView)
    {
        if (target == null || belongTo == null)
            yield break;
        Shell last = null;
        for (int i = 0; i < shellNum; i++)
        {
            last = NewShell(target, atk);
            last.isSpellBall = true;
            if (i < shellNum - 1)
                yield return new WaitForSeconds(interval);
        }
        while (last != null && !last.isDamage && last.target != null)
            yield return null;
    }
}
