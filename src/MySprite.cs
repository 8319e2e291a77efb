/// <summary>
/// Something that fights and carries buffs (a ship): its values with and without the buffs.
/// </summary>
public abstract class MySprite
{
    public int id;
    public FightBuffController fightBuffController;
    // What the buffs on it add to its own values.
    public FightProperty buffAddFightProperty = new FightProperty();

    public abstract FightProperty GetFightProperty();

    public abstract FightProperty GetInfoFightProperty();

    public abstract void HealHealth(float value);
}
