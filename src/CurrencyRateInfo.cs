/// <summary>
/// One row of Data/exchange: what a currency is called and how many of it one diamond buys.
/// </summary>
public class CurrencyRateInfo
{
    public byte currencyTypeId;
    public string name;
    public int rate;
}
