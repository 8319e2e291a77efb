/// <summary>
/// One guild technology: its table row id and the contribution it has gathered.
/// </summary>
public class GuildTechnologyData
{
    public int InfoId;
    public int NowNum;

    public GuildInfo GetInfo { get { return GuildPool.GetInfo(InfoId); } }
}
