/*
 * Result screen after a world boss fight. On each refresh it fills damage, rank and per-currency
 * reward labels from what OnEndBattleForBoss stored on the controller. Its exit button and back
 * action both leave through BattleController.ChangeScene.
 */
using UnityEngine;

public class WorldBossFightBalancePanel : BasePanel {

    public UILabel damage;
    public UILabel label_Gold;
    public UILabel label_Oil;
    public UILabel label_Color;
    public UILabel label_Iron;
    public UILabel label_Part;
    public UILabel label_Rank;
    public UILabel label_Sw;

    public UITexture WinTex;

	WorldBossController worldBossController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController;
		}
	}

    void Start()
    {
        // In examine mode, the win texture is replaced from Resources.
        if (AccountControl.isExamineMode)
        {
            WinTex.mainTexture = Resources.Load<Texture>("ShenheTextures/zhandoujiesuan_sl_sh");
        }
    }

    public override System.Collections.IEnumerator Init()
    {
        // What the prefab wired: its exit button.
        ArenaPanel.Button(gameObject, "BtnExit").onClick = go => Exit();
        return base.Init();
    }

    public override void Refresh()
    {
        base.Refresh();
        SetResult();
    }

    public void SetResult()
	{
		damage.text = worldBossController.DamageValue.ToString();
		label_Rank.text = worldBossController.MyRank.ToString();
		// Only rewards that resolve to Currency fill a label. Other reward types and unlisted
		// currencies are skipped, and labels whose currency is absent keep their earlier text.
		for (int i = 0; i < worldBossController.EndBattleRewardList.Count; i++)
		{
			if(worldBossController.EndBattleRewardList[i].GetRewardInfo() is Currency)
			{
				Currency cur = worldBossController.EndBattleRewardList[i].GetRewardInfo() as Currency;
				int num = worldBossController.EndBattleRewardList[i].rewardCount;
				switch(cur.type)
				{
				case Currency.CURRENCY_TYPE.COLORMETAL:
                    label_Color.text = Currency.ToChineseK(num);
					break;
				case Currency.CURRENCY_TYPE.GOLD:
                    label_Gold.text = Currency.ToChineseK(num); 
					break;
				case Currency.CURRENCY_TYPE.OIL:
                    label_Oil.text = Currency.ToChineseK(num); 
					break;
				case Currency.CURRENCY_TYPE.PRECISIONPART:
                    label_Part.text = Currency.ToChineseK(num); 
					break;
				case Currency.CURRENCY_TYPE.STEEL:
                    label_Iron.text = Currency.ToChineseK(num); 
					break;
				case Currency.CURRENCY_TYPE.PRESTIGE:
                    label_Sw.text = Currency.ToChineseK(num); 
					break;
				}
			}
		}
	}

    public void Exit()
    {
        BattleController bcontrl = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        bcontrl.ChangeScene();
    }
	/// <summary>
	/// Back behaves exactly like the exit button.
	/// </summary>
	public override void ReturnBack ()
	{
		Exit ();
	}

    BattleController battleController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
    }
}
