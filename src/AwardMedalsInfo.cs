/// <summary>
/// Plain data record: id, needed currency type and amount, prestige and name.
/// </summary>
public class AwardMedalsInfo
{
    public byte id;
    public byte needCurrencyTypeId;
    public int needCurrencyNum;
    public int awardPrestige;
    public string name;
}
