/*
 * Pause menu panel whose buttons end the battle as a loss, resume it, or just close the panel;
 * each one clears FightPanel's pause flag.
 */
using UnityEngine;


public class PauseFightTips : MonoBehaviour
{
	private static PauseFightTips instance;
	
	public static PauseFightTips GetInstance()
	{
		return instance;
	}
	
	void Start()
	{
		// Set only in Start, so GetInstance returns null until this panel has started.
		instance = this;
	}
	
	BattleController battleController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
		}
	}
	
	public void Exit()
	{
		battleController.IsWin = false;
		battleController.ContinueBattle();
		battleController.EndBattle();
		NGUITools.Destroy(gameObject);
		FightPanel.IsShowPauseFight = false;

	}
	
	public void Back()
	{
		FightPanel.IsShowPauseFight = false;
		NGUITools.Destroy(gameObject);
		battleController.ContinueBattle();
	}
	
	public void DestorySelf()
	{
		FightPanel.IsShowPauseFight = false;
		NGUITools.Destroy(gameObject);
	}



}
