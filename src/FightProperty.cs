using UnityEngine;

/// <summary>
/// The fight values of a ship, a unit or a shell. hp is the current health, hpVolume the maximum;
/// reductionPercent is in hundredths of a percent.
/// </summary>
public class FightProperty
{
    public float hp;
    public float hpVolume;
    public float atk;
    public float hit;
    public float atkSpeed;
    public float speed;
    public float range;
    public float dodge;
    public float crit;
    public float resistCrit;
    public float reduction;
    public float reductionPercent;
    public float critHurt;
    public int fightPower;

    public FightProperty Clone()
    {
        return (FightProperty)MemberwiseClone();
    }

    public void Add(FightProperty other, float sign = 1f)
    {
        if (other == null)
            return;
        hp += other.hp * sign;
        hpVolume += other.hpVolume * sign;
        atk += other.atk * sign;
        hit += other.hit * sign;
        atkSpeed += other.atkSpeed * sign;
        speed += other.speed * sign;
        range += other.range * sign;
        dodge += other.dodge * sign;
        crit += other.crit * sign;
        resistCrit += other.resistCrit * sign;
        reduction += other.reduction * sign;
        reductionPercent += other.reductionPercent * sign;
        critHurt += other.critHurt * sign;
    }

    /// <summary>
    /// Adds these values to what buffs have given the sprite; the caller re-reads the ship's
    /// properties afterwards.
    /// </summary>
    public void AddToSprite(MySprite sprite)
    {
        if (sprite == null)
            return;
        if (sprite.buffAddFightProperty == null)
            sprite.buffAddFightProperty = new FightProperty();
        sprite.buffAddFightProperty.Add(this);
        // A buff that fires later in the fight (its condition now holds) shows in the ship's values at once.
        AbsWarship ship = sprite as AbsWarship;
        if (ship != null)
            ship.ReSetFightProperty();
    }

    public void RemoveFromSprite(MySprite sprite)
    {
        if (sprite == null || sprite.buffAddFightProperty == null)
            return;
        sprite.buffAddFightProperty.Add(this, -1f);
    }

    public static string GetFightProrertyName(FightPropertyType type)
    {
        switch (type)
        {
            case FightPropertyType.hp: return "HP";
            case FightPropertyType.healthVolume: return "Durability";
            case FightPropertyType.atk: return "Attack";
            case FightPropertyType.hit: return "Hit";
            case FightPropertyType.atkSpeed: return "Attack speed";
            case FightPropertyType.speed: return "Speed";
            case FightPropertyType.range: return "Range";
            case FightPropertyType.dodge: return "Dodge";
            case FightPropertyType.crit: return "Crit";
            case FightPropertyType.resistCrit: return "Resist crit";
            case FightPropertyType.reduction: return "Damage reduction";
            case FightPropertyType.reductionPercent: return "Damage reduction %";
            case FightPropertyType.critHurt: return "Crit damage";
        }
        return type.ToString();
    }
}
