using System.Collections;
using UnityEngine;

/// <summary>
/// The battle's panel: time left, the enemy's name, the captain cut-in of a skill, and the pause
/// menu (PauseFightTips) that also leaves the fight.
/// </summary>
public class FightPanel : BasePanel
{
    public static bool IsShowPauseFight;
    public static bool IsShowExitFight;

    public UILabel timeLabel;
    public UILabel enemyNameLabel;
    public GameObject captainIcon;
    public UILabel captainNameLabel;
    public UILabel spellNameLabel;
    public GameObject btnPause;
    private PauseFightTips pauseTips;

    private BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    public override IEnumerator Init()
    {
        IsShowPauseFight = false;
        IsShowExitFight = false;
        UIEventListener.Get(btnPause).onClick = delegate { ExitFight(); };
        if (enemyNameLabel != null)
            enemyNameLabel.text = battleController.GetEnemyName();
        ShowCaptainIcon();
        yield break;
    }

    void Update()
    {
        if (timeLabel != null && battleController != null && battleController.remainingTime != null)
            timeLabel.text = Mathf.CeilToInt(battleController.remainingTime.currentTime).ToString();
    }

    public void ShowCaptainIcon()
    {
        if (captainIcon != null)
            captainIcon.SetActive(true);
    }

    public void HideCaptainIcon()
    {
        if (captainIcon != null)
            captainIcon.SetActive(false);
    }

    /// <summary>
    /// The cut-in of a captain using a skill: his name and the skill's for a moment.
    /// </summary>
    public IEnumerator UseSpell(Officer captain, SpellForPlayer spell)
    {
        if (captainNameLabel != null)
            captainNameLabel.text = captain != null && captain.officerInfo != null ? captain.officerInfo.name : string.Empty;
        if (spellNameLabel != null)
            spellNameLabel.text = spell != null && spell.spellInfo != null ? spell.spellInfo.name : string.Empty;
        yield return new WaitForSeconds(1f);
        if (captainNameLabel != null)
            captainNameLabel.text = string.Empty;
        if (spellNameLabel != null)
            spellNameLabel.text = string.Empty;
    }

    public void ShowPauseFight()
    {
        if (IsShowPauseFight)
            return;
        battleController.StopBattle();
        IsShowPauseFight = true;
        GameObject prefab = Resources.Load("Prefabs/UI/PauseFightTips") as GameObject;
        GameObject go = prefab != null ? NGUITools.AddChild(gameObject, prefab) : null;
        pauseTips = go != null ? go.GetComponent<PauseFightTips>() : null;
        if (pauseTips == null)
            return;
        // The menu's buttons: give up (a loss), back to the fight, and close (the fight stays paused).
        PauseFightTips tips = pauseTips;
        GameObject btnExit = NGUITools.AddChild(go);
        btnExit.name = "BtnExit";
        UIEventListener.Get(btnExit).onClick = delegate { tips.Exit(); };
        GameObject btnBack = NGUITools.AddChild(go);
        btnBack.name = "BtnBack";
        UIEventListener.Get(btnBack).onClick = delegate { HidePauseFight(); };
        ArenaPanel.Button(go, "BtnClose").onClick = delegate { tips.DestorySelf(); };
    }

    public void HidePauseFight()
    {
        if (pauseTips != null)
            pauseTips.Back();
        else
            battleController.ContinueBattle();
        pauseTips = null;
        IsShowPauseFight = false;
        IsShowExitFight = false;
    }

    /// <summary>
    /// The back key in a fight: the pause menu, from which the player may leave.
    /// </summary>
    public void ExitFight()
    {
        IsShowExitFight = true;
        ShowPauseFight();
    }
}
