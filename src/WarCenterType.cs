/// <summary>
/// The entries of the war center, in their order on the panel.
/// </summary>
public enum WarCenterType
{
    Arena = 0,
    ShipFactory = 1,
    ClimbingTower = 2,
    WorldBoss = 3,
    ResourceGuanka = 4,
}
