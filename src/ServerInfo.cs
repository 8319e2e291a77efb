/// <summary>
/// A game server of the login server's list.
/// </summary>
public class ServerInfo
{
    public int index;
    public int Logicid;
    public string Logicname = string.Empty;
    public string Logicip = string.Empty;
    public ushort LogicPort;
    public ServerState Status2 = ServerState.LiuChang;
    // The account has a player on this server.
    public bool isHaveRole;
}
