/*
 * Drives the world boss screen from the shared WorldBossController. That controller is looked up
 * fresh on every access. Refresh shows one of five views chosen by bossPanelType: main page,
 * player ranking, guild ranking, guild members or team. Update runs every frame. Before the fight
 * it shows a start countdown, and when that reaches zero it requests boss info and the top ranking
 * and switches the state to Fight. During the fight it swaps between the revive buttons and the
 * fight button, and scrolls the damage feed one row per second. When the feed timer expires it
 * asks for new damage data. Init must run before GetInstance returns this panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldBossPanel : BasePanel
{

    public UIIcon BossIcon;

    public UILabel Label_Name;

    public UILabel Label_Name1;

    public UILabel Label_Name2;

    //boss杀死时间
    public UILabel Label_Time;

    public UILabel Label_Lv;

    public UILabel Label_AddNum;

    public UILabel Label_Killer;

    public UILabel Label_Hp;

    public GameObject BossWin;

    public GameObject GuildWin;

    public GameObject PlayerWin;

    public GameObject MemberWin;

    public GameObject TeamWin;

    public GameObject RankWin;

    public GameObject Btn_Fight;

    public GameObject Btn_AliveFree;
    public GameObject Btn_AliveMoney;

    //伤害榜
    public GameObject DamageWin;

    //活动时间
    public UILabel Label_aliveTime;
	public GameObject Label_Tips;
    public UIGrid RankGuildGrid;//公会排行

    public UIGrid MemberGrid;// 公会成员
    public UIGrid RankPlayerGrid;//玩家排行

    public UIGrid MainPlayerGrid;//玩家排行
    public UIGrid MainGuildGrid;//公会排行
	
    public WorldPlayerItem MyRankPlayer;
    public WorldBossGuildRankItem MyGuild;

    public WorldRankItem MySelfRankItem;

    public WorldBossTeam bossTeam;

    public UILabel label_PageNum_player;

    public UILabel label_PageNum_Guild;

    public BossGuildMemberGroup memberGroup;

    public UIToggle tollgePlayer;

    public UIToggle tollgeGuild;

    public WorldBossPanelType bossPanelType = WorldBossPanelType.BossMainPage;

    /// <summary>
    /// Pools that fill the four grids; their prefabs and first counts are set in Init.
    /// </summary>
    private UIItemListPool MainPlayerItemPool = new UIItemListPool();

    private UIItemListPool MainGuildItemPool = new UIItemListPool();
    private UIItemListPool RankPlayerItemPool = new UIItemListPool();
    private UIItemListPool RankGuildItemPool = new UIItemListPool();

    /// <summary>
    /// Visible damage feed rows; row i shows damageList[playPos + i], or is cleared when that index
    /// runs past the list.
    /// </summary>
    public List<BossDamageItem> damageItemList = new List<BossDamageItem>();
    
    float mWaitTime = 0;

    /// <summary>
    /// 从播放时间
    /// </summary>
    private float mPlayTime = 1f;

    /// <summary>
    /// Next Time.time at which the damage feed moves on; Update pushes it forward by mPlayTime
    /// after each step.
    /// </summary>
    public float NowTime = 0f;

    /// <summary>
    /// Always restarts at page 1. The controller keeps pages 1-based while the request takes a
    /// 0-based index, so page 1 asks for 0. Refresh is not called here.
    /// </summary>
    public void ShowGuild()
    {
        bossPanelType = WorldBossPanelType.RankGuild;

        worldsBossController.GuildRankPageNum = 1;
        WorldBossAction.GetInstance().ApplyRankGuild(worldsBossController.GuildRankPageNum - 1);

    }

    public void ShowPlayerRank()
    {
        bossPanelType = WorldBossPanelType.RankPlayer;

        worldsBossController.PlayerRankPageNum = 1;
        WorldBossAction.GetInstance().ApplyRankPlayer(worldsBossController.PlayerRankPageNum - 1);
    }

    /// <summary>
    /// Only switches the view type; unlike ShowMain and ShowTeam it does not call Refresh.
    /// </summary>
    public void ShowMember()
    {
        bossPanelType = WorldBossPanelType.Member;
    }

    public void ShowMain()
    {
        bossPanelType = WorldBossPanelType.BossMainPage;
        Refresh();
    }

    /// <summary>
    /// Index in damageList of the entry shown in the first feed row.
    /// </summary>
    private int playPos = 0;

    /// <summary>
    /// 重置伤害
    /// </summary>
    public void ReSetPlay()
    {
        // Creates the feed timer on the first call and reuses it after that.
        if (worldsBossController.ApplyDamageTime == null)
        {
            worldsBossController.ApplyDamageTime = TimeManager.GetInstance().AddTime(5f);
        }
        else
        {
            worldsBossController.ApplyDamageTime.currentTime = 5f;
        }

        // The play time is at least 5 seconds, or one second per entry. With 12 entries the timer
        // runs 12 seconds while playPos steps from 0 to 7 at one row per second.
        if (worldsBossController.damageList.Count < 5)
        {
            worldsBossController.ApplyDamageTime.currentTime = 5f;
        }
        else
        {
            worldsBossController.ApplyDamageTime.currentTime = worldsBossController.damageList.Count;
        }
        
        // Starting again from the top of the list lets Update begin playing on the next tick.
        playPos = 0;
        CanPlay = true;
    }
    
    /// <summary>
    /// 能否开始播放
    /// </summary>
    public bool CanPlay = false;

    public bool CanSendDamageMsg = true;

    private float buttonTime = 0;

    /// <summary>
    /// 复活
    /// </summary>
    public void Relive()
    {
        // A press counts on the first use, or when 3 seconds have passed since the last one.
        // Faster presses send nothing, and this timestamp is shared with ReliveForMoney.
        if (buttonTime == 0 || !IsKeyDownTime())
        {
            buttonTime = Time.time;
            // Argument 1 asks for the free revive; ReliveForMoney sends 2 for the paid one.
            WorldBossAction.GetInstance().ApplyReLive(1);
        }

    }

    /// <summary>
    /// 花钱复活
    /// </summary>
    public void ReliveForMoney()
    {
        if (buttonTime == 0 || !IsKeyDownTime())
        {
            buttonTime = Time.time;
            WorldBossAction.GetInstance().ApplyReLive(2);
        }

    }

    /// <summary>
    /// 判断是否超过3秒
    /// </summary>
    /// <returns></returns> 
    private bool IsKeyDownTime()
    {
        // Returns true while less than 3 seconds have passed since the last counted press. A press
        // at 10.0 blocks until 13.0.
        float time = Time.time - buttonTime;//计算按键时间
        if (time >= 3)
        {
            return false;
        }
        else
        {
            return true;
        }
    }


    /// <summary>
    /// 挑战
    /// </summary>
    public void Fight()
    {
		WorldBossAction.GetInstance ().ApplyFight ();
        MusicManager.instance.Play(AudioConfig.UI_BattleBegin);
    }

    #region 翻页
    //伤害排行榜的向上翻页
    public void ShowNextPlayerRank()
    {
        // Stops at the maximum page the controller reports; the request index is the new page
        // minus one.
        if (worldsBossController.PlayerRankPageNum < worldsBossController.PlayerRankPageMaxNum)
        {
            worldsBossController.PlayerRankPageNum++;
            WorldBossAction.GetInstance().ApplyRankPlayer(worldsBossController.PlayerRankPageNum - 1);
        }
    }

    /// <summary>
    /// 伤害排行榜的向下翻页
    /// </summary>
    public void ShowLastPlayerRank()
    {
        // Page 1 is the floor, so the index sent is never negative.
        if (worldsBossController.PlayerRankPageNum > 1)
        {
            worldsBossController.PlayerRankPageNum--;
            WorldBossAction.GetInstance().ApplyRankPlayer(worldsBossController.PlayerRankPageNum - 1);
        }
    }

    /// <summary>
    /// 公会伤害的向上翻页
    /// </summary>
    public void ShowNextGuildRank()
    {
        if (worldsBossController.GuildRankPageNum < worldsBossController.GuildRankPageMaxNum)
        {
            worldsBossController.GuildRankPageNum++;
            WorldBossAction.GetInstance().ApplyRankGuild(worldsBossController.GuildRankPageNum - 1);
        }
    }

    /// <summary>
    /// 公会伤害的向下翻页
    /// </summary>
    public void ShowLastGuildRank()
    {
        if (worldsBossController.GuildRankPageNum > 1)
        {
            worldsBossController.GuildRankPageNum--;
            WorldBossAction.GetInstance().ApplyRankGuild(worldsBossController.GuildRankPageNum - 1);
        }
    }
    #endregion

    public void ShowTeam()
    {
        bossPanelType = WorldBossPanelType.Team;
        Refresh();
    }

    public void ShowHelp()
    {
        TipManager.GetInstance().ShowHelpTip(GameHelpType.WORLD_BOSS);
    }

    /// <summary>
    /// Backs out one level from the current view. Member and team views hand off to their groups,
    /// and WorldBossTeam.Back returns this panel to the main page. Both ranking views go straight
    /// to the main page, and the main page leaves to the war center panel.
    /// </summary>
    public void Back()
    {
        switch (bossPanelType)
        {
            case WorldBossPanelType.BossMainPage:
                PanelManager.GetInstance().ShowPanel(Config.WarCenterPanel, false, false);
                break;
            case WorldBossPanelType.Member:
                memberGroup.ShowGuild();
                break;
            case WorldBossPanelType.Team:
                bossTeam.Back();
                break;
            case WorldBossPanelType.RankPlayer:
            case WorldBossPanelType.RankGuild:
                ShowMain();
                break;
        }

    }


    /// <summary>
    /// Looked up on every use rather than cached. The as-cast gives null if the handler is not a
    /// WorldBossController.
    /// </summary>
    private WorldBossController worldsBossController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController;
        }
    }

    //第一次显示
    public bool CanSendTopMsg = true;


    private static WorldBossPanel instance = null;
    /// <summary>
    /// Null until Init has run, because only Init sets it.
    /// </summary>
    public static WorldBossPanel GetInstance()
    {
        return instance;
    }

    
    void Update()
    {
        // Fight state: the damage window is shown and the start countdown and tips are hidden.
        if (worldsBossController.State == WorldBossController.BossState.Fight)
        {
            DamageWin.SetActive(true);
            Label_Time.gameObject.SetActive(false);

			Label_Tips.SetActive(false);

            // A revive countdown at or below zero means the player may attack again. The fight
            // button then replaces both revive buttons, and the bonus percent is shown.
            if (worldsBossController.AliveTime != null && worldsBossController.AliveTime.currentTime <= 0f)
            {
                // Checking whether the button is already active makes the swap run once per change
                // instead of every frame.
                if (!Btn_Fight.activeInHierarchy)
                {
                    Btn_Fight.SetActive(true);
                    Btn_AliveMoney.SetActive(false);
                    Btn_AliveFree.SetActive(false);
                    Label_aliveTime.gameObject.SetActive(false);
                    Label_Time.gameObject.SetActive(false);
                    Label_AddNum.gameObject.SetActive(true);
                    Label_AddNum.text = worldsBossController.AddPercent.ToString() + "%";
                }
            }
            else
            {
                Label_AddNum.gameObject.SetActive(false);
                if (!Btn_AliveMoney.activeInHierarchy)
                {
                    Btn_Fight.SetActive(false);
                    Btn_AliveMoney.SetActive(true);
                    Btn_AliveFree.SetActive(true);
                    Label_aliveTime.gameObject.SetActive(true);
                    Label_Time.gameObject.SetActive(false);
                }
                // Casting to int drops the fraction, so 4.7 seconds shows as 4.
                int time = (int)(worldsBossController.AliveTime.currentTime);
                Label_aliveTime.text = time.ToString();
            }

            if (worldsBossController.ApplyTopTime != null)
            {
                if (worldsBossController.ApplyTopTime.currentTime <= 0f)
                {
                    // The top ranking is requested once, and only while the main page is open. The
                    // flag stays cleared afterwards, so later frames do not send it again.
                    if (CanSendTopMsg && (this.bossPanelType == WorldBossPanelType.BossMainPage))
                    {
                        WorldBossAction.GetInstance().ApplyTopRank();
                        CanSendTopMsg = false;
                    }

                }
            }

        }
        else
        {
            // Outside the fight, damage playback stops and the countdown layout is set up.
            // Checking whether Label_Time is active limits this to a single switch.
            DamageWin.SetActive(false);
            CanPlay = false;
            if (!Label_Time.gameObject.activeInHierarchy)
            {
                Btn_Fight.SetActive(false);
                Btn_AliveMoney.SetActive(false);
                Btn_AliveFree.SetActive(false);
                Label_aliveTime.gameObject.SetActive(false);
                Label_Time.gameObject.SetActive(true);
                Label_AddNum.gameObject.SetActive(false);

				Label_Tips.SetActive(true);
            }


            if (worldsBossController.StartTime != null)
            {
                // Shows the seconds left until the boss appears, formatted by TimeManager.
                Label_Time.text = TimeManager.TimeToString((int)(worldsBossController.StartTime.currentTime));
                
                // At zero the client fetches info and the top ranking and sets the state to Fight
                // itself. From the next frame Update takes the fight branch.
                if (worldsBossController.StartTime.currentTime <= 0f)
                {
                    WorldBossAction.GetInstance().ApplyInfo();
                    WorldBossAction.GetInstance().ApplyTopRank();
                    //boss开始杀死
                    worldsBossController.State = WorldBossController.BossState.Fight;
                    
                }
            }
        }

        // The damage feed runs only while CanPlay is set and the main page is showing; switching
        // views pauses it without losing playPos.
        if (CanPlay && bossPanelType == WorldBossPanelType.BossMainPage)
        {
            //开始播放伤害
            if (NowTime <= Time.time)
            {
                NowTime = Time.time + mPlayTime;

                // Each step rewrites every row from playPos. With damageList of 8 and five rows,
                // the first step shows entries 0 to 4, and null clears rows past the end.
                for (int i = 0; i < damageItemList.Count; i++)
                {
                    if (i + playPos < worldsBossController.damageList.Count)
                    {
                        damageItemList[i].SetItemValue(worldsBossController.damageList[i + playPos]);
                    }
                    else
                    {
                        damageItemList[i].SetItemValue(null);
                    }
                }

                // playPos stops at count minus 5, so the last five entries stay in view. A list of
                // 5 or fewer never scrolls.
                if (playPos < worldsBossController.damageList.Count - 5)
                {
                    playPos++;
                }
            }

            // When the feed timer runs out, playback stops and fresh damage is requested;
            // ReSetPlay has to be called to start it again.
            if (worldsBossController.ApplyDamageTime.currentTime <= 0f)
            {
                //伤害播放完，重置伤害播放
                CanPlay = false;
                playPos = 0;
                WorldBossAction.GetInstance().ApplyDamage();
            }
        }
    }

    public override System.Collections.IEnumerator Init()
    {

        // Set first so that GetInstance works for code the listeners below may call.
        instance = this;
        // What the prefab wired: the buttons, the rank tabs, a team button, and the member and team
        // windows being the groups themselves.
        UIEventListener.Get(Btn_Fight).onClick = go => Fight();
        UIEventListener.Get(Btn_AliveFree).onClick = go => Relive();
        UIEventListener.Get(Btn_AliveMoney).onClick = go => ReliveForMoney();
        UIEventListener.Get(tollgePlayer.gameObject).onClick = go => ShowPlayerRank();
        UIEventListener.Get(tollgeGuild.gameObject).onClick = go => ShowGuild();
        // The team button is created at runtime as a new child of BossWin and named BtnTeam.
        GameObject btnTeam = NGUITools.AddChild(BossWin);
        btnTeam.name = "BtnTeam";
        UIEventListener.Get(btnTeam).onClick = go => ShowTeam();
        ArenaPanel.Button(PlayerWin, "BtnNextPlayerRank").onClick = go => ShowNextPlayerRank();
        ArenaPanel.Button(PlayerWin, "BtnLastPlayerRank").onClick = go => ShowLastPlayerRank();
        ArenaPanel.Button(GuildWin, "BtnNextGuildRank").onClick = go => ShowNextGuildRank();
        ArenaPanel.Button(GuildWin, "BtnLastGuildRank").onClick = go => ShowLastGuildRank();
        ArenaPanel.Button(BossWin, "BtnHelp").onClick = go => ShowHelp();
        ArenaPanel.Button(BossWin, "BtnRank").onClick = go => ShowPlayerRank();
        ArenaPanel.Button(gameObject, "BtnBack").onClick = go => Back();
        // These two fields are replaced with the groups' own objects, so Refresh shows and hides
        // the groups themselves.
        MemberWin = memberGroup.gameObject;
        TeamWin = bossTeam.gameObject;
        Btn_Fight.SetActive(false);
        Btn_AliveFree.SetActive(false);
        Btn_AliveMoney.SetActive(false);
        // The main page uses the same rank item prefab for players and guilds, since
        // WorldRankItem.SetItemValue handles both types.
        MainPlayerItemPool.Init(Config.WorldRankItem, 5, MainPlayerGrid.gameObject);
        MainGuildItemPool.Init(Config.WorldRankItem, 3, MainGuildGrid.gameObject);

        RankPlayerItemPool.Init(Config.WorldBossPlayerRankItem, 1, RankPlayerGrid.gameObject);
        RankGuildItemPool.Init(Config.WorldBossGuildRankItem, 1, RankGuildGrid.gameObject);
        bossTeam.Init();
        memberGroup.Init();

        // Asks for the first damage list as soon as the panel is set up.
        WorldBossAction.GetInstance().ApplyDamage();

        return base.Init();
    }

    public override void Refresh()
    {
        base.Refresh();

        // Each branch turns on one content window. RankWin frames both ranking views, and the
        // toggles are set to match the view shown.
        if (this.bossPanelType == WorldBossPanelType.RankGuild)
        {
            tollgePlayer.value = false;
            tollgeGuild.value = true;

            BossWin.SetActive(false);
            GuildWin.SetActive(true);
            PlayerWin.SetActive(false);
            MemberWin.SetActive(false);
            TeamWin.SetActive(false);
            RankWin.SetActive(true);

            int pageNum = worldsBossController.GuildRankPageNum;
            int pageMax = worldsBossController.GuildRankPageMaxNum;
            label_PageNum_Guild.text = pageNum + "/" + pageMax;
            List<WorldBossGuild> minGuildList = worldsBossController.RankGuildList;
            RankGuildItemPool.Refresh(minGuildList, "SetItemValue");

            // The row for the player's own guild sits outside the pool.
            MyGuild.SetItemValue(worldsBossController.RankGuildMySelf);
        }
        else if (this.bossPanelType == WorldBossPanelType.BossMainPage)
        {
            BossWin.SetActive(true);
            GuildWin.SetActive(false);
            PlayerWin.SetActive(false);
            MemberWin.SetActive(false);
            TeamWin.SetActive(false);
            RankWin.SetActive(false);

            List<WorldBossPlayer> worldBossPlayerlist = worldsBossController.MainPlayerList;
            MainPlayerItemPool.Refresh(worldBossPlayerlist, "SetItemValue");

            List<WorldBossGuild> BossGuild = worldsBossController.MainGuildList;
            MainGuildItemPool.Refresh(BossGuild, "SetItemValue");

            MySelfRankItem.SetItemValue(worldsBossController.MySelf);

            OfficerInfo officer = worldsBossController.GetCaptain();

            // Reads warshipInfo without a null check, so the boss info must already be set up when
            // the main page refreshes.
            Label_Lv.text = "Lv." + worldsBossController.GetBossInfo().warshipInfo.lv.ToString();

            if (officer != null)
            {
                BossIcon.SetBigIcon(officer);

                //boss名字
                Label_Name.text = officer.name;

                Label_Name1.text = worldsBossController.GetBossInfo().warshipInfo.noteOne;
                Label_Name2.text = worldsBossController.GetBossInfo().warshipInfo.noteTwo;
            }

            //杀手名字
            if (!worldsBossController.KillerName.Equals(string.Empty))
            {
                // The killer line appears only when KillerName is not empty, after the config text
                // prefix.
                Label_Killer.gameObject.SetActive(true);
                Label_Killer.text = Config.ConfigString[1117] + " " + worldsBossController.KillerName;
            }
            else
            {
                Label_Killer.gameObject.SetActive(false);
            }

            if (worldsBossController.State == WorldBossController.BossState.Fight)
            {
                Label_Hp.gameObject.SetActive(true);
                // Boss HP is shown only during the fight, with two decimals, so 37.5 becomes
                // 37.50%.
                Label_Hp.text = worldsBossController.BossHp.ToString("f2") + "%";
            }
            else
            {
                Label_Hp.gameObject.SetActive(false);
            }

        }
        else if (this.bossPanelType == WorldBossPanelType.RankPlayer)
        {
            BossWin.SetActive(false);
            GuildWin.SetActive(false);
            PlayerWin.SetActive(true);
            MemberWin.SetActive(false);
            TeamWin.SetActive(false);
            RankWin.SetActive(true);

            tollgePlayer.value = true;
            tollgeGuild.value = false;

            List<WorldBossPlayer> list = worldsBossController.RankPlayerList;
            // This pool is refreshed through "SetPlayer", the same method the MyRankPlayer row
            // uses, rather than "SetItemValue".
            RankPlayerItemPool.Refresh(list, "SetPlayer");

            int pageNum = worldsBossController.PlayerRankPageNum;
            int pageMax = worldsBossController.PlayerRankPageMaxNum;
            label_PageNum_player.text = pageNum + "/" + pageMax;


            MyRankPlayer.SetPlayer(worldsBossController.RankPlayerMySelf);
        }
        else if (this.bossPanelType == WorldBossPanelType.Member)
        {
            BossWin.SetActive(false);
            GuildWin.SetActive(false);
            PlayerWin.SetActive(false);
            MemberWin.SetActive(true);
            TeamWin.SetActive(false);
            RankWin.SetActive(false);

            // The current guild is handed to the member group before it redraws.
            memberGroup.SetItemValue(worldsBossController.CurGuild);
            memberGroup.Refresh();
            
        }
        else if (this.bossPanelType == WorldBossPanelType.Team)
        {
            BossWin.SetActive(false);
            GuildWin.SetActive(false);
            PlayerWin.SetActive(false);
            MemberWin.SetActive(false);
            TeamWin.SetActive(true);
            RankWin.SetActive(false);

            bossTeam.Refresh();
        }
    }

    /// <summary>
    /// The views Refresh and Back switch on; the main page is the default.
    /// </summary>
    public enum WorldBossPanelType
    {
        BossMainPage = 1,
        RankPlayer = 2,
        RankGuild = 3,
        Team = 4,
        Member = 5,
    }

    public UITexture BgTex;
    void Start()
    {

        // In examine mode the background is replaced by a texture loaded from Resources.
        if (AccountControl.isExamineMode)
        {
            BgTex.mainTexture = Resources.Load<Texture>("ShenheTextures/beijing_quanqiutongji_sh");
        }
    }
}
