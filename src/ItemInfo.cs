/// <summary>
/// Plain item configuration record with no behaviour of its own.
/// </summary>
public class ItemInfo
{

	public int id;
	public int type;
	public string name;
	public float CDtime;
	public int MaxUseNum;
	public int effectId;

	public int MaxHaveNum;

	public string GuankaIds;
}
