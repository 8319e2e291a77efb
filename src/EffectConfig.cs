/// <summary>
/// Names of the particle effects under Prefabs/ParticleEffect/.
/// </summary>
public class EffectConfig
{
    /// <summary>
    /// Each value is a prefab name that EffectController.Play appends to Prefabs/ParticleEffect/. A
    /// name with no prefab there still plays, as an empty object of that name that carries only the
    /// self-removing component.
    /// </summary>
    public const string ASpeed_up_01 = "ASpeed_up_01";
    public const string ASpeed_up_02 = "ASpeed_up_02";
    public const string ASpeed_up_03 = "ASpeed_up_03";
    public const string Attack_up_01 = "Attack_up_01";
    public const string Attack_up_02 = "Attack_up_02";
    public const string Attack_up_03 = "Attack_up_03";
    public const string Attack_down_01 = "Attack_down_01";
    public const string Attack_down_02 = "Attack_down_02";
    public const string Attack_down_03 = "Attack_down_03";
    public const string AngerExplosion_01 = "AngerExplosion_01";
    public const string BuildingSmoke = "BuildingSmoke";
    public const string Shield_01 = "Shield_01";
    public const string Spanner = "Spanner";
    public const string Spray_01 = "Spray_01";
    public const string Spray_02 = "Spray_02";
    public const string Stuck_01 = "Stuck_01";
}
