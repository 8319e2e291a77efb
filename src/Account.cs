/// <summary>
/// Plain mutable record of a user's profile, location and GM flag; every field starts at zero or
/// empty, except the coordinates, which start as the string "0".
/// </summary>
public class Account
{
	public uint id = 0;
	public string name = string.Empty;
	public string imgUrl = string.Empty;
	public string imgUrlbackup = string.Empty;
	public int partner_id = 0;
	public string birth = string.Empty;
	public int gender = 0; //  '1'男 女'2' 性别
	public string region = string.Empty;//地区
	public string sign = string.Empty;//签名或者叫特征码
	public string latitude = "0";
	public string longitude = "0";
        public byte isGM = 0;
	public Account()
	{
	}
}
