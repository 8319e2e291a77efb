/// <summary>
/// Static row for one ship book entry: display strings, the linked warShipId, and a fight property
/// table set through SetFightProperty. warshipInfo is fetched from WarshipPool on each access, and
/// ArtBookController merges GetFightProperty of lit entries.
/// </summary>
public class ShipBookInfo
{
    public ushort id;
    public ushort warShipId;
    public string maxSpeed;
    public string cc;
    public string fullCc;
    public string length;
    public string width;
    public string draft;
    public string power;
    public string endurance;
    public string crewNum;
    public string fighterNum;
    public string weapon;
    public string describe;
    public string explain;
    public string awardWay;
    public FightPropertyTable fightProperty;

    public WarshipInfo warshipInfo
    {
        get { return WarshipPool.GetWarshipInfo(warShipId); }
    }

    public void SetFightProperty(FightPropertyTable property)
    {
        fightProperty = property;
    }

    public FightPropertyTable GetFightProperty()
    {
        return fightProperty;
    }
}
