/*
 * Runs one battle for the local player and hands the result back to the game mode that started it.
 * StartBattle starts the StartBattleE coroutine. That coroutine calls InitBattle to fill
 * selfFightCorps and enemyFightCorps for the current battleMode, loads the "Battle" scene and
 * starts the timers. EndBattle reports the outcome for the current mode and then resets and
 * empties both corps. ChangeScene or ChangeSceneS loads the island scene again and opens the
 * mode's follow-up panel. State is shared through public fields, the static gameState and per-mode
 * controllers fetched from the player's handlers on every access. InitBattle reads battleMode
 * throughout, so battleMode must hold the target mode before StartBattle; the scene-change
 * coroutines set it back to GUANKA.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handler registered under HandlerType.BATTLE. The same instance is reused from battle to battle,
/// so every per-battle field is reset in InitBattle, ClearData or EndBattle rather than by building
/// a new object.
/// </summary>
public class BattleController : IHandler
{
    /// <summary>
    /// Value written into remainingTime.currentTime each time StartBattleE has loaded the battle
    /// scene.
    /// </summary>
    public const int BattleTime = 90;
    private Player player;
    /// <summary>
    /// Countdown created once in Init with NeedMinus off. StopBattle and StartUseSkill set its Stop
    /// flag, and ContinueBattle and EndUseSkill clear it.
    /// </summary>
    public MyTime remainingTime;
    /// <summary>
    /// Goods, firstRewardGoods and Reward_Currency are emptied by ClearData at every battle start;
    /// nothing in this class adds to them.
    /// </summary>
    public Dictionary<int, int> Goods = new Dictionary<int, int>();
    public Dictionary<int, int> firstRewardGoods = new Dictionary<int, int>();
    public List<Currency> Reward_Currency = new List<Currency>();
    /// <summary>
    /// Own side of the current battle. InitBattle rebuilds it, and EndBattle reads it for the mode
    /// reports before emptying it at the very end.
    /// </summary>
    public FightCorps selfFightCorps = new FightCorps();
    /// <summary>
    /// Enemy side of the current battle, with the same lifetime as selfFightCorps: InitBattle
    /// builds it and EndBattle empties it.
    /// </summary>
    public FightCorps enemyFightCorps = new FightCorps();
    public bool IsWin;
    /// <summary>
    /// Set before a give-up ends the fight. InitBattle clears it. The CrossServerWar and
    /// CrossNationUnionWar branches of EndBattle consume it: they zero the player's HP total and
    /// reset the flag to false.
    /// </summary>
    public bool isGiveUp = false;
    /// <summary>
    /// Passed to the climbing-tower and military-rank end requests, then reset to false right after
    /// each of those calls.
    /// </summary>
    public bool isJumpFight = false;
    /// <summary>
    /// ExpNum and CaptainPoint are zeroed by ClearData at each battle start.
    /// </summary>
    public int ExpNum;
    public int CaptainPoint;
    /// <summary>
    /// SkyBoxName and WaterName are set by InitBattle, either to fixed names or through
    /// RandomWaterAndSky.
    /// </summary>
    public string SkyBoxName;
    public string WaterName;
    /// <summary>
    /// Sent as the damage figure in the world boss end request; ClearData zeroes it at each battle
    /// start.
    /// </summary>
    public int DamageValue;

    /// <summary>
    /// Cleared by InitBattle so a new battle starts with firing off.
    /// </summary>
    public bool isCanFire = false;
    public bool isSpellCaptain;
    /// <summary>
    /// Static, so one value is shared across all instances. EndBattle treats End as "already
    /// finished" and returns at once. EndUseSkill will not resume the battle while the state is
    /// Pause or End.
    /// </summary>
    public static FightStatus gameState;
    /// <summary>
    /// Set true at the end of EndBattle and set back to false by InitBattle and ChangeSceneE.
    /// </summary>
    public bool isNeedDestoryExitTip = false;

    /// <summary>
    /// Selects the branch taken in InitBattle, EndBattle, ChangeSceneE, IsPvp and GetEnemyName.
    /// Both scene-change coroutines put it back to GUANKA.
    /// </summary>
    public BattleMode battleMode = BattleMode.GUANKA;
    /// <summary>
    /// Checked by StartUseSkill before it hides the captain icon for the player's own ships.
    /// </summary>
    public bool isSpellView = true;

    public bool IsCanSelectAutoUseSpell = true;

    /// <summary>
    /// Created with TimeManager.PushTime(0) on the first battle only; later battles just rewind its
    /// currentTime to 0.
    /// </summary>
    public ADDTime battleTime = null;
    public long curBattleStartTime = 0;
    /// <summary>
    /// Hit modifier rebuilt for each battle by InitPvpFightProperty. It is cleared first, so
    /// non-PvP battles carry no bonus.
    /// </summary>
    public PvpPlusFightProperty myPvpPlusFightProperty = new PvpPlusFightProperty();

    /// <summary>
    /// State saved by StartUseSkill just before it switches gameState to UseSkill.
    /// </summary>
    FightStatus LastState = FightStatus.Battle;

    public BattleController(Player oPlayer)
    {
        // Keeps the owning player. The handler properties below look up the current player through
        // GameManager instead of using this field.
        player = oPlayer;
    }

    /// <summary>
    /// Like every handler property in this class, it fetches the handler on each access instead of
    /// caching it. The `as` cast gives null if the registered handler is of another type.
    /// </summary>
    PlotController plotController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PLOT) as PlotController; }
    }

    ResourceGuankaController  resourceGuankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ResourceGuanka) as ResourceGuankaController; }
    }

    public HandlerType GetHanderType()
    {
        return HandlerType.BATTLE;
    }

    /// <summary>
    /// Creates the countdown at 0 with NeedMinus off. StartBattleE sets the real value once a
    /// battle scene is loaded.
    /// </summary>
    public void Init(Player oPlayer)
    {
        player = oPlayer;
        this.remainingTime = TimeManager.GetInstance().AddTime(0);
        this.remainingTime.NeedMinus = false;
    }

    public bool IsEnd()
    {
        // Reports completion right away for every call.
        return true;
    }

    /// <summary>
    /// Coroutine for entering a battle. Panels are cleared and music stopped first. The corps are
    /// built before the scene loads, and the countdown and fight panel are set up only after
    /// loading. Bullet and effect controllers start last, just before the loading screen closes.
    /// </summary>
    public IEnumerator StartBattleE()
    {
        LoadingControl.GetInstance().StartLoading(1, false, 1);
        PlayerTitle.GetInstance().HidePlayerTitle();
        ToScene.GetInstance().ReadyShowScene();
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad(true)); 
        MusicManager.instance.StopAll();
        
        if (!GameManager.GetInstance().IsTest)
        {
            // Outside test mode the battle uses the ship team at index 1 of All_Ship_TeamList.
            // InitBattle reads that team through WarShipTeam to place the player's ships.
            ShipHouseController shp = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
            shp.WarShipTeam = shp.All_Ship_TeamList[1];
            // InitBattle runs before ClearData, so ClearData's ClearShipDamage also zeroes the
            // counters of the ships just placed in the corps.
            InitBattle();
            ClearData();
            // Loads the battle scene, unloads assets that are no longer referenced and forces a
            // collection before the countdown restarts at BattleTime.
            yield return Application.LoadLevelAsync("Battle");
            yield return Resources.UnloadUnusedAssets();
            GC.Collect();
            this.remainingTime.currentTime = BattleTime;
            yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.FightPanel, false, true));
        }
        else
        {
            // Test mode takes the same steps but keeps whatever team WarShipTeam already holds.
            InitBattle();
            ClearData();
            yield return Application.LoadLevelAsync("Battle");
            yield return Resources.UnloadUnusedAssets();
            GC.Collect();
            this.remainingTime.currentTime = BattleTime;
            yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.FightPanel, false, true));
        }
        // Bullet and effect controllers are set up only after the battle scene and FightPanel
        // exist.
        BulletController.Instance.Init();
        EffectController.instance.Init();
        LoadingControl.GetInstance().EndLoading(1);

        // IsUseDefaultView is true only for GUANKA and FightDemo, so only those modes play this
        // opening music and the later random PvE track.
        if (IsUseDefaultView())
        {
            MusicManager.instance.PlayMusic(AudioConfig.battleBegin);
        }

        // FightDemo shows a configured text, refreshes the panel and starts the scripted demo plot
        // instead of the usual scene reveal.
        if (battleMode == BattleMode.FightDemo)
        {
            yield return GameManager.GetInstance().StartCoroutine(ToScene.GetInstance().ShowInfo(Config.ConfigString[187]));
            PanelManager.GetInstance().RefrushCurrentPanel();
            FightDemoManger.GetInstance().StartPlot();
        }
        else
        {
            ToScene.GetInstance().ShowToScene(IsUseDefaultView());
        }

        if (IsUseDefaultView())
        {
            MusicManager.instance.RandomPlayPVE();
        }

        // The first battle creates battleTime; later battles reuse it and reset it to 0, so it
        // measures time since this battle began.
        if (this.battleTime == null)
        {
            this.battleTime = TimeManager.GetInstance().PushTime(0);
        }
        else
        {
            this.battleTime.currentTime = 0;
        }
    }
    /// <summary>
    /// Turns off plot playback and starts the entry coroutine on GameManager. This class is not a
    /// MonoBehaviour, so it cannot run coroutines itself.
    /// </summary>
    public void StartBattle()
    {
        this.plotController.PlayPlot = false;
        Debug.Log("StartBattle");
        GameManager.GetInstance().StartCoroutine(this.StartBattleE());
    }

    public void OnApplyStartBattle(ushort mapId)
    {
        // mapId is ignored; the map comes from the mode controllers that InitBattle reads.
        this.StartBattle();
    }

    /// <summary>
    /// Finishes the current battle once. It sends the result request for the active battleMode,
    /// then returns every ship to its normal state, empties both corps and plays the win or lose
    /// sound. The reports read the corps, so they must run before the corps are cleared below.
    /// </summary>
    public void EndBattle()
    {
		// A second call after gameState has reached End does nothing, so the result is never sent
		// twice.
		if(gameState == FightStatus.End)
            return;

		
		gameState = FightStatus.End;
		ShipController.Instance.DestroyAllBlood();
        Resources.UnloadUnusedAssets();
        GC.Collect();
        // The HP totals and the two lists are used only by the CrossServerWar and
        // CrossNationUnionWar branches. hpsPercent holds each enemy's remaining HP in parts of
        // 10000, in the same order as enemys.
        float myFightProperty = 0;
        float enemyFightProperty = 0;
        List<int> hpsPercent = new List<int>();
        List<AbsWarship> enemys = new List<AbsWarship>();
        switch (battleMode)
        {
            case BattleMode.GUANKA:
                // A lost stage sends no end request here: it zeroes the captain experience and
                // opens the battle report panel.
                if (IsWin == false)
                {
                    GuankaController gkController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
                    gkController.captainExp = 0;
                    PanelManager.GetInstance().ShowPanel(Config.BattleReportPanel, false, true);
                }
                else
                {
                    GuankaController gkController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
                    ShipHouseController shpcontroller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
                    // Stars come from ships lost. No losses with at least one ship alive gives 3,
                    // exactly one lost gives 2, and anything else gives 1. For example, 5 ships
                    // with 4 alive gives 2 stars, and an empty corps gives 1.
                    byte starNum = 0;
                    int CorpsShipCnt = selfFightCorps.GetShipList().Count;
                    int CorpsShipAliveCnt = selfFightCorps.GetAliveWarshipList().Count;
                    if ((CorpsShipAliveCnt > 0) && ((CorpsShipCnt - CorpsShipAliveCnt) == 0))
                        starNum = 3;
                    else if ((CorpsShipCnt - CorpsShipAliveCnt) == 1)
                        starNum = 2;
                    else
                        starNum = 1;
                    if (gkController.CurrentMapInfo.IsBossStage)
                    {
                        RankController rankController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Rank) as RankController;
                    }
                    // A win on the map at MapList index 1 always counts as 3 stars, whatever the
                    // losses.
                    if (gkController.MapList.Count >= 2 && gkController.CurrentMapInfo == gkController.MapList[1])
                    {
                        starNum = 3;
                    }
                    // The star count is stored on the GUANKA controller before GuankaEnd is sent
                    // with the map id cast to short.
                    gkController.StarNum = starNum;
                    GuankaAction.GetInstance().GuankaEnd((short)(gkController.CurrentMapInfo.id), starNum, 0);
                }
                break;
            case BattleMode.ArenaFight:
                arenaController.ApplyEndChallenge(IsWin);
                break;
            case BattleMode.ClimbingTower:
                // Unlike GUANKA, this count does not require a surviving ship. No losses gives 3
                // stars, so an empty corps also gets 3; 4 ships with 2 lost gives 1.
                byte starNum1 = 0;
                int CorpsShipCnt1 = selfFightCorps.GetShipList().Count;
                int CorpsShipAliveCnt1 = selfFightCorps.GetAliveWarshipList().Count;
                if (((CorpsShipCnt1 - CorpsShipAliveCnt1) == 0))
                    starNum1 = 3;
                else if ((CorpsShipCnt1 - CorpsShipAliveCnt1) == 1)
                    starNum1 = 2;
                else
                    starNum1 = 1;
                climbingController.ApplyEndFight(IsWin, starNum1, isJumpFight);
                isJumpFight = false;
                break;
            case BattleMode.MilitaryRank:
                militaryRankController.ApplyEndFight(IsWin, isJumpFight);
                isJumpFight = false;
                break;
            case BattleMode.PormeteMilitaryRank:
                militaryRankController.ApplyEndPromoteFight(IsWin);
                break;
            case BattleMode.ShipFactory:
                shipFactoryController.ApplyEndFactoryFight(IsWin);
                break;
            case BattleMode.WorldBoss:
                WorldBossAction.GetInstance().EndBattleForBoss(DamageValue);
                break;
            case BattleMode.ChampionGame:
                // Writes each own ship's remaining HP back to the champion team by ship id, in
                // parts of 10000. For example, 300 left of 1200 stores 2500. InitBattle reads
                // these values back at the next fight.
                foreach (AbsWarship ship in selfFightCorps.GetShipList())
                {
                    championGameController.myChampionGameTeam.GetShip(ship.id).hp = (int)(ship.GetMyFightProperty().hp / (float)ship.GetFightProperty().hpVolume * 10000f);
                }
                championGameController.FightEnd(IsWin);
                break;
            case BattleMode.ResourceGuanka:
                ResourceGuankaController rgc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ResourceGuanka) as ResourceGuankaController;
                if (this.IsWin)
                {
                    ResourceGuankaAction.GetInstance().ApplyBattleSucess(rgc.CurInfo.type, rgc.CurInfo.id);
                }
                else
                {
                    ResourceGuankaAction.GetInstance().ApplyBattleFaild(rgc.CurInfo.type, rgc.CurInfo.id);
                }
                break;
            case BattleMode.GuildGuanka:
                // InitBattle adds the enemy ships in EnemyShipList order, so index i here matches
                // the same entry. Raw remaining HP is stored, not a share of 10000.
                List<AbsWarship> allEnemys=enemyFightCorps.GetShipList();
                for (int i = 0; i < allEnemys.Count; i++)
                {
                    guildGuankaController.EnemyShipList[i].RestHp = (int)allEnemys[i].GetMyFightProperty().hp;
                }
                GuildGuankaAction.GetInstance().ApplyEndBattle((short)guildGuankaController.curGuankaData.id, guildGuankaController.EnemyShipList);
                break;
            case BattleMode.GuildWar:
                // Both sides' remaining HP are written back as parts of 10000, keyed by ship id,
                // so the next guild war fight can restore them.
                foreach (AbsWarship ship in selfFightCorps.GetShipList())
                {
                    guildWarManager.myGuildWarTeam.GetShip(ship.id).hp = (int)(ship.GetMyFightProperty().hp / (float)ship.GetFightProperty().hpVolume * 10000f);
                }
                foreach (AbsWarship enemy in enemyFightCorps.GetShipList())
                {
                    guildWarManager.enemyGuildWarTeam.GetShip(enemy.id).hp = (int)(enemy.GetMyFightProperty().hp / (float)enemy.GetFightProperty().hpVolume * 10000f);
                }
                guildWarManager.FightEnd(IsWin);
                break;
            case BattleMode.CrossServerWar:
                // Sums the raw remaining HP of each side, skipping null entries. The float totals
                // are cut to int when sent.
                foreach (AbsWarship ship in selfFightCorps.GetShipList())
                {
                    if (ship != null)
                    {
                        myFightProperty += ship.GetMyFightProperty().hp;
                    }
                }

                foreach (AbsWarship ship in enemyFightCorps.GetShipList())
                {
                    if (ship != null)
                    {
                        enemyFightProperty += ship.GetMyFightProperty().hp;
                    }
                }

                // Giving up sends 0 for the player and at least 1 for the enemy, so the enemy
                // total always comes out higher.
                if (this.isGiveUp)
                {
                    myFightProperty = 0;
                    if (enemyFightProperty == 0)
                        enemyFightProperty++;
                    this.isGiveUp = false;
                }
                crossServerWarController.ApplyEndFight((int)myFightProperty, (int)enemyFightProperty);
                break;
            case BattleMode.CrossNationUnionWar_Attack:
                
                // The attack, capture and plunder branches total HP the same way as
                // CrossServerWar. They also send each enemy's remaining share, with null ships
                // listed at 0.
                foreach (AbsWarship ship in selfFightCorps.GetShipList())
                {
                    if (ship != null)
                    {
                        myFightProperty += ship.GetMyFightProperty().hp;
                    }
                }

                foreach (AbsWarship ship in enemyFightCorps.GetShipList())
                {
                    int hpPercent = 0;
                    if (ship != null)
                    {
                        enemyFightProperty += ship.GetMyFightProperty().hp;
                        // The cast drops the fraction. For example, 999.9 of 1000 HP becomes 9999
                        // rather than 10000.
                        hpPercent = (int)(ship.GetMyFightProperty().hp / (float)ship.GetFightProperty().hpVolume * 10000f);// 10000 = 100% 血量
                    }

                    enemys.Add(ship);
                    hpsPercent.Add(hpPercent);
                }

                if (this.isGiveUp)
                {
                    myFightProperty = 0;
                    if (enemyFightProperty == 0)
                        enemyFightProperty++;
                    this.isGiveUp = false;
                }

                // When both totals are 0, IsWin decides which side gets 1, so the request never
                // carries a tie at zero. After a give-up the enemy already has at least 1, so this
                // branch is not reached then.
                if (myFightProperty == enemyFightProperty && myFightProperty == 0)
                {
                    if (IsWin)
                    {
                        myFightProperty++;
                    }
                    else
                    {
                        enemyFightProperty++;
                    }
                }
                
                // Reports the attack against the selected player with both totals and the
                // per-enemy HP shares.
                CrossNationUnionWarAction.GetInstance().ApplyAttackUnionPlayerResult( 
                    crossNationUnionWarController.selectUnionPlayer.playerId, 
                    (int)myFightProperty, 
                    (int)enemyFightProperty,
                    enemys,
                    hpsPercent);
                break;

            case BattleMode.CrossNationUnionWar_Capture:

                // Same totals, shares and tie-break as the attack branch. The result is sent for
                // the selected island instead of a player.
                foreach (AbsWarship ship in selfFightCorps.GetShipList())
                {
                    if (ship != null)
                    {
                        myFightProperty += ship.GetMyFightProperty().hp;
                    }
                }

                foreach (AbsWarship ship in enemyFightCorps.GetShipList())
                {
                    int hpPercent = 0;
                    if (ship != null)
                    {
                        enemyFightProperty += ship.GetMyFightProperty().hp;
                        hpPercent =(int) (ship.GetMyFightProperty().hp / (float)ship.GetFightProperty().hpVolume * 10000f);// 10000 = 100% 血量
                    }

                    enemys.Add(ship);
                    hpsPercent.Add(hpPercent);

                }

                if (this.isGiveUp)
                {
                    myFightProperty = 0;
                    if (enemyFightProperty == 0)
                        enemyFightProperty++;
                    this.isGiveUp = false;
                }

                if (myFightProperty == enemyFightProperty && myFightProperty == 0)
                {
                    if (IsWin)
                    {
                        myFightProperty++;
                    }
                    else
                    {
                        enemyFightProperty++;
                    }
                }

                // The union id and island id come from the island selected on the cross-nation
                // controller.
                string unionId = crossNationUnionWarController.selectIsland.unionId;
                byte islandId = crossNationUnionWarController.selectIsland.islandId;
                CrossNationUnionWarAction.GetInstance().ApplyCaptureFightResult(unionId,islandId ,
                 (int)myFightProperty,
                  (int)enemyFightProperty,
                   enemys,
                    hpsPercent);
                break;

            case BattleMode.CrossNationUnionWar_Plunder:

                // Plunder repeats the attack branch's rules and reports against the selected union
                // player.
                foreach (AbsWarship ship in selfFightCorps.GetShipList())
                {
                    if (ship != null)
                    {
                        myFightProperty += ship.GetMyFightProperty().hp;
                    }
                }

                foreach (AbsWarship ship in enemyFightCorps.GetShipList())
                {
                    int hpPercent = 0;
                    if (ship != null)
                    {
                        enemyFightProperty += ship.GetMyFightProperty().hp;
                        hpPercent = (int)(ship.GetMyFightProperty().hp / (float)ship.GetFightProperty().hpVolume * 10000f);// 10000 = 100% 血量
                    }

                    enemys.Add(ship);
                    hpsPercent.Add(hpPercent);
                }

                if (this.isGiveUp)
                {
                    myFightProperty = 0;
                    if (enemyFightProperty == 0)
                        enemyFightProperty++;
                    this.isGiveUp = false;
                }
                 
                if (myFightProperty == enemyFightProperty && myFightProperty == 0)
                {
                    if (IsWin)
                    {
                        myFightProperty++;
                    }
                    else
                    {
                        enemyFightProperty++;
                    }
                }
                
                 CrossNationUnionWarAction.GetInstance().ApplyPlunderUnionPlayerResult(
                    crossNationUnionWarController.selectUnionPlayer.playerId,
                    (int)myFightProperty,
                    (int)enemyFightProperty,
                    enemys,
                    hpsPercent);
                break;
        }
        // After reporting, every ship on both sides goes through Balance(9) and ReSetHp. Then
        // spell buffs are refreshed and HP is reset again, all while the ships are still in the
        // corps.
        foreach (var item in selfFightCorps.GetShipList())
        {
            item.Balance(9);
        }
        foreach (var item in enemyFightCorps.GetShipList())
        {
            item.Balance(9);
        }
        foreach (var item in selfFightCorps.GetShipList())
        {
            item.ReSetHp();
        }

        foreach (var item in enemyFightCorps.GetShipList())
        {
            item.ReSetHp();
        }
        // Spell buffs are recomputed from the player's warship list and the in-team ships. Several
        // modes refreshed buffs using only the fight corps when the battle started.
        WarshipController.RefreshSpellBuff(this.warshipController.GetWarshipList(true), this.warshipController.GetInTeamWarShip());

        // HP is reset a second time, after the buff refresh.
        foreach (var item in selfFightCorps.GetShipList())
        {
            item.ReSetHp();
        }

        foreach (var item in enemyFightCorps.GetShipList())
        {
            item.ReSetHp();
        }
        // Damage counters are zeroed while the ships are still reachable through the corps. Only
        // then are bullets, effects and both corps cleared.
        this.ClearShipDamage();
        BulletController.Instance.Clear();
        EffectController.instance.Clear();
        this.selfFightCorps.Clear();
        this.enemyFightCorps.Clear();
        MusicManager.instance.StopMusic(3);

        if (IsWin)
        {
            MusicManager.instance.Play(AudioConfig.gameWin);
        }
        else
        {
            MusicManager.instance.Play(AudioConfig.gameLose);
        }
        // Marks that an exit tip may need removing; InitBattle and ChangeSceneE set it back to
        // false.
        isNeedDestoryExitTip = true;
    }

    /// <summary>
    /// Starts the return-to-island coroutine on GameManager.
    /// </summary>
    public void ChangeScene()
    {
        GameManager.GetInstance().StartCoroutine(ChangeSceneE());
    }

    /// <summary>
    /// Leaves the battle. It clears panels, passes through the "Loading" scene and loads "IsLand".
    /// It then recreates the ship house and player panels and opens the panel that belongs to the
    /// finished mode. Requests for that mode's fresh data are sent before its panel opens.
    /// </summary>
    public IEnumerator ChangeSceneE()
    {
        isNeedDestoryExitTip = false;
        ToScene.GetInstance().ReadyShowScene();

        // The transition sprite's collider is turned off while scenes load.
        ToScene.GetInstance().toSceneSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
        LoadingControl.GetInstance().StartLoading(1, false, 1);
        // Panels are cleared both before and after the "Loading" scene, and there is a 0.1 second
        // wait before "IsLand" loads.
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad(true));
        yield return Application.LoadLevelAsync("Loading"); 
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad(true));
        yield return new WaitForSeconds(0.1f);
        yield return Application.LoadLevelAsync("IsLand");
       
        // BuildingCamera is set up only if the island scene provides an instance.
        if (BuildingCamera.instance != null)
        {
            BuildingCamera.instance.Init();
        }
        // ShipHouse and PlayerPanel are created before any mode-specific panel is shown.
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().CreatePanel(Config.ShipHouse));
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().CreatePanel(Config.PlayerPanel));
        ToScene.GetInstance().ShowToScene(true);
        LoadingControl.GetInstance().EndLoading(1);
        if (this.battleMode == BattleMode.GUANKA)
        {
            // With no new scene info the world map is suppressed, and the stage map panel opens
            // directly.
            if (guankaController.newSceneInfo == null)
            {
                guankaController.NeedShowWorldMap = false;
            }
            PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel, false, false);
        }else if(this.battleMode == BattleMode.ClimbingTower){
            // Climbing asks for fresh enemies and its own ship list. The result decides whether
            // the top-of-tower panel or the tower home panel opens.
            climbingController.ApplyClimbingEnemy();
            climbingController.ApplySelfClimbingShip();
            if(climbingController.fightResult.isTowerTop){
                PanelManager.GetInstance().ShowPanel(Config.ClimbingCheckCampPanel, false, false);
            }else{
                PanelManager.GetInstance().ShowPanel(Config.ClimbingHomePanel, false, false);
            }
        }else if(this.battleMode == BattleMode.ArenaFight){
            arenaController.ApplySeachPlayer();
            PanelManager.GetInstance().ShowPanel(Config.ArenaPanel, false, false);
        }else if(this.battleMode == BattleMode.MilitaryRank || this.battleMode == BattleMode.PormeteMilitaryRank)
        {
            militaryRankController.ApplyMilitaryRankData();
            militaryRankController.ApplyMilitaryRankEnemyList();
            PanelManager.GetInstance().ShowPanel(Config.MilitaryRankPanel, false, false);
        }else if(this.battleMode == BattleMode.ShipFactory)
        {
            PanelManager.GetInstance().ShowPanel(Config.BattleShipFactoryPanel, false, false);
        }else if(this.battleMode == BattleMode.WorldBoss)
        {
            WorldBossAction.GetInstance().ApplyInfo();
            WorldBossAction.GetInstance().ApplyTopRank();
            PanelManager.GetInstance().ShowPanel(Config.WorldBossPanel, false, false);
        }else if(this.battleMode == BattleMode.ChampionGame)
        {
            // Champion, guild war and cross-server fights go back to the window shown before the
            // battle instead of a fixed panel.
            PanelManager.GetInstance().ShowPreviousWindow();
        }else if(this.battleMode == BattleMode.ResourceGuanka)
        {
            ResourceGuankaAction.GetInstance().ApplyInfo((byte)this.resourceGuankaController.CurType);
            PanelManager.GetInstance().ShowPanel(Config.ResourceGuankaPanel, false, false);
        }else if(this.battleMode == BattleMode.GuildGuanka)
        {
            GuildGuankaAction.GetInstance().ApplyInfo();
            PanelManager.GetInstance().ShowPanel(Config.GuildGuankaPanel, false, false);
        }else if(this.battleMode == BattleMode.GuildWar)
        {
            PanelManager.GetInstance().ShowPreviousWindow();
        }else if(this.battleMode == BattleMode.CrossServerWar)
        {
            crossServerWarController.ApplyRefreshEnemy();
            crossServerWarController.ApplyCrossServerChatData();
            PanelManager.GetInstance().ShowPreviousWindow();
        }else if(this.battleMode == BattleMode.CrossNationUnionWar_Attack || this.battleMode == BattleMode.CrossNationUnionWar_Capture
            || this.battleMode == BattleMode.CrossNationUnionWar_Plunder){
            // If the cross-nation war has ended meanwhile, EndWar runs instead of opening the
            // island detail panel.
            if (CrossNationUnionWarController.isWarEnd == true)
            {
                CrossNationUnionWarController.EndWar();
            }
            else
            {
                CrossNationUnionWarAction.GetInstance().ApplyCheckUnionDetail(crossNationUnionWarController.selectUnionIslands.unionId);
                PanelManager.GetInstance().ShowPanel(Config.CrossNationIslandDetailPanel, false, false);
            }
            
        }
        else
        {
            // Modes without their own branch, such as FightDemo, land on the player panel.
            PanelManager.GetInstance().ShowPanel(Config.PlayerPanel, false, false);
        }
        // The mode goes back to GUANKA and ship fight properties are reset only after the
        // follow-up panel has been requested.
        this.battleMode = BattleMode.GUANKA;
        this.warshipController.ResetAllShipFightProperty();
        GuideController guide = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
    }

    /// <summary>
    /// Same return path as ChangeSceneE, but afterwards it opens the screen chosen by panel instead
    /// of the mode's panel. It does not clear isNeedDestoryExitTip or initialise BuildingCamera.
    /// The mode and ship properties are reset before the switch.
    /// </summary>
    public  IEnumerator ChangeSceneS(EndPanel panel)
    {
        ToScene.GetInstance().ReadyShowScene();

        ToScene.GetInstance().toSceneSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
        LoadingControl.GetInstance().StartLoading(1, false, 1);
        // The ship house and school handlers are fetched before loading so the switch cases can
        // use them.
        ShipHouseController shipHouseController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        SchoolHandler schoolHandler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad(true));
        yield return Application.LoadLevelAsync("Loading"); 
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad(true));
        yield return new WaitForSeconds(0.1f);
        yield return Application.LoadLevelAsync("IsLand");
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().CreatePanel(Config.ShipHouse));
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().CreatePanel(Config.PlayerPanel));
        ToScene.GetInstance().ShowToScene(true);
        LoadingControl.GetInstance().EndLoading(1);
        this.battleMode = BattleMode.GUANKA;
        this.warshipController.ResetAllShipFightProperty();
        switch (panel)
        {
            case EndPanel.ShipHouseDetail:

                yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ShipHouse, false, false));
                // The current captain is chosen through CheckCaptainSkill before the ship house
                // shows its captain detail.
                shipHouseController.curCaptain = shipHouseController.CheckCaptainSkill();
                ShipHousePanel.instance.ShowCaptainDetailed();
                break;
            case EndPanel.ShipHouseRift:
                yield return GameManager.GetInstance().StartCoroutine(shipHouseController.ShowShipRefit());
                break;
            case EndPanel.BluePrints:

                yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ShipHouse, false, false));
                yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ShipBluePrints, true, false));
                break;
            case EndPanel.CaptainSchool:
                // The school data requests are sent before SchoolPanel opens.
                schoolController.ApplyRecruitCost();
                schoolController.ApplyLeightenPosition();
                schoolController.ApplyEmployedSailors();
                yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, false, false));
                break;
            case EndPanel.CaptainSkill:
                shipHouseController.curCaptain = shipHouseController.CheckCaptainSkill();
                yield return GameManager.GetInstance().StartCoroutine(shipHouseController.ShowCaptianDetail());
                break;
            case EndPanel.ShipHouseTeam:
                yield return GameManager.GetInstance().StartCoroutine(shipHouseController.ShowShipTeam());
                break;
            case EndPanel.SailorLvUp:
                yield return GameManager.GetInstance().StartCoroutine(shipHouseController.ShowSailorLvUp());
                break;
            case EndPanel.Institute:

                yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.InstitutePanel, false, false));
                break;
            case EndPanel.ShipHouse:
                yield return GameManager.GetInstance().StartCoroutine(shipHouseController.ShowShipHouse());
                break;
            case EndPanel.SailorDetail:
                yield return GameManager.GetInstance().StartCoroutine(shipHouseController.ShowSailorDetail());
                break;
            case EndPanel.CaptainDetail:
                yield return GameManager.GetInstance().StartCoroutine(schoolHandler.ShowForOneCaptainDetail());
                break;
        }
    }

    /// <summary>
    /// Builds both fight corps for battleMode. Each mode either fills the corps directly from its
    /// controller, or leaves ids and officers for the fallback builder. After that, PvP bonuses are
    /// applied, every ship is prepared for entry, mode-specific HP is restored, and spells from
    /// props are cast on the player's side.
    /// </summary>
    public void InitBattle()
    {
        // Per-battle flags are reset before any ship is placed.
        this.isNeedDestoryExitTip = false;
        this.isCanFire = false;
        this.isGiveUp = false;
        //非常重要 battle给controller创建了新的战斗舰队
        selfFightCorps.Clear();
        enemyFightCorps.Clear();
     
        WarshipController warShipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        ShipHouseController shipHouseController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        // The own corps id is the player's id.
        selfFightCorps.fightCorpsId = (int)GameManager.GetInstance().GetPlayer().id;
        selfFightCorps.ResetFightCaptain();
        int posInTeamIndex = 0;
        // posInTeam counts every slot, empty ones included. For example, slots [A, empty, B] give
        // A position 0 and B position 2.
        foreach (ShipTeamPos pos in shipHouseController.WarShipTeam.TeamList)
        {
            if (pos.ship != null)
            {
                AbsWarship ship = pos.ship;
                ship.posInTeam = posInTeamIndex;
                selfFightCorps.AddShip(ship);
            }

            posInTeamIndex++;
        }
        
        GuankaController gkController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        // In test mode the enemy corps gets id 1 and no ships. The enemy setup below, including
        // the spell buff refresh, is skipped.
        if (GameManager.GetInstance().IsTest == true)
        {
            enemyFightCorps.fightCorpsId = 1;

        }else
        {
           
            // Branches that leave the enemy corps empty pass ids and officers through these lists
            // to the fallback builder after the switch.
            List<int> enemyIds = new List<int>();
            List<Officer> enemyOfficers = new List<Officer>();
            switch (this.battleMode)
            {
                case BattleMode.GUANKA:
                    
                    // The stage's map id becomes the enemy corps id. Officers, ship ids and
                    // scenery all come from the stage pool for that map.
                    enemyFightCorps.fightCorpsId = gkController.CurrentMapInfo.id;
                    enemyOfficers =gkController.GetCaptainForGuanka(gkController.CurrentMapInfo.id);
                    enemyIds = GuankaPool.GetInstance().GetEnemyShip(gkController.CurrentMapInfo.id);
                    SkyBoxName = GuankaPool.GetInstance().GetGuankaInfo(gkController.CurrentMapInfo.id).skyBox;
                    WaterName = GuankaPool.GetInstance().GetGuankaInfo(gkController.CurrentMapInfo.id).waterName;
                    break;
                case BattleMode.FightDemo:
                    GuideController guide = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
                    // The demo uses fixed scenery. Officers are paired with ship ids by index, so
                    // captain_list needs at least as many entries as EnemyShipIDs.
                    SkyBoxName = "sky_01";
                    WaterName = "water_01";
                    for (int i = 0; i < FightDemoManger.GetInstance().EnemyShipIDs.Length; i++)
                    {

                        enemyIds.Add(FightDemoManger.GetInstance().EnemyShipIDs[i]);
                        enemyOfficers.Add(FightDemoManger.GetInstance().captain_list[i]);

                    }
                    break;
                case BattleMode.ArenaFight:
                    // Modes from here on pick random scenery through RandomWaterAndSky.
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    List<AbsWarship> arenaEnemies = arenaController.GetEnemyWarshipList();
                    int arenaIndex = 0;
                    // Null arena entries are skipped but still use up a position index.
                    foreach (AbsWarship ship in arenaEnemies)
                    {
                        if (ship != null)
                        {
                            ship.posInTeam = arenaIndex;
                            enemyFightCorps.AddShip(ship);
                        }
                        arenaIndex++;
                        
                    }
                    break;
                case BattleMode.ClimbingTower:
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    List<AbsWarship> climbingEmemyList = climbingController.GetEnemyClimbingShipList();
                    // Climbing replaces both sides: enemies are flagged isEnemyClimbingShip, the
                    // player's team comes from the climbing controller, and buffs are refreshed
                    // within the own corps only.
                    for(int i=0;i<climbingEmemyList.Count;i++){
                        climbingEmemyList[i].posInTeam = i;
                        climbingEmemyList[i].isEnemyClimbingShip = true;
                        enemyFightCorps.AddShip(climbingEmemyList[i]);
                    }

                    selfFightCorps.Clear();
                    List<AbsWarship> climbingShipList = climbingController.GetBattleShipList();
                    for(int i=0;i<climbingShipList.Count;i++){
                        climbingShipList[i].posInTeam = i;
                        selfFightCorps.AddShip(climbingShipList[i]);
                    }
                    WarshipController.RefreshSpellBuff(this.selfFightCorps.GetShipList(),this.selfFightCorps.GetShipList());
                    break;
                case BattleMode.MilitaryRank:
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    List<AbsWarship> militaryEnemyList =  militaryRankController.GetEnemyShipList();
                    for(int i=0;i< militaryEnemyList.Count;i++){
                        militaryEnemyList[i].posInTeam = i;
                        enemyFightCorps.AddShip(militaryEnemyList[i]);
                    }
                    break;
                case BattleMode.PormeteMilitaryRank:
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    List<AbsWarship> promeEnemyList =   militaryRankController.GetPrometeEnemyShipList();
                      for(int i=0;i< promeEnemyList.Count;i++){
                        promeEnemyList[i].posInTeam = i;
                        enemyFightCorps.AddShip(promeEnemyList[i]);
                    }
                    break;
                case BattleMode.ShipFactory:
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    List<AbsWarship> shipFactoryEmemyList =  shipFactoryController.GetEnemyShipList();
                    for(int i=0;i<shipFactoryEmemyList.Count;i++){
                        shipFactoryEmemyList[i].posInTeam = i;
                        shipFactoryEmemyList[i].isEnemyClimbingShip = true;
                        enemyFightCorps.AddShip(shipFactoryEmemyList[i]);
                    }
                    break;
                case BattleMode.WorldBoss:
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    selfFightCorps.Clear();
                    List<AbsWarship> shipOnTeam  = worldBossController.ShipOnTeamList;
                    // World boss replaces the own side with the boss team, skipping empty slots
                    // but keeping their indices as positions.
                    for(int i=0;i<shipOnTeam.Count;i++){
                        if(shipOnTeam[i] != null){
                            shipOnTeam[i].posInTeam = i;
                            selfFightCorps.AddShip(shipOnTeam[i]);
                        }
                    }
                    WarshipController.RefreshSpellBuff(this.selfFightCorps.GetShipList(),this.selfFightCorps.GetShipList());
                    List<AbsWarship> enemyList = worldBossController.GetEnemyList();
                    for(int i=0;i<enemyList.Count;i++){
                        // Every boss-side ship is placed at position 2.
                        enemyList[i].posInTeam = 2;
                        enemyFightCorps.AddShip(enemyList[i]);
                    }
                    break;
                case BattleMode.ChampionGame:
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    // Champion ships whose stored hp is 0 stay out of the corps. posInTeam still
                    // equals the list index, so the HP restore below can find each ship's entry by
                    // posInTeam.
                    List<AbsWarship> championEmemyList =  championGameController.enemyChampionGameTeam.fightShipList;

                    for(int i=0;i<championEmemyList.Count;i++){
                        championEmemyList[i].posInTeam = i;
                        championEmemyList[i].isEnemyClimbingShip = true;
                        if(championGameController.enemyChampionGameTeam.shipList[i].hp>0){
                              enemyFightCorps.AddShip(championEmemyList[i]);
                        }

                    }
        
                    selfFightCorps.Clear();
                    List<AbsWarship> championShipList = championGameController.myChampionGameTeam.fightShipList;
                    for(int i=0;i<championShipList.Count;i++){
                        championShipList[i].posInTeam = i;
                     	if(championGameController.myChampionGameTeam.shipList[i].hp>0)
                            selfFightCorps.AddShip(championShipList[i]);
                    }
                    WarshipController.RefreshSpellBuff(this.selfFightCorps.GetShipList(),this.selfFightCorps.GetShipList());
                    break;
                case BattleMode.ResourceGuanka:
                    // Resource stages supply ship ids and officers for the fallback builder and
                    // use fixed scenery.
                    enemyIds = ResourceGuankaPool.GetShipIds(resourceGuankaController.CurInfo.id);
                    enemyOfficers = resourceGuankaController.GetOfficerList(resourceGuankaController.CurInfo.id);
                    SkyBoxName = "sky_01";;
                    WaterName = "water_01";;
                    break;
                case BattleMode.GuildGuanka:
                     RandomWaterAndSky();
                     enemyFightCorps.Clear();
                     enemyOfficers = guildGuankaController.GetCaptainList(guildGuankaController.curGuankaData.id);
                     // Each guild stage enemy starts with curGuankaData.hp as a percent of
                     // hpVolume; for example, 50 gives half of hpVolume. Captains are attached by
                     // index while officers remain, and each ship is marked IsEnemy.
                     for (int i=0;i<guildGuankaController.EnemyShipList.Count;i++)
                     {
                         AbsWarship ship = guildGuankaController.EnemyShipList[i].ship;
                        ship.posInTeam = i;
                        ship.SetHp(ship.GetFightProperty().hpVolume * (guildGuankaController.curGuankaData.hp/100f));
                        enemyFightCorps.AddShip(guildGuankaController.EnemyShipList[i].ship);
                        if(i<enemyOfficers.Count)    
                        {
                            ship.SetCaptain(enemyOfficers[i]);
                        }
                        ship.IsEnemy = true;
                     }
                     // Guild stage buffs are refreshed within the own corps.
                     WarshipController.RefreshSpellBuff(this.selfFightCorps.GetShipList(),this.selfFightCorps.GetShipList());
                    break;
                  case BattleMode.GuildWar:
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    // Guild war follows the champion rules: ships at 0 hp are left out, and
                    // posInTeam keeps the list index for the HP restore.
                    List<AbsWarship> guildEmemyList = guildWarManager.enemyGuildWarTeam.fightShipList;
                    for (int i = 0; i < guildEmemyList.Count; i++)
                    {
                        guildEmemyList[i].posInTeam = i;
                        guildEmemyList[i].isEnemyClimbingShip = true;
                        if (guildWarManager.enemyGuildWarTeam.shipList[i].hp > 0)
                        {
                            enemyFightCorps.AddShip(guildEmemyList[i]);
                        }

                    }

                    selfFightCorps.Clear();
                    List<AbsWarship> guildShipList = guildWarManager.myGuildWarTeam.fightShipList;
                    for (int i = 0; i < guildShipList.Count; i++)
                    {
                        guildShipList[i].posInTeam = i;
                        if (guildWarManager.myGuildWarTeam.shipList[i].hp > 0)
                            selfFightCorps.AddShip(guildShipList[i]);
                    }
                          WarshipController.RefreshSpellBuff(this.selfFightCorps.GetShipList(),this.selfFightCorps.GetShipList());
                    break;
                case BattleMode.CrossServerWar:

                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    // Cross-server enemies come from the selected enemy's ship list, in order.
                    List<AbsWarship> enemyList1 = crossServerWarController.selectEnemy.GetShipList();
                    for (int i = 0; i < enemyList1.Count; i++)
                    {
                        enemyList1[i].posInTeam = i;
                        enemyFightCorps.AddShip(enemyList1[i]);
                    }

                    break;
                case BattleMode.CrossNationUnionWar_Capture:
                case BattleMode.CrossNationUnionWar_Attack:
                case BattleMode.CrossNationUnionWar_Plunder:
                    RandomWaterAndSky();
                    List<AbsWarship> targetShips = crossNationUnionWarController.GetEnemyShipList();
                    List<int> targetShipHpPercents = crossNationUnionWarController.GetEnemyShipHpPercentList();
                    List<int> alivedShipHpPercent = new List<int>();

                    for (int i = 0; i < targetShips.Count; i++)
                    {
                        targetShips[i].posInTeam = i;
                        // Capturing from a player who is not an NPC brings in every ship, whatever
                        // its stored HP.
                        if ((this.battleMode == BattleMode.CrossNationUnionWar_Capture)&& !crossNationUnionWarController.selectUnionPlayer.isNPC)
                        {
                            enemyFightCorps.AddShip(targetShips[i]);
                        }else{
                            // Otherwise only ships with a positive stored share are added, and
                            // their shares are collected in the same order. For example, shares
                            // [0, 5000, 10000] for ships [A, B, C] give corps [B, C] and shares
                            // [5000, 10000].
                            if (i < targetShipHpPercents.Count && targetShipHpPercents[i]>0)
                            {
                                enemyFightCorps.AddShip(targetShips[i]);
                                alivedShipHpPercent.Add(targetShipHpPercents[i]);
                            }
                        }
                      
                    }

                    // The controller's share list is replaced with the aligned list, which the HP
                    // restore further down reads by corps index.
                    crossNationUnionWarController.GetEnemyShipHpPercentList().Clear();
                    crossNationUnionWarController.SetEnemyShipHpPercentList(alivedShipHpPercent);

                    //empty
                    if (enemyFightCorps.GetShipList().Count == 0)
                    {
                        // If every target was filtered out, the first target ship is put into the
                        // corps anyway with a share of 1 part in 10000.
                        enemyFightCorps.GetShipList().Add(targetShips[0]);
                        crossNationUnionWarController.GetEnemyShipHpPercentList().Add(1);//默认攻击全都是能打怪的节奏
                    }
                    break;
                
               
             
            }
              
            // Fallback builder, used only when the mode branch added no enemies. It creates each
            // ship from its id with default units and pairs officers by index while any remain.
            if (enemyFightCorps.GetShipList().Count == 0)
            {
                for (int i = 0; i < enemyIds.Count; i++)
                {
                    AbsWarship ship = warShipController.NewWarShip(enemyIds[i], null);
                    ship.GetUnitCollection().InitDefaultUnit();
                    if (this.battleMode == BattleMode.GUANKA)
                    {
                        // Stage enemies take their position from the stage pool entry at the same
                        // index; other modes use the index itself.
                        ship.posInTeam = GuankaPool.GetInstance().GetEnemyPos(gkController.CurrentMapInfo.id)[i];
                    }
                    else
                    {
                        ship.posInTeam = i;
                    }
                    enemyFightCorps.AddShip(ship);
                    if (i < enemyOfficers.Count)
                    {
                        ship.SetCaptain(enemyOfficers[i]);
                    }

                }
            }       
            // Enemy spell buffs are computed within the enemy corps, after all its ships are in
            // place.
            WarshipController.RefreshSpellBuff(this.enemyFightCorps.GetShipList(), this.enemyFightCorps.GetShipList());
        }
        // The PvP hit bonus is set once both corps are final, before the entry pass below.
        InitPvpFightProperty();
        foreach (var item in selfFightCorps.GetShipList())
        {
            // Each own ship starts with 0 rage and fires its enter-scene spells. It then goes
            // through Balance(3) and ReSetHp, and its attack after that is stored as
            // EnterBattleAttack.
            item.rageValue = 0;
            item.UseSpellByFightPhasic(SpellFightPhasic.EVENT_SHIP_ENTER_FIGHT_SCENE);
            item.Balance(3);
            item.ReSetHp();
            item.EnterBattleAttack = item.GetFightProperty().atk;
        }

        foreach (var item in enemyFightCorps.GetShipList())
        {
            item.rageValue = 0;
            item.UseSpellByFightPhasic(SpellFightPhasic.EVENT_SHIP_ENTER_FIGHT_SCENE);
            item.Balance(3);
            item.ReSetHp();
            // Boss HP is applied after ReSetHp, as BossHp percent of hpVolume, so it is the last
            // value written.
            if (this.battleMode == BattleMode.WorldBoss)
            {
                item.SetHp(item.GetFightProperty().hpVolume * (worldBossController.BossHp/100f));
            }
            item.EnterBattleAttack = item.GetFightProperty().atk;
        }

        // Damage counters are zeroed after the entry spells have run.
        ClearShipDamage();

        // Saved HP is restored only after the ReSetHp pass, so these values are the last written.
        // Champion and guild war shares are parts of 10000 looked up by posInTeam. For example,
        // 2500 with hpVolume 800 gives 200.
        if (this.battleMode == BattleMode.ChampionGame)
        {
			for(int i=0;i<selfFightCorps.GetShipList().Count;++i)
			{
				AbsWarship ship = selfFightCorps.GetShipList()[i];
				ship.GetMyFightProperty().hp = (championGameController.myChampionGameTeam.shipList[ship.posInTeam].hp*1f/10000f) * ship.GetFightProperty().hpVolume;
			}
			for(int i=0;i<enemyFightCorps.GetShipList().Count;++i)
			{
				AbsWarship ship = enemyFightCorps.GetShipList()[i];
				ship.GetMyFightProperty().hp = (championGameController.enemyChampionGameTeam.shipList[ship.posInTeam].hp*1f/10000f) * ship.GetFightProperty().hpVolume;
			}
        }else if(this.battleMode == BattleMode.GuildWar)
        {
            for (int i = 0; i < selfFightCorps.GetShipList().Count; ++i)
            {
                AbsWarship ship = selfFightCorps.GetShipList()[i];
                ship.GetMyFightProperty().hp = (guildWarManager.myGuildWarTeam.shipList[ship.posInTeam].hp * 1f / 10000f) * ship.GetFightProperty().hpVolume;
            }
            for (int i = 0; i < enemyFightCorps.GetShipList().Count; ++i)
            {
                AbsWarship ship = enemyFightCorps.GetShipList()[i];
                ship.GetMyFightProperty().hp = (guildWarManager.enemyGuildWarTeam.shipList[ship.posInTeam].hp * 1f / 10000f) * ship.GetFightProperty().hpVolume;
            }
        }else if(this.battleMode == BattleMode.GuildGuanka)
        {
            // Guild stage enemies take their raw stored hp, overwriting the percentage set while
            // the corps was built.
            for (int i = 0; i < guildGuankaController.EnemyShipList.Count; i++)
            {
                AbsWarship ship = guildGuankaController.EnemyShipList[i].ship;
                ship.posInTeam = i;
                ship.SetHp(guildGuankaController.EnemyShipList[i].hp);
            }
        }else if(this.battleMode == BattleMode.CrossNationUnionWar_Capture)
        {
            // Only NPC captures restore shares; captures from real players keep the HP from
            // ReSetHp.
            if(crossNationUnionWarController.selectUnionPlayer.isNPC)
            {
                List<int> hpValue = crossNationUnionWarController.GetEnemyShipHpPercentList();
                for (int i = 0; i < enemyFightCorps.GetShipList().Count; ++i)
                {
                    AbsWarship ship = enemyFightCorps.GetShipList()[i];
                    // A ship without a matching share logs an error and keeps its current HP.
                    if (i < hpValue.Count)
                    {
                        ship.GetMyFightProperty().hp = (hpValue[i] / 10000f) * ship.GetFightProperty().hpVolume;
                    }else
                    {
                        Debug.LogError("ERROR_HP_DATA");
                    }
                }
            }
        }else if(this.battleMode == BattleMode.CrossNationUnionWar_Attack || this.battleMode == BattleMode.CrossNationUnionWar_Plunder)
        {
			List<int> hpValue = crossNationUnionWarController.GetEnemyShipHpPercentList();
            for (int i = 0; i < enemyFightCorps.GetShipList().Count; ++i)
            {
                AbsWarship ship = enemyFightCorps.GetShipList()[i];
                if (i < hpValue.Count)
                {
                    ship.GetMyFightProperty().hp = (hpValue[i] / 10000f) * ship.GetFightProperty().hpVolume;
                }else
                {
                    Debug.LogError("ERROR_HP_DATA");
                }
            }
        }

		//通过道具添加的技能， 只针对发起攻击的本舰队起作用！！
		//注意： 这种技能不需要 提前释放！！可以全程添加
		PropController pc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Prop) as PropController;
		// Each prop that carries spell info casts a level 1 spell. The caster is the first own
		// ship, and the targets are the own corps and the enemy corps.
		List<AbsPropDelay> props = pc.GetPropList();
		foreach(AbsPropDelay p in props)
		{
			if(p.GetSpellInfo() != null)
			{
				SpellForPlayer s = SpellFactory.CreatSpell(p.GetSpellInfo().id);
				s.level = 1;
				s.id = p.GetSpellInfo().id;
				s.isOpen = 1;
				s.UseSpell(selfFightCorps.GetShipList()[0], selfFightCorps.GetShipList(), selfFightCorps.GetEnemyFightCorps().GetShipList());
			}
		}
    }


    /// <summary>
    /// 设置Pvp PlusFightProperty 加成属性
    /// </summary>
    public void InitPvpFightProperty()
    {
        // Clears the bonus, then gives it to the stronger side in PvP only. Ships are recalculated
        // afterwards so the bonus takes effect.
        this.myPvpPlusFightProperty.Clear();
        if (this.IsPvp())
        {
            // Example: own power 12000 and enemy power 10000 give a difference of 2000, so the
            // share is 2000/12000 ≈ 0.1667 and the Self side gets hit ≈ 1666.7.
            int plusFightValue = this.selfFightCorps.GetFightPower() - this.enemyFightCorps.GetFightPower();
            float temp = 0;
            if (plusFightValue > 0)
            {
                temp = Mathf.Abs(plusFightValue) * 1.0f / this.selfFightCorps.GetFightPower();
                this.myPvpPlusFightProperty.plusFightCamp = FightCamp.Self;
            }
            else {
                // Equal power also lands here, with a share of 0 and the camp set to Enemy.
                temp = Mathf.Abs(plusFightValue) * 1.0f / this.enemyFightCorps.GetFightPower();
                this.myPvpPlusFightProperty.plusFightCamp = FightCamp.Enemy;
            }
            this.myPvpPlusFightProperty.fightProperty.hit = temp * 10000;//命中修改
            // Every non-null ship on both sides recalculates its fight property so the new bonus
            // is picked up.
            foreach (var item in this.selfFightCorps.GetShipList())
            {
                if (item != null)
                    item.ReSetFightProperty();
            }

            foreach (var item in this.enemyFightCorps.GetShipList())
            {
                if (item != null)
                    item.ReSetFightProperty();
            }
        }
    }

    /// <summary>
    /// 是否Pvp战斗
    /// </summary>
    /// <returns></returns>
    public bool IsPvp()
    {
        // Champion, guild war, cross-server, attack and plunder always count as PvP. Capture
        // counts only against a player who is not an NPC. Military rank and arena count only when
        // the opponent is not a robot.
        if (this.battleMode == BattleMode.ChampionGame ||
          this.battleMode == BattleMode.GuildWar ||  this.battleMode == BattleMode.CrossServerWar || 
            (this.battleMode == BattleMode.CrossNationUnionWar_Capture && this.crossNationUnionWarController.selectUnionPlayer.isNPC == false ) || 
            this.battleMode == BattleMode.CrossNationUnionWar_Attack || this.battleMode == BattleMode.CrossNationUnionWar_Plunder
        )
        {
            return true;
        }else if (this.battleMode == BattleMode.MilitaryRank)
        {
            if(this.militaryRankController.isRobot == false)
            {
                return true;
            }
        }
        else if (this.battleMode == BattleMode.ArenaFight)
        {
            if(this.arenaController.isRobot == false)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 随机天空和水
    /// </summary>
    private void RandomWaterAndSky()
    {
        // Range(1, 6) gives 1 to 5, and 5 is remapped to 7. The possible names are therefore
        // "sky_01" to "sky_04" and "sky_07", with the matching water names.
        int index = UnityEngine.Random.Range(1, 6);
        if(index == 5)
            index = 7;
        SkyBoxName = "sky_0" + index;
        WaterName = "water_0" + index;
    }

    /// <summary>
    /// Resets the cannon timers of every ship on both sides that has a warShip. Null corps, lists
    /// and entries are skipped.
    /// </summary>
    public void ReSetCannonTime()
    {
        if (this.selfFightCorps != null && this.selfFightCorps.GetShipList() != null)
        {
            foreach (var item in this.selfFightCorps.GetShipList())
            {
                if (item != null && item.warShip != null)
                {
                    item.warShip.ReSetCannonTime();
                }
               
            }
        }

        if (this.enemyFightCorps != null && this.enemyFightCorps.GetShipList() != null)
        {
            foreach (var item in this.enemyFightCorps.GetShipList())
            {
                if (item != null && item.warShip != null)
                {
                    item.warShip.ReSetCannonTime();
                }
            }
        }
    }


    void ClearData()
    {
        // Per-battle reward and score fields are emptied and the ships' damage counters are
        // zeroed. The build view is marked as not initialised when it exists.
        ExpNum = 0;
        CaptainPoint = 0;
        Goods.Clear();
        firstRewardGoods.Clear();
        Reward_Currency.Clear();
        DamageValue = 0;
        ClearShipDamage();
        if (BuildViewManager.GetInstance() != null) BuildViewManager.GetInstance().FinishInit = false;

    }

    public void StopBattle()
    {
        // Pauses the fight through ShipController and freezes the countdown.
        ShipController.Instance.ChangeGameState(FightStatus.Pause);
        this.remainingTime.Stop = true;
    }

    public void StartUseSkill(bool isSelfShip)
    {
        // Saves the previous state, switches to UseSkill and freezes the countdown. The captain
        // icon is hidden only for the player's own ships when the spell view is on.
        LastState = gameState;
        gameState = FightStatus.UseSkill;
        this.remainingTime.Stop = true;
        if (isSpellView && isSelfShip)
        {
            FightPanel fightPanel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;
            if (fightPanel != null)
                fightPanel.HideCaptainIcon();
        }
    }

    public void EndUseSkill(bool isSelfShip,bool isUseSpellView = false)
    {
        // Resumes only from states other than Pause and End, so a skill that ends during a pause
        // or after the battle cannot restart the fight.
        if (gameState != FightStatus.Pause && gameState != FightStatus.End)
        {
            gameState = FightStatus.Battle;
            this.remainingTime.Stop = false;
        }
        // The icon comes back only when the caller passes isUseSpellView, which defaults to false.
        if (isUseSpellView && isSelfShip)
        {
            FightPanel fightPanel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;
            if (fightPanel != null)
                fightPanel.ShowCaptainIcon();
        }
    }

    public void ContinueBattle()
    {
        // Resumes the fight through ShipController and restarts the countdown.
        ShipController.Instance.ChangeGameState(FightStatus.Battle);
        this.remainingTime.Stop = false;
        // Time.time ran on through the pause: every ship reloads from now.
        ReSetCannonTime();
    }

    /// <summary>
    /// Zeroes onceMaxDamage and allDamage on every non-null ship on both sides.
    /// </summary>
    public void ClearShipDamage()
    {
        for(int i=0;i< selfFightCorps.GetShipList().Count;i++)
        {
            if(selfFightCorps.GetShipList()[i]!=null)
            {
                selfFightCorps.GetShipList()[i].onceMaxDamage = 0;
                selfFightCorps.GetShipList()[i].allDamage = 0;
            }            
        }
        for (int i = 0; i < enemyFightCorps.GetShipList().Count; i++)
        {
            if (enemyFightCorps.GetShipList()[i] != null)
            {
                enemyFightCorps.GetShipList()[i].onceMaxDamage = 0;
                enemyFightCorps.GetShipList()[i].allDamage = 0;
            }           
        }
    }

    /// <summary>
    /// 记录舰船受伤值
    /// </summary>
    /// <param name="isSpellBall"></param>
    /// <param name="ship"></param>
    /// <param name="damage"></param>
    /// <param name="attack"></param>
    public void RecordShipDamage(bool isSpellBall , AbsWarship ship, float damage, int attack)
    {
        // onceMaxDamage keeps the largest single attack value that did not come from a spell ball,
        // while allDamage adds up every hit. For example, attacks 120 and then 80 leave
        // onceMaxDamage at 120.
        if(!isSpellBall)
        {
            if (attack > ship.onceMaxDamage)
            {
                ship.onceMaxDamage = attack;
            }
        }
        ship.allDamage += damage;
    }


    public bool IsChangeViewEnable()
    {
        GuankaController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        // The view button is enabled only once the player's stage list holds more entries than
        // Config.ShowViewBtnGuanQiaId.
        if (controller.MapList.Count > Config.ShowViewBtnGuanQiaId)
        {
            return true;
        }
        return false;
    }


    public string GetEnemyName()
    {
        // Starts from a configured default name and returns it whenever a mode gives no name or
        // its lookup comes back null.
        string name = Config.ConfigString[3517];
        switch (battleMode)
        {
            case BattleMode.ArenaFight:
                ArenaPlayerInfo arenaPlayerInfo = this.arenaController.GetFightArenaPlayerInfo();
                if (arenaPlayerInfo != null)
                    return arenaPlayerInfo.playerName;
                break;
            case BattleMode.ChampionGame:
                if (this.championGameController.enemyChampionGameTeam != null)
                    return this.championGameController.enemyChampionGameTeam.name;
                break;
            case BattleMode.ClimbingTower:
                break;
            case BattleMode.MilitaryRank:
                MilitaryPlayerData enemyData = this.militaryRankController.GetFightMilitaryEnemyData();
                if (enemyData != null)
                    return enemyData.playerName;
                break;
            case BattleMode.PormeteMilitaryRank:
                // Promotion fights are named after the next rank type (+1). If the pool has no
                // such rank, the player's own rank name is used.
                MilitaryRankInfo militaryRankInfo =  MilitaryRankPool.GetMilitaryRankInfo((ushort)(militaryRankController.militaryRankData.militaryRankType + 1));
                if(militaryRankInfo != null)
                {
                    return militaryRankInfo.militaryName;
                }
                return militaryRankController.rankSelfData.militaryRankInfo.militaryName;
            case BattleMode.ResourceGuanka:
                break;
            case BattleMode.ShipFactory:
                break;
            case BattleMode.WorldBoss:
                OfficerInfo officerInfo = OfficerPool.GetInfo(worldBossController.CaptainId);
                if (officerInfo != null)
                    return officerInfo.name;
                break;
            case BattleMode.GuildWar:
                if (this.guildWarManager.enemyGuildWarTeam != null)
                    return this.guildWarManager.enemyGuildWarTeam.name;
                break;
            case BattleMode.CrossServerWar:
                List<CrossServerWarPlayerData> allEnemiys = this.crossServerWarController.GetEnemyList();
                foreach (CrossServerWarPlayerData data in allEnemiys)
                {
                    // Finds the selected enemy in the enemy list by playerId and returns that
                    // entry's name.
                    if (data.playerId.Equals(this.crossServerWarController.selectEnemy.playerId))
                    {
                        return data.PlayerName;
                    }
                }
                break;
            case BattleMode.CrossNationUnionWar_Capture:
            case BattleMode.CrossNationUnionWar_Attack:
            case BattleMode.CrossNationUnionWar_Plunder:
                if (crossNationUnionWarController.selectUnionPlayer != null)
                    return crossNationUnionWarController.selectUnionPlayer.PlayerName;
                break; 
        }

        return name;
    }



    public FightCamp GetWarShipFightCamp(AbsWarship tShip)
    {
        // Matches by reference against each corps. A ship found in neither corps also counts as
        // Self.
        foreach (var item in selfFightCorps.GetShipList())
        {
            if (item != null && tShip == item)
            {
                return FightCamp.Self;
            }
        }

        foreach (var item in enemyFightCorps.GetShipList())
        {
            if (item != null && tShip == item)
            {
                return FightCamp.Enemy;
            }
        }

        return FightCamp.Self;
    }

    public AbsWarship GetCommaderShip(AbsWarship tShip)
    {
        // Own ships are matched directly; enemy entries are matched through their warShip
        // reference. Returns the matching corps' commander, or null when nothing matches.
        foreach (var item in selfFightCorps.GetShipList())
        {
            if (item != null && tShip == item)
            {
                return selfFightCorps.CommaderShip();
            }
        }

        foreach (var item in enemyFightCorps.GetShipList())
        {
            if (item != null && item.warShip != null && tShip == item.warShip)
            {
                return enemyFightCorps.CommaderShip();
            }
        }

        return null;
    }


    public bool IsUseDefaultView()
    {
        // Only the stage and demo modes use the default view.
        if (this.battleMode == BattleMode.FightDemo || this.battleMode == BattleMode.GUANKA)
        {
            return true;
        }
        return false;
    }

    GuankaController guankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController; }
    }

    WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    ArenaController arenaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController; }
    }

    ClimbingController climbingController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController; }
    }

    MilitaryRankController militaryRankController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController; }
    }

    ShipFactoryController shipFactoryController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController; }
    }

    WorldBossController worldBossController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController; }
    }

    ChampionGameController championGameController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController; }
    }

     GuildGuankaController guildGuankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController; }
    }

    GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

     GuildWarManager guildWarManager
    {
        // The guild war manager is reached through the guild handler, not registered as a handler
        // of its own.
        get { return guildController.guildWarManager; }
    }

     CrossServerWarController crossServerWarController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossServerWar) as CrossServerWarController; }
    }

     CrossNationUnionWarController crossNationUnionWarController
     {
         get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController; }
     }

     /// <summary>
     /// 获取我方本场伤害最高的一条船
     /// </summary>
     /// <returns></returns>
     public AbsWarship GetMyOnceMaxDamageShip()
     {
         // Because of the >= test, the later ship wins a tie. If every value is 0 the last ship is
         // returned, and an empty corps returns null.
         int once =0;
         AbsWarship ship = null;
         for (int i = 0; i < selfFightCorps.GetShipList().Count; ++i)
         {
             if (selfFightCorps.GetShipList() != null && selfFightCorps.GetShipList()[i].onceMaxDamage >= once)
             {
                 once = selfFightCorps.GetShipList()[i].onceMaxDamage;
                 ship = selfFightCorps.GetShipList()[i];
             }
         }
         return ship;
     }

     SchoolHandler schoolController
     {
         get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler; }
     }

   
   
}
