/// <summary>
/// Plain data for one box help entry: type, icon file name, name, description and quality.
/// </summary>
public class BoxExplainInfo 
{
    public byte type;
   	public string icon;
   	public string name;
   	public string describe;
	// 品质
	public int quality;                      //品质
}
