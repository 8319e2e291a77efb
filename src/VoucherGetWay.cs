/// <summary>
/// Ways of earning score-shop vouchers, as the server numbers them.
/// </summary>
public enum VoucherGetWay : byte
{
    None = 0,
    Recharge = 1,
    ConsumeDiamond = 2,
    Login = 3,
    Guanka = 4,
    Arena = 5,
}
