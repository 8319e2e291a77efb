/// <summary>
/// The six sailor bonuses the server sends as ushorts.
/// </summary>
public class SailorProperty
{
    public ushort atk;
    public ushort hpVolume;
    public ushort hit;
    public ushort dodge;
    public ushort crit;
    public ushort resistCrit;

    public void Add(SailorProperty other)
    {
        atk += other.atk;
        hpVolume += other.hpVolume;
        hit += other.hit;
        dodge += other.dodge;
        crit += other.crit;
        resistCrit += other.resistCrit;
    }
}
