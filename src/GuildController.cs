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

    /// <summary>
    /// Accepting or refusing join requests takes a vice president or the president.
    /// </summary>
    public const GuildPosition ApplyRight = GuildPosition.VicePresident;

    /// <summary>
    /// The player's own position, found by id among the members; Normal outside a guild.
    /// </summary>
    public GuildPosition MyPosition
    {
        get
        {
            int myId = (int)GameManager.GetInstance().GetPlayer().id;
            if (MyGuild != null)
            {
                foreach (GuildPlayer p in MyGuild.GetPlayerList())
                {
                    if (p.id == myId)
                    {
                        return p.Position;
                    }
                }
            }
            return GuildPosition.Normal;
        }
    }

    public bool HasGuild()
    {
        return MyGuild != null && MyGuild.id != 0;
    }

    public void OnGuildInfo(Guild guild)
    {
        MyGuild = guild;
        if (guild != null)
        {
            guild.NowNumber = guild.GetPlayerList().Count;
            foreach (GuildPlayer p in guild.GetPlayerList())
            {
                if (p.Position == GuildPosition.President)
                {
                    guild.PresidentName = p.Name;
                }
            }
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyList(List<GuildPlayer> list)
    {
        ApplyList.Clear();
        ApplyList.AddRange(list);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// The guilds a player without one can ask to join.
    /// </summary>
    public List<Guild> GuildList = new List<Guild>();

    public void OnGuildList(List<Guild> list)
    {
        GuildList = list;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Asks to join a guild that is neither full nor already asked; false when nothing is sent.
    /// </summary>
    public bool ApplyJoin(Guild guild)
    {
        if (HasGuild() || guild.State != GuildState.NoApply)
        {
            return false;
        }
        GuildAction.GetInstance().ApplyJoin(guild.id);
        return true;
    }

    public void OnApplyJoin(int guildId, GuildState state)
    {
        Guild guild = GuildList.Find(g => g.id == guildId);
        if (guild != null)
        {
            guild.State = state;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Sends the answer to a join request when the player's position allows it; otherwise shows
    /// tip 1635 and sends nothing.
    /// </summary>
    public bool HandleApply(int playerId, bool agree)
    {
        if (!HasGuild() || MyPosition < ApplyRight)
        {
            TipManager.GetInstance().ShowTip(1635);
            return false;
        }
        GuildAction.GetInstance().HandleApply(playerId, (byte)(agree ? 1 : 0));
        return true;
    }

    /// <summary>
    /// The request leaves the list; an accepted player joins the members as a plain member.
    /// </summary>
    public void OnHandleApply(int playerId, bool agree)
    {
        GuildPlayer player = ApplyList.Find(p => p.id == playerId);
        if (player == null)
        {
            return;
        }
        ApplyList.Remove(player);
        if (agree && MyGuild != null)
        {
            player.Position = GuildPosition.Normal;
            MyGuild.GetPlayerList().Add(player);
            MyGuild.NowNumber = MyGuild.GetPlayerList().Count;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// The technology the guild is contributing to, and how often each currency was given today.
    /// </summary>
    public void OnTechnology(int tecId, int nowNum, Dictionary<int, int> timesByType)
    {
        if (MyGuild == null)
        {
            return;
        }
        CurTecData = new GuildTechnologyData();
        CurTecData.InfoId = tecId;
        CurTecData.NowNum = nowNum;
        MyGuild.GetTecList().Clear();
        MyGuild.GetTecList().Add(CurTecData);
        foreach (KeyValuePair<int, int> pair in timesByType)
        {
            MyGuild.SetConData(pair.Key, pair.Value);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
