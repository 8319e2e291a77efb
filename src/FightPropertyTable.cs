/// <summary>
/// Flat additions and percent additions (in hundredths of a percent: 10000 = 100%) to fight values.
/// </summary>
public class FightPropertyTable
{
    /// <summary>
    /// Each flat field pairs with the Percent field after it. CalculateAdditionFightProperty
    /// applies the percent to the matching base value, but reduction and reductionPercent are never
    /// applied to a base.
    /// </summary>
    public float hp;
    public float hpPercent;
    public float hpVolume;
    public float hpVolumePercent;
    public float atk;
    public float atkPercent;
    public float hit;
    public float hitPercent;
    public float atkSpeed;
    public float atkSpeedPercent;
    public float speed;
    public float speedPercent;
    public float range;
    public float rangePercent;
    public float dodge;
    public float dodgePercent;
    public float crit;
    public float critPercent;
    public float resistCrit;
    public float resistCritPercent;
    public float reduction;
    public float reductionPercent;

    /// <summary>
    /// The addition this table gives to a base: flat value plus base times percent. E.g. atk 10,
    /// atkPercent 2000 on a base atk of 100 gives 30.
    /// </summary>
    public FightProperty CalculateAdditionFightProperty(FightProperty baseProperty)
    {
        // A null base is replaced by a new FightProperty, so the percent terms scale its fields
        // instead of throwing.
        FightProperty b = baseProperty ?? new FightProperty();
        FightProperty fp = new FightProperty();
        // Example: hp 0 and hpPercent 5000 on a base hp of 200 gives 100; only the base is scaled,
        // never the flat part.
        fp.hp = hp + b.hp * hpPercent / 10000f;
        fp.hpVolume = hpVolume + b.hpVolume * hpVolumePercent / 10000f;
        fp.atk = atk + b.atk * atkPercent / 10000f;
        fp.hit = hit + b.hit * hitPercent / 10000f;
        fp.atkSpeed = atkSpeed + b.atkSpeed * atkSpeedPercent / 10000f;
        fp.speed = speed + b.speed * speedPercent / 10000f;
        fp.range = range + b.range * rangePercent / 10000f;
        fp.dodge = dodge + b.dodge * dodgePercent / 10000f;
        fp.crit = crit + b.crit * critPercent / 10000f;
        fp.resistCrit = resistCrit + b.resistCrit * resistCritPercent / 10000f;
        // Both reduction fields pass through as the table holds them, so reductionPercent 500
        // comes out as 500 for the caller to interpret.
        fp.reduction = reduction;
        fp.reductionPercent = reductionPercent;
        return fp;
    }

    /// <summary>
    /// Adds every field of other into this table, so percents stack additively: two tables with
    /// atkPercent 1000 merge to 2000, a 20% addition rather than a compounded 21%. A null other
    /// changes nothing.
    /// </summary>
    public void MergeTable(FightPropertyTable other)
    {
        if (other == null)
            return;
        hp += other.hp; hpPercent += other.hpPercent;
        hpVolume += other.hpVolume; hpVolumePercent += other.hpVolumePercent;
        atk += other.atk; atkPercent += other.atkPercent;
        hit += other.hit; hitPercent += other.hitPercent;
        atkSpeed += other.atkSpeed; atkSpeedPercent += other.atkSpeedPercent;
        speed += other.speed; speedPercent += other.speedPercent;
        range += other.range; rangePercent += other.rangePercent;
        dodge += other.dodge; dodgePercent += other.dodgePercent;
        crit += other.crit; critPercent += other.critPercent;
        resistCrit += other.resistCrit; resistCritPercent += other.resistCritPercent;
        reduction += other.reduction; reductionPercent += other.reductionPercent;
    }
}
