/*
 * Fills the result screen from the ship factory controller's fightResult: entry 114 of
 * Config.ConfigString when isWin is set, entry 115 otherwise, and one line per reward as name x
 * count. The exit button goes through ReturnBack, which hands control to the battle controller's
 * ChangeScene instead of the usual panel back action.
 */
using System.Collections;
using System.Text;

/// <summary>
/// Result screen after a ship factory fight: won or lost, and what it brought; its exit leaves the battle.
/// </summary>
public class FactoryFightBalancePanel : BasePanel
{
    public UILabel labResult;
    public UILabel labRewards;

    public override IEnumerator Init()
    {
        ArenaPanel.Button(gameObject, "BtnExit").onClick = go => ReturnBack();
        return base.Init();
    }

    public override void Refresh()
    {
        base.Refresh();
        FactoryFightResult result = shipFactoryController.fightResult;
        labResult.text = result.isWin ? Config.ConfigString[114] : Config.ConfigString[115];
        StringBuilder sb = new StringBuilder();
        foreach (RewardData reward in result.rewardList)
        {
            sb.Append(reward.GetRewardName()).Append(" x").Append(reward.rewardCount).Append('\n');
        }
        // Trimming drops the newline after the last reward, and an empty list leaves the label
        // empty.
        labRewards.text = sb.ToString().TrimEnd('\n');
    }

    public override void ReturnBack()
    {
        (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController).ChangeScene();
    }

    private ShipFactoryController shipFactoryController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController; }
    }
}
