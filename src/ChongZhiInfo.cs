/// <summary>
/// One row of Data/recharge: an entry the player can buy on a platform.
/// </summary>
public class ChongZhiInfo
{
    public int rechargeType;
    public RechargePlatform platform;
    public string fuhao = string.Empty;
    public int money;
    public int dayDiamond;
}
