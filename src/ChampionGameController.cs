using System.Collections.Generic;

/// <summary>
/// The champion game: the player's team and the current opponent's (health carried between fights),
/// the stat bonuses that may be bought for the team, and the rewards of the last box opened.
/// </summary>
public class ChampionGameController : IHandler
{
    private Player player;
    public FightTeam myChampionGameTeam = new FightTeam();
    public FightTeam enemyChampionGameTeam = new FightTeam();
    public List<BuffVauleData> addBuffVauleList = new List<BuffVauleData>();
    public List<object> rewardList = new List<object>();

    public HandlerType GetHanderType()
    {
        return HandlerType.ChampionGame;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    public void EnterChampionGame()
    {
        ChampionGameAction.GetInstance().ApplyEnter();
    }

    public void FightEnd(bool isWin)
    {
        ChampionGameAction.GetInstance().ApplyFightEnd(isWin, myChampionGameTeam);
    }

    public BuffVauleData GetBuff(byte index)
    {
        return addBuffVauleList.Find(b => b.index == index);
    }
}
