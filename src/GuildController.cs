using System.Collections.Generic;

/// <summary>
/// The player's guild: the guild itself (null once the server says the player has none), the
/// pending join requests, the technology being contributed to and the guild war state.
/// </summary>
public class GuildController : IHandler
{
    private bool isInitFinish = false;

    public Guild MyGuild;
    public List<GuildPlayer> ApplyList = new List<GuildPlayer>();
    public GuildTechnologyData CurTecData;
    public GuildWarManager guildWarManager = new GuildWarManager();

    public HandlerType GetHanderType()
    {
        return HandlerType.Guild;
    }

    public void Init(Player oPlayer)
    {
        MyGuild = new Guild();
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    public void OnCreateGuild(Guild guild)
    {
        MyGuild = guild;
        ApplyList.Clear();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnContribution(int tecId, int nowNum, int currencyType, int times)
    {
        if (MyGuild == null)
        {
            return;
        }
        GuildTechnologyData data = MyGuild.SetTecData(tecId, nowNum);
        if (data != null)
        {
            CurTecData = data;
        }
        MyGuild.SetConData(currencyType, times);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// The president hands over to playerId and becomes vice president.
    /// </summary>
    public void OnSetGuilder(int playerId)
    {
        if (MyGuild == null)
        {
            return;
        }
        foreach (GuildPlayer p in MyGuild.GetPlayerList())
        {
            if (p.id == playerId)
            {
                p.Position = GuildPosition.President;
                MyGuild.PresidentName = p.Name;
            }
            else if (p.Position == GuildPosition.President)
            {
                p.Position = GuildPosition.VicePresident;
            }
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
