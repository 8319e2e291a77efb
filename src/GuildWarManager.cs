using Util;

/// <summary>
/// A guild war fight: the player's team and the defender's (health carried between fights). The
/// result goes to the server (43601, reply 43602: the teams after it).
/// </summary>
public class GuildWarManager : IAction
{
    public const ushort FIGHT_END = 43601;
    public const ushort FIGHT_END_REPLY = 43602;
    public FightTeam myGuildWarTeam = new FightTeam();
    public FightTeam enemyGuildWarTeam = new FightTeam();

    public static GuildWarManager GetInstance()
    {
        GuildController guild = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
        return guild != null ? guild.guildWarManager : null;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        if (msgId == FIGHT_END_REPLY)
        {
            myGuildWarTeam.Read(readBytes);
            enemyGuildWarTeam.Read(readBytes);
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
    }

    public void FightEnd(bool isWin)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte((byte)(isWin ? 1 : 0));
        myGuildWarTeam.Write(buffer);
        enemyGuildWarTeam.Write(buffer);
        GameClientNet.NetMsg.SendMsg(FIGHT_END, buffer);
    }
}
