/*
 * Holds the player's profile values, currency counters and a registry with one IHandler per
 * HandlerType. InitHandlers builds the whole registry and then calls Init on each handler, while
 * SetControllerList swaps in a prepared set instead. Other classes reach a handler through
 * GetHandler. A second map holds function open/closed states that the server fills through
 * SetOpenFunctionState. Currency counters are read and written by a byte type code mapped onto the
 * named fields.
 */
using System.Collections.Generic;

/// <summary>
/// The logged-in player (or a bare one built for an enemy fight): its own values and one handler
/// per HandlerType.
/// </summary>
public class Player
{
    public uint id;
    public string name = string.Empty;
    public byte level;
    public int LastExp;
    public byte iconId;
    public int vipLevel;
    public int fightPower;
    public int arenaRanking;
    public int playerMilitaryRank;

    /// <summary>
    /// One int per currency. The two currency methods below map type codes onto these fields;
    /// Energy and MaxEnergy are not reachable through them.
    /// </summary>
    public int Diamond;
    public int gold;
    public int Iron;
    public int Oil;
    public int ColorMetal;
    public int PartsSpare;
    public int prestige;
    public int pvpPoint;
    public int guildPoint;
    public int captainPoint;
    public int unionOil;
    public int Energy;
    public int MaxEnergy;

    /// <summary>
    /// Keyed by HandlerType. A later entry for the same type replaces the earlier one.
    /// </summary>
    private Dictionary<HandlerType, IHandler> handlers = new Dictionary<HandlerType, IHandler>();
    /// <summary>
    /// Filled only through SetOpenFunctionState; a missing key reads as Close.
    /// </summary>
    private Dictionary<FunctionShieldType, FunctionShieldState> functionStates = new Dictionary<FunctionShieldType, FunctionShieldState>();

    public string icon
    {
        // An iconId of 3 gives the sprite name "icon3".
        get { return "icon" + iconId; }
    }

    /// <summary>
    /// Creates every handler first, then inits them, so an Init may look up another handler.
    /// </summary>
    public void InitHandlers()
    {
        // Clearing first means a second call rebuilds every handler rather than mixing old ones
        // with new ones.
        handlers.Clear();
        Add(HandlerType.WARSHIP, new WarshipController(this));
        Add(HandlerType.CURRENCY, new CurrencyController());
        Add(HandlerType.BATTLE, new BattleController(this));
        Add(HandlerType.Officer, new OfficerHandler());
        Add(HandlerType.ShipBluePrints, new ShipBluePrintsController());
        Add(HandlerType.School, new SchoolHandler());
        Add(HandlerType.ShipHouse, new ShipHouseController());
        Add(HandlerType.CHAT, new ChatController());
        Add(HandlerType.MAIL, new MailController());
        Add(HandlerType.Shop, new ShopController());
        Add(HandlerType.Prop, new PropController());
        Add(HandlerType.BUILDING, new ConstructionController());
        Add(HandlerType.Friend, new FriendController());
        Add(HandlerType.GUIDE, new GuideController());
        Add(HandlerType.GUANKA, new GuankaController());
        Add(HandlerType.PLOT, new PlotController());
        Add(HandlerType.Backpack, new BackpackController(this));
        Add(HandlerType.Arena, new ArenaController());
        Add(HandlerType.Sailor, new SailorController());
        Add(HandlerType.Institute, new InstituteController());
        Add(HandlerType.ACTIVITY, new ActivityController());
        Add(HandlerType.CLIMBING_TOWER, new ClimbingController());
        Add(HandlerType.ChongZhi, new ChongZhiController());
        Add(HandlerType.Guild, new GuildController());
        Add(HandlerType.LIMIT_ACTIVITY, new LimitActivityController());
        Add(HandlerType.Rank, new RankController());
        Add(HandlerType.MILITARY_RANK, new MilitaryRankController());
        Add(HandlerType.WorldBoss, new WorldBossController());
        Add(HandlerType.Fund, new FundController());
        Add(HandlerType.ArtBook, new ArtBookController());
        Add(HandlerType.ShipFactory, new ShipFactoryController());
        Add(HandlerType.ShopNew, new ShopNewController());
        Add(HandlerType.VIP, new VipController());
        Add(HandlerType.LimitCaptain, new LimitCaptainController());
        Add(HandlerType.ChampionGame, new ChampionGameController());
        Add(HandlerType.ResourceGuanka, new ResourceGuankaController());
        Add(HandlerType.GuildGuanka, new GuildGuankaController());
        Add(HandlerType.Medal, new MedalController());
        Add(HandlerType.CrossServerWar, new CrossServerWarController());
        Add(HandlerType.GmOnline, new GmOnLineContoller());
        Add(HandlerType.ActiveRreward, new ActiveRrewardController());
        Add(HandlerType.CrossNationUnionWar, new CrossNationUnionWarController());
        Add(HandlerType.ShareMission, new ShareMissionController());
        // The loop runs over a copy of the values, so the registry may change during an Init
        // without breaking the enumeration. A handler placed into the registry during the loop is
        // not inited by it.
        foreach (IHandler handler in new List<IHandler>(handlers.Values))
        {
            handler.Init(this);
        }
    }

    private void Add(HandlerType type, IHandler handler)
    {
        // Indexer assignment rather than Dictionary.Add, so a repeated type overwrites the old
        // handler instead of throwing.
        handlers[type] = handler;
    }

    /// <summary>
    /// Replaces the handlers with the given ones, already inited, each under its own type.
    /// </summary>
    public void SetControllerList(List<IHandler> list)
    {
        // Handlers missing from the list are dropped, and none of the given ones is inited here.
        handlers.Clear();
        foreach (IHandler handler in list)
        {
            // If two handlers report the same type, only the later one in the list is kept.
            handlers[handler.GetHanderType()] = handler;
        }
    }

    /// <summary>
    /// Returns null for a type this player holds no handler for.
    /// </summary>
    public IHandler GetHandler(HandlerType type)
    {
        IHandler handler;
        // TryGetValue leaves handler null for a missing key, so the lookup does not throw.
        handlers.TryGetValue(type, out handler);
        return handler;
    }

    /// <summary>
    /// True once every handler has finished its own loading.
    /// </summary>
    public bool IsHandlersEnd()
    {
        // An empty registry counts as finished, so this returns true before InitHandlers and after
        // Clear.
        foreach (IHandler handler in handlers.Values)
        {
            if (!handler.IsEnd())
            {
                return false;
            }
        }
        return true;
    }

    public void Clear()
    {
        // Only the two maps are emptied; the profile fields and currency counters keep their
        // values.
        handlers.Clear();
        functionStates.Clear();
    }

    /// <summary>
    /// A function the server never named stays closed.
    /// </summary>
    public FunctionShieldState GetOpenFunctionState(FunctionShieldType type)
    {
        FunctionShieldState state;
        if (functionStates.TryGetValue(type, out state))
        {
            return state;
        }
        return FunctionShieldState.Close;
    }

    public void SetOpenFunctionState(FunctionShieldType type, FunctionShieldState state)
    {
        functionStates[type] = state;
    }

    public int GetCurrentCurrencyNum(byte type)
    {
        // The byte is cast to the enum, and a code with no case here returns 0.
        switch ((Currency.CURRENCY_TYPE)type)
        {
            case Currency.CURRENCY_TYPE.DIAMOND: return Diamond;
            case Currency.CURRENCY_TYPE.GOLD: return gold;
            case Currency.CURRENCY_TYPE.STEEL: return Iron;
            case Currency.CURRENCY_TYPE.OIL: return Oil;
            case Currency.CURRENCY_TYPE.COLORMETAL: return ColorMetal;
            case Currency.CURRENCY_TYPE.PRECISIONPART: return PartsSpare;
            case Currency.CURRENCY_TYPE.PRESTIGE: return prestige;
            case Currency.CURRENCY_TYPE.PVP_POINT: return pvpPoint;
            case Currency.CURRENCY_TYPE.GUILD_POINT: return guildPoint;
            case Currency.CURRENCY_TYPE.CAPTAIN_POINT: return captainPoint;
            case Currency.CURRENCY_TYPE.UNION_OIL: return unionOil;
            default: return 0;
        }
    }

    public void SetCurrentCurrencyNum(byte type, int num)
    {
        // A code with no case is silently dropped, so unknown types from the server change
        // nothing.
        switch ((Currency.CURRENCY_TYPE)type)
        {
            case Currency.CURRENCY_TYPE.DIAMOND: Diamond = num; break;
            case Currency.CURRENCY_TYPE.GOLD: gold = num; break;
            case Currency.CURRENCY_TYPE.STEEL: Iron = num; break;
            case Currency.CURRENCY_TYPE.OIL: Oil = num; break;
            case Currency.CURRENCY_TYPE.COLORMETAL: ColorMetal = num; break;
            case Currency.CURRENCY_TYPE.PRECISIONPART: PartsSpare = num; break;
            case Currency.CURRENCY_TYPE.PRESTIGE: prestige = num; break;
            case Currency.CURRENCY_TYPE.PVP_POINT: pvpPoint = num; break;
            case Currency.CURRENCY_TYPE.GUILD_POINT: guildPoint = num; break;
            case Currency.CURRENCY_TYPE.CAPTAIN_POINT: captainPoint = num; break;
            case Currency.CURRENCY_TYPE.UNION_OIL: unionOil = num; break;
        }
    }

    public string ToChineseK(long num)
    {
        return Currency.ToChineseK(num);
    }
}
