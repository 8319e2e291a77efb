using System.Collections.Generic;

/// <summary>
/// The player's stages: those opened so far in order (MapList), the stars won on each, the stage
/// being fought and a newly opened scene to show on the world map.
/// </summary>
public class GuankaController : IHandler
{
    private Player player;
    public List<GuankaInfo> MapList = new List<GuankaInfo>();
    public GuankaInfo CurrentMapInfo;
    public GuankaInfo newSceneInfo;
    public bool NeedShowWorldMap;
    public byte StarNum;
    public int captainExp;
    private Dictionary<int, byte> stars = new Dictionary<int, byte>();

    public HandlerType GetHanderType()
    {
        return HandlerType.GUANKA;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    public void OpenGuanka(int id, byte star)
    {
        GuankaInfo info = GuankaPool.GetInstance().GetGuankaInfo(id);
        if (info == null)
            return;
        if (!MapList.Contains(info))
            MapList.Add(info);
        byte old;
        if (!stars.TryGetValue(id, out old) || star > old)
            stars[id] = star;
    }

    public void SelectGuanka(int id)
    {
        CurrentMapInfo = GuankaPool.GetInstance().GetGuankaInfo(id);
    }

    /// <summary>
    /// Fights the stage: the battle builds the enemy fleet from its table row.
    /// </summary>
    public void StartGuanka(int id)
    {
        SelectGuanka(id);
        if (CurrentMapInfo == null)
            return;
        BattleController battle = player.GetHandler(HandlerType.BATTLE) as BattleController;
        battle.battleMode = BattleMode.GUANKA;
        battle.StartBattle();
    }

    public byte GetGuankaStar(int id)
    {
        byte star;
        stars.TryGetValue(id, out star);
        return star;
    }

    /// <summary>
    /// Stars won over all stages.
    /// </summary>
    public int GetGuankaStar()
    {
        int sum = 0;
        foreach (byte s in stars.Values)
            sum += s;
        return sum;
    }

    public List<Officer> GetCaptainForGuanka(int id)
    {
        List<Officer> list = new List<Officer>();
        OfficerHandler handler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        if (handler == null)
            return list;
        foreach (int infoId in GuankaPool.GetInstance().GetEnemyCaptain(id))
            list.Add(handler.NewOfficer(0, infoId));
        return list;
    }
}
