/// <summary>
/// Holds one arena rival entry, as the search and ranking replies deliver it.
/// </summary>
public class ArenaPlayerInfo
{
	public int playerId;
	public byte playerIcon;
	public byte playerLevel;
	public int playerRanking;
	public int playerFightPower;
	public string playerName;
	public string playerAllianceName;
}
