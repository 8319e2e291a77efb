/// <summary>
/// One row of Data/cannonBall: a shell, the model its pool is named after, its flight speed and
/// the fight values it carries.
/// </summary>
public class ShellData
{
    public int id;
    public string model;
    public float speed = 100f;
    private FightProperty fightProperty = new FightProperty();

    public void SetFightProperty(FightProperty property)
    {
        fightProperty = property;
    }

    public FightProperty GetFightProperty()
    {
        return fightProperty;
    }
}
