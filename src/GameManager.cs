/*
 * Boots and runs the game client as one persistent singleton. On Start it wipes stale downloaded
 * resources, reads the channel from StarController and initialises that channel's SDK. Update then
 * polls each frame until the channel reports ready and starts the Init coroutine. Init loads
 * config, runs InitPools (version check, server list, every data pool in a fixed order, with
 * progress on the start panel), shows user terms and announcements, then starts the channel login.
 * After login, OnLoginSendMsgEnumerator sends staggered server requests; Update also routes
 * Escape, and ChangeLanguage reruns the pool reads through ReloadPool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// ShowUsedTerms sets this false while the terms tip is open and waits frame by frame until it
	/// becomes true again, so the rest of startup is held on it.
	/// </summary>
	public static bool IsNeedUserTerm = true;
	/// <summary>
	/// Same hold-until-true role as IsNeedUserTerm, but for the WP_Gfinder channel's terms tip.
	/// </summary>
	public static bool WPGameUser = true;
	/// <summary>
	/// Set by Quite: true when it creates the exit dialog, false when it cancels an existing one.
	/// </summary>
	private bool loading;
	public bool IsTest = false;
	public bool IsDemo = false;
	public static bool IsChongZhi = false;
	/// <summary>
	/// When true, the next Escape press only clears this flag, so exactly one back press is
	/// swallowed.
	/// </summary>
	public static bool IsChongZhiBack = false;	//是否关闭充值页面，不关闭充值返回键
	public Camera effectCamera;
	/// <summary>
	/// INIT means Init has not started. INITING is set as soon as Init begins, so Update never
	/// starts it a second time. GAME is reached only when resources loaded without a download
	/// error.
	/// </summary>
	private enum GameState {
        INIT = 1,
        INITING = 2,
        GAME = 3,
    }
	public GameLanguage language = GameLanguage.Chinese;
	private GameState gameState = GameState.INIT;
    public GameObject downloaderObj;

	/// <summary>
	/// Assigned only by the first GameManager to run Start, so GetInstance returns null until then.
	/// </summary>
	private static GameManager instance;
	private Player player;
	public UIRoot uiRoot;
	public bool isBDingFB = false;
	public bool isVisitorLogin = false;
	public bool isBdingTips = false;
	public bool isRefrush = false;
	public bool isLow = false;
	public int mycardLevel = 0;
	public static bool isInReview = false;

	public static GameManager GetInstance() {
		return instance;
	}
	
    /// <summary>
    /// Scales the physics gravity y by 30; with a gravity y of -9.81 this returns -294.3.
    /// </summary>
    public float gravity {
        get { return Physics.gravity.y * 30; }
    }

	/// <summary>
	/// Only the first instance initialises. Any later GameManager destroys its own GameObject and
	/// does nothing else.
	/// </summary>
	void Start () {
		if (GetInstance() != null) {
			GameObject.Destroy(this.gameObject);
		}
		else {
			// SystemInfo.systemMemorySize is in megabytes, so devices reporting 512 MB or less are
			// flagged through isLow.
			if(SystemInfo.systemMemorySize <= 512){
				isLow = true;
			}
			// Channel, branch channel and language are copied from StarController, so that
			// singleton must already exist when this Start runs.
			AccountControl.Channel = StarController.GetInstance().channel;
			AccountControl.BranchChannel = StarController.GetInstance().BranchChannel;
			language = StarController.GetInstance().language;
				// With a resource version string, the write folder is deleted only the first time
				// that version is seen, tracked by a PlayerPrefs key of "VersionRes" plus the
				// version. For example, version 3 stores VersionRes3 = 1, so later launches keep
				// the files and the next new version wipes them once. With no version string, the
				// folder is deleted on every launch.
				string ress =Config.GetResourcesVersion();
				if (!string.IsNullOrEmpty(ress))
				{
					Debug.Log ("VersionRes: " + ress);
					int v = PlayerPrefs.GetInt("VersionRes" + ress, 0);
					if (v == 0)
					{
						if (Directory.Exists(ResManager.FileWriteBaseUrl))
						{
							Directory.Delete(ResManager.FileWriteBaseUrl, true);
						}
						PlayerPrefs.SetInt("VersionRes" + ress, 1);
					}
				}
				else
				{
					if (Directory.Exists(ResManager.FileWriteBaseUrl))
					{
						Directory.Delete(ResManager.FileWriteBaseUrl, true);
					}
				}

			// DontDestroyOnLoad targets the root object, so the whole hierarchy holding this
			// component survives scene loads.
			DontDestroyOnLoad(transform.root.gameObject);
			instance = this;
			Application.targetFrameRate = 30;

			// Some branches only raise their config's inited flag. Others, and the empty branch
			// below, do not set the flag Update waits on, so Init does not start for those
			// channels until that flag becomes true.
			if (AccountControl.Channel == ChannelType.Android_UC) {
				UCGameSdk.setLogLevel(UCConfig.logLevel);
				UCGameSdk.setOrientation(UCConfig.orientation);
				UCGameSdk.setLoginUISwitch(UCConfig.loginUISwitch);
				UCGameSdk.initSDK(UCConfig.debugMode, UCConfig.logLevel, UCConfig.cpid, UCConfig.gameid, UCConfig.serverid, UCConfig.servername, UCConfig.enablePayHistory, UCConfig.enableLogout);
			}
			else if (AccountControl.Channel == ChannelType.Android_Mi) {
				MiGameSdk.initSDK();
				MiConfig.inited = true;
			}
			else if (AccountControl.Channel == ChannelType.Android_Oppo) {
				OppoConfig.inited = true;
			}
			else if (AccountControl.Channel == ChannelType.Android_Vivo) {
				VivoConfig.inited = true;
            }
			else if (AccountControl.Channel == ChannelType.Android_BD || AccountControl.Channel == ChannelType.Android_BD_GF) {
			}
			else if (AccountControl.Channel == ChannelType.Android_360) {
				P360GameSdk.initSDK();
				P360Config.inited = true;
			}
			else if (AccountControl.Channel == ChannelType.Android_Tencent) {
				TencentConfig.inited = true;
			}
			else if(AccountControl.Channel == ChannelType.Android_Mzw){
				MzwSdk.initSDK();
			}
			else if( (AccountControl.Channel == ChannelType.Android_DraviTraFB) || (AccountControl.Channel == ChannelType.Android_DraviTra) ){
				DraviTraGameSDK.InitAll();
				DraviTraPaySDK.Init();
			}else if(AccountControl.Channel == ChannelType.Android_CyteNia)
			{
				CyteniaGameSDK.Init();
				Debug.LogError("cytenia  sdk init  >>>>>>>>>>>>>>");
			}

			// These two checks sit outside the else-if chain, so they run in addition to whatever
			// the chain already did.
			if (AccountControl.Channel == ChannelType.Android_Sj || AccountControl.Channel == ChannelType.Android_SjFB) {
				SJSdk.GetInstance().Init();
			}
			if (AccountControl.Channel == ChannelType.Android_LanGang) {
				LanGangSDK.GetInstance().Init();
			}
		}
	}

	/// <summary>
	/// While gameState is INIT, each frame checks the current channel's ready flag and starts Init
	/// once it is true; channels without a flag start on the first frame. Init switches to INITING
	/// before its first yield, so this fires only once.
	/// </summary>
	void Update () {
		switch (gameState) {
		case GameState.INIT:
			if (AccountControl.Channel == ChannelType.Android_UC) {
				if(UCConfig.inited){
					StartCoroutine(Init());
				}
			}
			else if (AccountControl.Channel == ChannelType.Android_Mi) {
				if(MiConfig.inited){
					StartCoroutine(Init());
				}
			}
			else if (AccountControl.Channel == ChannelType.Android_Oppo) {
				if(OppoConfig.inited){
					StartCoroutine(Init());
				}
			}
			else if (AccountControl.Channel == ChannelType.Android_BD || AccountControl.Channel == ChannelType.Android_BD_GF) {
				if(BDConfig.inited){
					StartCoroutine(Init());
				}
			}
			else if (AccountControl.Channel == ChannelType.Android_Tencent) {
				if(TencentConfig.inited){
					StartCoroutine(Init());
				}
			}
			else if (AccountControl.Channel == ChannelType.Android_360) {
				if(P360Config.inited){
					StartCoroutine(Init());
				}
			}
			else if (AccountControl.Channel == ChannelType.Android_Vivo) {
				if(VivoConfig.inited){
					StartCoroutine(Init());
				}
			}else if (AccountControl.Channel == ChannelType.Android_LanGang) {
				if(LanGangSDK.inited){
					StartCoroutine(Init());
				}
			}else if(AccountControl.Channel == ChannelType.Android_Sj || AccountControl.Channel == ChannelType.Android_SjFB){
				StartCoroutine(Init());
			}else{
				StartCoroutine(Init());
			}
			break;
		case GameState.GAME:
			break;
		}
		// Escape handling runs every frame, whatever the init state.
		UpdateKey ();
	}

	/// <summary>
	/// Order matters: config and static strings load before the start panel is shown. PlayerPool is
	/// read here before the panel appears, and again inside InitPools.
	/// </summary>
	IEnumerator Init() {
		Debug.Log ("Game Init");
		BasePanel.AdaptiveUI ();
		// Set before the first yield so Update, running later the same frame, already sees
		// INITING.
		gameState = GameState.INITING;
		yield return StartCoroutine(Config.LoadConfig());
		yield return StartCoroutine(Config.InitConfigStaticStringUnchanged());
		yield return StartCoroutine(new PlayerPool().Read());
		PanelManager.GetInstance().ShowPanel(Config.StartPanel, false, false);
		if (AccountControl.Channel == ChannelType.Android_Huawei) {
			// The key request runs as a separate coroutine and is not yielded on, so Init carries
			// on while it runs.
			StartCoroutine(AccountControl.GetInstance().ObtainHuaweiFloatKey());
            HuaweiConfig.inited = true;
            while (!HuaweiConfig.inited) {
				if (HuaweiConfig.obtainKeyFail) {
					yield break;
				}
                yield return new WaitForSeconds(1.0f);
            }
		}
		// InitPools returns early on a download error, so the check below decides whether login
		// proceeds.
		yield return StartCoroutine (InitPools ());
		if(AccountControl.Channel == ChannelType.Android_LJ){
			LJSDK.Instance.Login("login");
		}
		// Unloading assets, forcing a collection, entering GAME and starting login happen only
		// without a download error. On error gameState stays INITING, and Update has no case for
		// it, so nothing retries.
		if (!ResManager.GetInstance ().isDownloadError) {
			yield return Resources.UnloadUnusedAssets();
			GC.Collect();
			gameState = GameState.GAME;
			if (AccountControl.Channel == ChannelType.Android_UC) {
				UCGameSdk.createFloatButton ();
				UCGameSdk.login (false, string.Empty);
			} else if (AccountControl.Channel == ChannelType.Android_Mi) {
				MiGameSdk.login ();
			} else if (AccountControl.Channel == ChannelType.Android_Oppo) {
				OppoGameSdk.login ();
			} else if (AccountControl.Channel == ChannelType.Android_BD || AccountControl.Channel == ChannelType.Android_BD_GF) {
				if(BDGameSdk.IsInitFinish){
					BDGameSdk.getAnnouncementInfo();
					BDGameSdk.login();
				}
			} else if (AccountControl.Channel == ChannelType.Android_Tencent) {
				TencentSdk.login ();
			} else if (AccountControl.Channel == ChannelType.Android_360) {
				P360GameSdk.login ();
			} else if (AccountControl.Channel == ChannelType.Android_Vivo) {
				VivoGameSdk.login ();
			} else if (AccountControl.Channel == ChannelType.Android_Mzw) {
				MzwSdk.login();
			} else if (AccountControl.Channel == ChannelType.Android_M4399) {
				M4399GameSdk.login ();
            } else if (AccountControl.Channel == ChannelType.Android_Kugou) {
                KugouSdk.login();
			} else if (AccountControl.Channel == ChannelType.Android_Huawei) {
				HuaweiSdk.login ();
			} else if(AccountControl.Channel == ChannelType.Android_AnZhi){
				AnZhiGameSDK.login();
			} else if (AccountControl.Channel == ChannelType.Android_LanGang) {
				LanGangSDK.GetInstance().Login();
			} else if (AccountControl.GetInstance().GetAreaType() == AreaType.America) {
				StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
				if(panel!=null)
					panel.AutoDraviTraLogin();
				int first =  PlayerPrefs.GetInt("Firstlogin");
				if(first == 0)
				{
					DraviTraGameSDK.toSendFBEventsList(0,0);
					PlayerPrefs.SetInt ("Firstlogin",1);
				}
			}else if(AccountControl.Channel == ChannelType.Android_CyteNia)
			{
				CyteniaGameSDK.Login();
			}
            else if (AccountControl.Channel == ChannelType.Android_MoYouYou)
            {
                MoYouYouSDK.login();
            }
            else {
				// Fallback for every other channel and area: the start panel's own auto-login.
				StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
				if(panel!=null)
				panel.AutoLogin();
			}
		}
	}

	/// <summary>
	/// Starts the connection, then yields once per frame until IsConnecting turns false. Yielding
	/// any plain value such as 10 waits a single frame in Unity, not ten. Success or failure is not
	/// reported by this coroutine.
	/// </summary>
	public IEnumerator ConnectServer (string ipStr, ushort post, int type) {
		GameClientNet.NetManager.GetInstance ().ConnectServer (ipStr, post, type);
		while (GameClientNet.NetManager.GetInstance ().IsConnecting ()) {
			yield return 10;
		}
	}

	public Player GetPlayer() {
		return player;
	}

	/// <summary>
	/// Creates the Player lazily and returns the same object on later calls until ClearPlayer drops
	/// it.
	/// </summary>
	public Player NewPlayer() {
		if (player == null) {
			player = new Player();
		}
		return player;
	}

	/// <summary>
	/// Reports percent progress to the start panel while reading each pool in order. The step
	/// values are fixed per call, and the last run of pools reports nothing between 95 and the
	/// closing 100.
	/// </summary>
	public IEnumerator InitPools() {
		SetLoadPro (1);
		SetLoadPro (2);
        Debug.Log("JudgeVersion");
        // Reset before JudgeVersion so the download end flag reflects only this check.
        ResManager.GetInstance().isDownloadEnd = false;
		yield return StartCoroutine (ResManager.GetInstance().JudgeVersion());
        yield return StartCoroutine(Config.InitConfigStaticString());
        // Waits one frame at a time while a network error is flagged; continues only once
        // isNetError clears.
        while (ResManager.GetInstance().isNetError) {
			yield return 1;
		}
		// On a download error, shows the tip that matches updateState and stops. No pools are read
		// and ShowLogin is not reached.
		if (ResManager.GetInstance().isDownloadError) {
			if (ResManager.GetInstance ().updateState == ResManager.UpdateState.TestOver) {
                TipManager.GetInstance().ShowTestOverTip(ResManager.GetInstance().FullGameUrl);
            }
            else if (ResManager.GetInstance ().updateState == ResManager.UpdateState.ForceUpdate) {
                TipManager.GetInstance().ShowUpdateTip(ResManager.GetInstance().GameUrl, ResManager.GetInstance().UpdateVersionInfo);
            }
            else if (ResManager.GetInstance ().updateState == ResManager.UpdateState.VersionNotDownload) {
                TipManager.GetInstance().ShowVersionErrorTip(ResManager.GetInstance().VersionError);
            }
            else if (ResManager.GetInstance ().updateState == ResManager.UpdateState.VersionNotOnLine) {
                TipManager.GetInstance().ShowVersionErrorTip(ResManager.GetInstance().VersionError);
            }
			else if (ResManager.GetInstance().isNetError) {
				TipManager.GetInstance ().ShowFloatTip (Config.ConfigString[1590]);
			}
			else {
				TipManager.GetInstance().ShowFloatTip (Config.ConfigString[1590]);
            }
			yield break;
		}
		// The server list is fetched before any pool is read.
		yield return StartCoroutine(AccountControl.GetInstance().GetServerList());
		SetLoadPro (4);
		yield return StartCoroutine(new PlayerPool().Read());
		SetLoadPro(10);
		yield return StartCoroutine(new CannonPool().Read());
		SetLoadPro(15);
		yield return StartCoroutine(new WarshipPool().Read());
		SetLoadPro(18);
		yield return StartCoroutine(new UnitPool().Read());
		SetLoadPro(21);
		yield return StartCoroutine(new ArtilleryPool().Read());
		SetLoadPro(25);
		yield return StartCoroutine(new OfficerPool().Read());
		SetLoadPro(28);
		yield return StartCoroutine(new ShipBluePrintsPool().Read());
		SetLoadPro(31);
		yield return StartCoroutine(new BuffTriggerConditionPool().Read());
		SetLoadPro(35);
		yield return StartCoroutine(new BuffInfoPool().Read());
		SetLoadPro(38);
		yield return StartCoroutine(new SpellPool().Read());
		SetLoadPro(45);
		yield return StartCoroutine(new ItemPool().Read());
		SetLoadPro(48);
		yield return StartCoroutine(new ShopGoodsPool().Read());
		SetLoadPro(51);
		yield return StartCoroutine(new PropPool().Read());
		SetLoadPro(52);
		yield return StartCoroutine(new TipPool().Read());
		SetLoadPro(53);
		yield return StartCoroutine(new MinePool().Read());
		SetLoadPro(55);
		yield return StartCoroutine(new IslandPool().Read());
		SetLoadPro(56);
		yield return StartCoroutine(new FunctionBuildingPool().Read());
		SetLoadPro(58);
		yield return StartCoroutine(new ConstructionPool().Read());
		SetLoadPro(59);
		yield return StartCoroutine(new GuankaPool().Read());
		SetLoadPro(60);
		yield return StartCoroutine(new MissionPool().Read());
		// Three progress steps are sent back to back with no read between them.
		SetLoadPro(63);
		SetLoadPro(66);
		SetLoadPro(69);
		yield return StartCoroutine(new GuidePool().Read());
		SetLoadPro(72);
		yield return StartCoroutine(new PlotPool().Read());
		SetLoadPro(75);
		yield return StartCoroutine(new NicknamePool().Read());
		SetLoadPro(78);
		yield return StartCoroutine(new SailorPool().Read());
		SetLoadPro(82);
		yield return StartCoroutine(new InstitutePool().Read());
		SetLoadPro(85);
		yield return StartCoroutine(new CurrencyPool().Read());
		SetLoadPro(89);
		yield return StartCoroutine(new AwardMedalsPool().Read());
		yield return StartCoroutine(new ArenaPool().Read());
		SetLoadPro(92);
		yield return StartCoroutine(new RecipesPool().Read());
		yield return StartCoroutine(new ChatPool().Read());
		SetLoadPro(95);
		yield return StartCoroutine(new ClimbingTowerPool().Read());
		yield return StartCoroutine(new VipPool().Read());
		yield return StartCoroutine(new MilitaryRankPool().Read());
		yield return StartCoroutine(new ShipBookPool().Read());
		yield return StartCoroutine(new GuildPool().Read());
		yield return StartCoroutine(new BattleShipFactoryPool().Read());
		yield return StartCoroutine(new GuildMapPool().Read());
		yield return StartCoroutine(new ShieldedWordPool().Read());
		yield return StartCoroutine(new RechargePool().Read());
		yield return StartCoroutine(new ResourceGuankaPool().Read());
		yield return StartCoroutine(new MonthCheckPool().Read());
		yield return StartCoroutine(new ChampionGamePool().Read());
		yield return StartCoroutine(new GuildGuankaPool().Read());
		yield return StartCoroutine(new MedalPool().Read());
		yield return StartCoroutine(new UserTermsPool().Read());
		yield return StartCoroutine(new WarshipReformPool().Read());
		yield return StartCoroutine(new SharePool().Read());
		yield return StartCoroutine(new NotificationPool().Read());
		yield return StartCoroutine(new ActiveRrewardPool().Read());
		yield return StartCoroutine(new CrossNationUnionWarPool().Read());
		yield return StartCoroutine(new NationPool().Read());
		yield return StartCoroutine(new ShareMissionPool().Read());
		yield return StartCoroutine(new PersistTimePool().Read());
		SetLoadPro(100);
		Debug.Log("InitDataPoolEnd");
		// Runs only after every pool is read: user terms (which may wait on the player),
		// notification setup, then the login UI.
		yield return StartCoroutine(ShowUsedTerms());
		NotificationManager.GetInstance().RegisterNotification();
        NotificationManager.GetInstance().StartNotification();
		ShowLogin();
	}

	public IEnumerator ShowUsedTerms(){
		// In the Korea area, a first-time user (FirstGameUser still 0) sees the terms and the loop
		// below holds until IsNeedUserTerm is true again. With any other stored value the flag
		// stays true and the loop exits at once.
		if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea) {
			int first =  PlayerPrefs.GetInt("FirstGameUser",0);
			if(first == 0)
			{
				IsNeedUserTerm = false;
				TipManager.GetInstance().ShowUsedTerms();
			}
			while(!IsNeedUserTerm){
				yield return null;
			}
		}else if(AccountControl.Channel == ChannelType.WP_Gfinder){
			PlayerPrefs.SetInt("WPGameUser",0);//@每次都弹，提示玩家
			int first =  PlayerPrefs.GetInt("WPGameUser",0);
			if(first == 0)
			{
				WPGameUser = false;
				TipManager.GetInstance().ShowUsedTerms();
			}
			// WPGameUser is reset to 0 just before it is read, so on this channel the tip is shown
			// on every call and this loop waits each time.
			while(!WPGameUser){
				yield return null;
			}
		}

        // Announcements are fetched in a parallel coroutine that is not awaited.
        StartCoroutine(GetAnnounce());

        // If a logout was flagged for this channel, login restarts and the flag is cleared, so it
        // happens once per logout.
        if (AccountControl.Channel == ChannelType.Android_LanGang && LanGangSDK.GetInstance().isLoginOut) {
            LanGangSDK.GetInstance().Login();
            LanGangSDK.GetInstance().isLoginOut = false;
        }
        yield return null;
	}

	/// <summary>
	/// Does nothing when the start panel is absent or is not a StartPanel.
	/// </summary>
	public void SetLoadPro(int pro) {
		StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
		if (panel != null)
			panel.SetLoadPro (pro);
	}

	public void ShowLogin() {
		StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
		if (panel != null)
			panel.ShowLogin ();
	}

	/// <summary>
	/// Calls Clear on the player before dropping the reference, so the next NewPlayer builds a
	/// fresh one.
	/// </summary>
	public void ClearPlayer() {
		if (player != null) {
			player.Clear();
			player = null;
		}
	}

	/// <summary>
	/// Stop and start both use the string overload, since Unity's StopCoroutine by name only stops
	/// coroutines started by name. This keeps at most one pending recover timer.
	/// </summary>
	public void StartCurrencyRecoverTimer(int time) {
		StopCoroutine("CurrencyRecoverTimer");
		StartCoroutine("CurrencyRecoverTimer",time);
	}

	public IEnumerator CurrencyRecoverTimer(int time) {
		// The handler is fetched before the wait, so a player must exist when the timer starts.
		// After time seconds, one recover request is sent.
		CurrencyController con = (CurrencyController)GetPlayer().GetHandler(HandlerType.CURRENCY);
		yield return new WaitForSeconds(time);
		con.ApplyRecoverJingLi();
	}

	/// <summary>
	/// Escape follows a priority chain. A pending recharge flag comes first, then an open
	/// announcement, then the main panels (exit prompt or closing overlays), battle, ship house and
	/// guide. Last comes the current panel's own back action, which is skipped while loading.
	/// </summary>
	public void UpdateKey(){	
		if (Input.anyKey && Input.GetKeyDown(KeyCode.Escape)){
			Debug.Log("KeyCode.Escape");
			
			 if (IsChongZhiBack)
               {
                   IsChongZhiBack = false;
               }
               else
             if (PanelManager.GetInstance() != null && PanelManager.GetInstance().GetCurrentPanel() != null){
                 // An open announcement tip takes priority over any panel handling.
                 if(AnnounceTip.GetInstance() != null){
	                  AnnounceTip.GetInstance().Close();                     
	             }else if (PanelManager.GetInstance().GetCurrentPanel() is PlayerPanel ||
				    	PanelManager.GetInstance().GetCurrentPanel() is StartPanel ||
				        PanelManager.GetInstance().GetCurrentPanel() is CreatePlayerPanel ||
				        PanelManager.GetInstance().GetCurrentPanel() is NoticePanel) {
					// During the guide, Escape on these panels prompts exit instead of navigating.
					if (IsInGuide) {
						ShowExit();
					} else if (PanelManager.GetInstance().GetCurrentPanel() is PlayerPanel) {
						PlayerPanel pp=PlayerPanel.instance;
						// On PlayerPanel, Escape first closes the player detail, then cancels
						// building view, and only then prompts exit.
						if(PlayerTitle.GetInstance().playerDetail.gameObject.activeSelf){
							PlayerTitle.GetInstance().playerDetail.Close();
						}else if(pp.IsLookingBuild){
							pp.islandPanel.Cancel();
						}else{
							ShowExit();
						}
					} else {
						ShowExit();
					}
				} else if (PanelManager.GetInstance().GetCurrentPanel() is FightPanel) {
					// Assumes a player exists. Demo battles and the guide prompt exit; otherwise
					// Escape hides the pause overlay if shown, else leaves the fight.
					BattleController con = (BattleController)GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
					if (con.battleMode == BattleMode.FightDemo || IsInGuide) {
						ShowExit();
					} else if (FightPanel.IsShowPauseFight) {
						FightPanel panel = (FightPanel)PanelManager.GetInstance().GetPanel(Config.FightPanel);
						panel.HidePauseFight();
					} else {
						FightPanel panel = (FightPanel)PanelManager.GetInstance().GetPanel(Config.FightPanel);
						panel.ExitFight();
					}
				} else if (PanelManager.GetInstance().GetCurrentPanel() is ShipHousePanel) {
					// Leaving the ship house resets the building camera before returning to
					// PlayerPanel.
					BuildingCamera.instance.CameraReset(); 
					PanelManager.GetInstance().ShowPanel(Config.PlayerPanel);
				} else if (IsInGuide) {
					ShowExit();
				} else if (!LoadingControl.GetInstance().IsLoading()) {
					if(PanelManager.GetInstance().GetCurrentPanel() is ArenaPanel){
						ArenaPanel ap=(PanelManager.GetInstance().GetCurrentPanel()as ArenaPanel);
						ap.OnBack();
					}
					else{
                        BasePanel panel = PanelManager.GetInstance().GetCurrentPanel();
                        if (panel != null) {
                            panel.ReturnBack();
                        }
                    }
				}
			}
		}
	}

	/// <summary>
	/// Channels with their own exit flow call their SDK's exit. The rest, including the two BD
	/// channels, toggle the in-game exit dialog through Quite.
	/// </summary>
	public void ShowExit(){
		if(AccountControl.Channel == ChannelType.Android_LJ){
			LJSDK.Instance.exit();
		}
		else if (AccountControl.Channel == ChannelType.Android_UC) {
            UCGameSdk.exitSDK();
		}else if (AccountControl.Channel == ChannelType.Android_BD || AccountControl.Channel == ChannelType.Android_BD_GF){
			StartCoroutine(GameManager.GetInstance().Quite());
		}else if (AccountControl.Channel == ChannelType.Android_360){
			P360GameSdk.exitSDK();
		}else if(AccountControl.Channel == ChannelType.Android_M4399){
			M4399GameSdk.exitSDK();
		}else if(AccountControl.Channel == ChannelType.Android_AnZhi){
			AnZhiGameSDK.exitSDK();
		}else if(AccountControl.Channel == ChannelType.Android_KuaiYong){
			KuaiYongGameSDK.exitSDK();
		}else if(AccountControl.Channel == ChannelType.Android_Oppo){
			OppoGameSdk.exit();
		}else if(AccountControl.Channel ==ChannelType.Android_CyteNia)
		{
			CyteniaGameSDK.sdkexit();
		}else{
            StartCoroutine(GameManager.GetInstance().Quite());
		}
	}

	//判断是否在引导中
	public bool IsInGuide { 
		get { 
			// Returns false when there is no player, no guide handler or no GuidePanel instance.
			// Otherwise it is true if the guide panel is active or the Mission guide is
			// unfinished.
			GuideController con = null;
			if (GetInstance().GetPlayer() != null) {
				con = (GuideController)GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
			}
			if(con == null) { 
				return false;
			}
			GuidePanel g = GuidePanel.GetInstance();
			if (g == null) {
				return false;
			}
			//引导面板开启或未完成功能引导
			if (g.gameObject.activeSelf || !con.IsFinishGuide(GuideType.Mission)) {
				return true;
			}
			return false;
		} 
	}

	/// <summary>
	/// Works as a toggle. Without an ExitAppliton instance it loads the exit dialog prefab and adds
	/// it under the base window; with one it calls Cenal on it. Resources.Load is synchronous, so
	/// yielding the loaded object only waits one frame.
	/// </summary>
	public IEnumerator Quite(){
		if(ExitAppliton.GetInstance()==null){
			loading = true;
			UnityEngine.Object obj = Resources.Load("Prefabs/Items/ExitDialog");
			yield return obj;
			NGUITools.AddChild(PanelManager.GetInstance().baseWindow, obj as GameObject);
		}else if(ExitAppliton.GetInstance()!=null){
			loading = false;
			ExitAppliton.GetInstance().Cenal();
		}
	}

	public void goMainAnnounnce(){
		StartCoroutine(GetMainAnnounce());
	}

	/// <summary>
	/// Posts the three client version parts. A request error is ignored silently, an empty reply
	/// shows nothing, and otherwise the whole reply becomes the description of a single
	/// announcement.
	/// </summary>
	public IEnumerator GetMainAnnounce(){
        WWWForm form = new WWWForm();
        form.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        form.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        form.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.GetMainAnnounce, form);
		Debug.Log(loginWWW.url);
        yield return loginWWW;
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty)) {
        }
        else {
			List<MainAnnounce> announceList = new List<MainAnnounce>();
			string strList = loginWWW.text;
			MainAnnounce announce = new MainAnnounce ();
			if(string.IsNullOrEmpty(strList))
			{
				yield break;
			}
			announce.des = strList;
			announceList.Add (announce);
			TipManager.GetInstance ().ShowMainAnnounceTip(announceList);
        }
    }

	/// <summary>
	/// The reply is split on '&amp;' into entries, and each entry on '|' into title and
	/// description. For example "A|x&amp;B|y" yields two announcements. Empty pieces such as one
	/// after a trailing '&amp;' are skipped, and the tip is shown even when the list ends up empty.
	/// </summary>
	public IEnumerator GetAnnounce(){
        WWWForm form = new WWWForm();
        form.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        form.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		form.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		// The channel sent is AccountControl's custom channel number, not the raw ChannelType.
		int channel = AccountControl.GetCustomChannel();
		form.AddField("channel", channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.GetAnnounce, form);
		Debug.Log(loginWWW.url);
        yield return loginWWW;
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty)) {
        }
        else {
			List<Announce> announceList = new List<Announce>();
			string[] strList = loginWWW.text.Split(new char[]{'&'});
			for(int i=0;i<strList.Length;i++){
				Announce announce = new Announce ();
				if (strList[i] == null || strList[i].Equals(string.Empty)) {
					continue;
				}
				string[] list =strList[i].Split(new char[]{'|'});
				announce.title = list[0];
				announce.des = list[1];
				announceList.Add (announce);
			}
			TipManager.GetInstance ().ShowAnnounceTip(announceList);
        }
    }

	/// <summary>
	/// Starts the post-login request sequence without waiting for it.
	/// </summary>
	public void OnLoginSendMsg() {
		StartCoroutine(OnLoginSendMsgEnumerator());
	}
	/// <summary>
	/// Runs after login. It sends requests in groups with short pauses between them, some gated by
	/// player level or activity state. It dereferences the current player at once, so a player must
	/// exist.
	/// </summary>
	public IEnumerator OnLoginSendMsgEnumerator() {
		// Pause in seconds between request groups, spreading the requests over several frames.
		float time = 0.1f;
		OrderCache.GetInstance().LoadOrderList((int)GetInstance().GetPlayer().id);//充值成功但未接收到的订单号去补发
		if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian) {
			RussPaySdk.queryInventory();//查询需要补发的订单信息
		}
		if (AccountControl.GetInstance().GetAreaType() == AreaType.America) {
			DraviTraPaySDK.toFindQueryInventoryAsync();
		}
		getNextDayAction.Getinstance ().GetNextDayRunTime();
		PlayerAction.GetInstance().ApplyFunctionShieldState();
		if (AccountControl.Channel == ChannelType.Android_LanGang) {
			LanGangSDK.GetInstance().ShowPopUpWindow("enter_game");
		}
		if(AccountControl.Channel == ChannelType.Android_EFun){
			Player player=GetInstance().GetPlayer();
			EFunGameSdk.ShowEFunPlatform(AccountControl.instance.currentServerId.ToString(),player.id.ToString(),player.name.ToString(),player.level.ToString());
		}
		// Each level gate runs its requests only if the player's level is at least the unlock
		// level ConstructionPool returns for that id.
		if (GetInstance().GetPlayer().level >= ConstructionPool.GetOpenInfo(4).lv) {
			ArenaAction.GetInstance().ApplySeachPlayer();
			yield return new WaitForSeconds(time);
		}
		if (GetInstance().GetPlayer().level >= ConstructionPool.GetOpenInfo(22).lv) {
			ShipFactoryAction.GetInstance().ApplyShipFactoryData();
			yield return new WaitForSeconds(time);
			ShipFactoryAction.GetInstance().ApplyDrawBlueMapData();
			yield return new WaitForSeconds(time);
			ShipFactoryAction.GetInstance().ApplyPlayerBlueMapList();
			yield return new WaitForSeconds(time);
		}
		SchoolAction.GetInstance().ApplyLeightenPosition();
		yield return new WaitForSeconds(time);
		if (GetInstance().GetPlayer().level >= ConstructionPool.GetOpenInfo(20).lv) {
			ClimbingAction.GetInstance().ApplyClimbingData();
			yield return new WaitForSeconds(time);
		}
		LimitActivityController conn = (LimitActivityController)GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY);
		ActivityController conm = (ActivityController)GetPlayer().GetHandler(HandlerType.ACTIVITY);
		conm.ApplyGrowUpActivityInfo();
		yield return new WaitForSeconds(time);
		conm.ApplySevenDayRewardList();
		yield return new WaitForSeconds(time);
		conm.ApplySlotsInfo();
		yield return new WaitForSeconds(time);
		conm.ApplyMonthInfo();
		yield return new WaitForSeconds(time);
		conn.ApplyLimitActivityList();
		///资源关卡
		ResourceGuankaAction.GetInstance().ApplyInfo(1);
		ResourceGuankaAction.GetInstance().ApplyInfo(3);
		ResourceGuankaAction.GetInstance().ApplyInfo(2);
		yield return new WaitForSeconds(time);
		//首充礼包
		ActivityAction.GetInstance().ApplyRurchaseFristData();
		yield return new WaitForSeconds(time);
		//补充GM信息
		if (AccountControl.Channel == ChannelType.Android_LanGang) {
			SystemOptionAction.GetInstance().getGmInfo ();
			SystemOptionAction.GetInstance().sendStartGameGMInfo();
			yield return new WaitForSeconds(time);
		}
		//水果机开启状态
		if (conm.IsOpenActivity(ActivityType.FRUIT_MACHINE)) {
			ActivityAction.GetInstance().ApplyTurn();
		}
		// This pause runs whether or not the turn request was sent; every request after it goes
		// out in the same frame.
		yield return new WaitForSeconds(time);
		ActivityAction.GetInstance().ApplyVIPExp();
		//商店比武币商品
		ShopAction.GetInstance().ApplyShopTsList();
		//判断世界mboss活动开启
		WorldBossAction.GetInstance().ApplyInfo();
		//分享任务
		FunctionShieldState shareState = GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ShareMission);
		// The share mission request is sent only when that function's state is Open.
		if (shareState == FunctionShieldState.Open) {
			ShareMissionAction.GetInstance.ApplyShareMissonGo();
		}
	}


	/// <summary>
	/// Resetting FirstGameUser to 0 makes the Korea path show the terms again. Running
	/// ShowUsedTerms also starts another announcement fetch.
	/// </summary>
	public void ShowUsedTermsAgain(){
		PlayerPrefs.SetInt("FirstGameUser", 0);
		StartCoroutine (ShowUsedTerms ());
	}

	public void SetEffectCamera(int d) {
		effectCamera.depth = d;
	}

	/// <summary>
	/// perLevel is the level before the change, and the tip fires when a threshold is crossed.
	/// &amp;&amp; binds tighter than ||, so Formosa uses only threshold 6 while America and the
	/// LanGang channel use 10, 20 and 30. For example, perLevel 9 with level 10 shows it, but
	/// perLevel 10 with level 12 does not. Requires player to be set.
	/// </summary>
	public void ShowCommentTip(byte perLevel) {
		if (AccountControl.Channel == ChannelType.Android_LanGang || AccountControl.GetInstance().GetAreaType() == AreaType.America || AccountControl.GetInstance().GetAreaType() == AreaType.Formosa) {
			if (AccountControl.GetInstance().GetAreaType() == AreaType.Formosa && perLevel < 6 && player.level >= 6 || AccountControl.GetInstance().GetAreaType() != AreaType.Formosa
				&& (perLevel < 10 && player.level >= 10 || perLevel < 20 && player.level >= 20 || perLevel < 30 && player.level >= 30)) {
				GetInstance().StartCoroutine(ShowCommentTipE());
			}
			// In Formosa, being at exactly level 11 also offers the fan-page prompt.
			if (AccountControl.GetInstance().GetAreaType() == AreaType.Formosa && player.level == 11) {
				GotoFacebookFans();
			}
		}
	}

	//展示评论提示
	public IEnumerator ShowCommentTipE(bool isToShop = false) {
		// For custom channel 1101 the SDK channel code is mapped 11→1, 12→2, 13→3 and 1→4, and any
		// other code keeps 1. The result is appended, so code 12 gives 11012. The trimmed server
		// reply is used as the store URL; a request error or empty reply ends with nothing shown.
		string url = string.Empty;
		string channelAndCode = AccountControl.GetCustomChannel().ToString();
		if (AccountControl.GetCustomChannel() == 1101) {
			string code = "1";
			if (LanGangSDK.GetInstance().channelCode.Equals("11")) {
				code = "1";
			} else if (LanGangSDK.GetInstance().channelCode.Equals("12")) {
				code = "2";
			} else if(LanGangSDK.GetInstance().channelCode.Equals("13")) {
				code = "3";
			} else if(LanGangSDK.GetInstance().channelCode.Equals("1")) {
				code = "4";
			}
			channelAndCode = AccountControl.GetCustomChannel().ToString() + code;
		}
		string getUrl = Config.LoginServerURL + "page/channelDownUrl.jsp?channel=" + channelAndCode +
			"&branch_channel=" + ((byte)AccountControl.BranchChannel).ToString();
		WWW getWWW = new WWW(getUrl);
		yield return getWWW;
		if (getWWW.error != null && !getWWW.error.Equals(string.Empty)) {
			Debug.Log(getWWW.error);
		}
		else {
			url = getWWW.text;
			Debug.Log("url = " + getWWW.text);
		}
		if (!string.IsNullOrEmpty(url)) {
			// A CommentTip value of 0, keyed per player id in Formosa, gates the tip and the
			// reward request. The shop path opens the URL regardless, and requests reward type 1
			// only when the value is 0 and the channel is not LanGang.
			int state = PlayerPrefs.GetInt("CommentTip",0);
			if (AccountControl.GetInstance().GetAreaType() == AreaType.Formosa) {
				state = PlayerPrefs.GetInt("CommentTip" + player.id,0);
			}
			url = url.Trim();
			if (!isToShop) {
				if (state == 0) {
					TipManager.GetInstance().ShowCommentTip(url);
				}
			} else {
				if (state == 0 && AccountControl.Channel != ChannelType.Android_LanGang) {
					SystemOptionAction.GetInstance().ApplyShopComment(1);//申请评论反馈奖励
				}
				Application.OpenURL(url);
			}
		}
	}

	//去商店评论
	public void ToShopComment(string url) {
        // CommentTip is set to 1 even when url is empty. Opening the link, and requesting the
        // reward outside LanGang, happen only for a non-empty url.
        PlayerPrefs.SetInt("CommentTip",1);
		string code = AccountControl.GetCustomChannel().ToString();
		if (AccountControl.Channel == ChannelType.Android_LanGang) {
			code += LanGangSDK.GetInstance().GetChannelCode();
		}
		ChannelInfo into=PlayerPool.GetChannelInfoById(code);
		if(!string.IsNullOrEmpty(url)){
			if (AccountControl.Channel != ChannelType.Android_LanGang) {
				SystemOptionAction.GetInstance().ApplyShopComment(1);//申请评论反馈奖励
			}
			Application.OpenURL(url);
		}
	}

	/// <summary>
	/// Queries status by the numeric ChannelType value and stores mycard through SetMyCard on
	/// success. The current panel is refreshed whether or not the request failed.
	/// </summary>
	public IEnumerator GetStatus(){
		string url = string.Empty;
		string getUrl = Config.LoginServerURL + "getStatus?channel=" + ((int)AccountControl.Channel).ToString(); 
		WWW curl=new WWW(getUrl);
		yield return curl;
		if (curl.error != null && !curl.error.Equals(string.Empty)) {
			Debug.Log(curl.error);
		}else { 
			url = curl.text;
			JsonData json = JsonMapper.ToObject(curl.text);
			SetMyCard(curl.text);
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	
	/// <summary>
	/// Any exception while parsing the JSON or casting the mycard field to int is swallowed,
	/// leaving mycardLevel unchanged.
	/// </summary>
	public void SetMyCard(string str){
		try{
			JsonData json = JsonMapper.ToObject(str);
			mycardLevel = (int)json["mycard"];
		}catch(System.Exception){}
	}

	public void GotoFacebookFans(bool isDirect = false) {
		// The stored state is read only in Formosa; elsewhere it stays 0, so the prompt or the
		// reward request always applies. isDirect false shows the prompt, and true requests reward
		// type 2 when state is 0 before opening the fan page.
		int state = 0;
		if (AccountControl.GetInstance().GetAreaType() == AreaType.Formosa) {
			state = PlayerPrefs.GetInt("FacebookFansTip" + player.id,0);
		}
		if (!isDirect) {
			if (state == 0) {
				TipManager.GetInstance().ShowGotoFacebookFans();
			}
		} else {
			if (state == 0) {
				SystemOptionAction.GetInstance().ApplyShopComment(2);//申请FB粉丝页反馈奖励
			}
			SJSdk.GetInstance().GotoFans();
		}
	}

	public void SendCommentReward(byte id) {
	}

	/// <summary>
	/// Android only: calls the static getMacAddress on the Java class through AndroidJavaClass. The
	/// using block disposes that Java reference afterwards.
	/// </summary>
	public static string GetMacAddress() {
		string macCode = string.Empty;
		using (AndroidJavaClass jc = new AndroidJavaClass("cn.gamesdk.unity3d.PermissionRequestSDK")) {
			macCode = jc.CallStatic<string>("getMacAddress");
		}
		return macCode;
	}

	/// <summary>
	/// Unity's device identifier, returned as given by SystemInfo.
	/// </summary>
	public static string GetDeviceID() {
		return SystemInfo.deviceUniqueIdentifier;
	}

    /// <summary>
    /// Acts only while a player exists: pausing schedules a one-off notification and resuming
    /// cancels it.
    /// </summary>
    void OnApplicationPause(bool paused) {
        if (player != null) {
            if (paused) {
                if (GameManager.GetInstance().GetPlayer() != null) {
                    NotificationManager.GetInstance().StartOnceNotification();
                }
            } else {
                NotificationManager.GetInstance().CancelOnceNotification();
            }
        }
    }

    /// <summary>
    /// 重新加载数据
    /// </summary>
    public IEnumerator ReloadPool() {
        // Rereads the same pools as InitPools in the same order, without the version check or
        // server list. Progress goes 1 to 6 for the first six steps, then rises by 2 per pool:
        // OfficerPool gets 8, UserTermsPool 86, and the last pro += 2 passes 102 before
        // SetLoadPro(100).
        int pro = 6;
        SetLoadPro(1);
        yield return StartCoroutine(Config.InitConfigStaticString());

        SetLoadPro(2);
        yield return StartCoroutine(new PlayerPool().Read());

        SetLoadPro(3);
        yield return StartCoroutine(new CannonPool().Read());

        SetLoadPro(4);
        yield return StartCoroutine(new WarshipPool().Read());

        SetLoadPro(5);
        yield return StartCoroutine(new UnitPool().Read());

        SetLoadPro(6);
        yield return StartCoroutine(new ArtilleryPool().Read());

        SetLoadPro(pro += 2);
        yield return StartCoroutine(new OfficerPool().Read());

        SetLoadPro(pro += 2);
        yield return StartCoroutine(new ShipBluePrintsPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new BuffTriggerConditionPool().Read());

        SetLoadPro(pro += 2);
        yield return StartCoroutine(new BuffInfoPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new SpellPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new ItemPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new ShopGoodsPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new PropPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new TipPool().Read());

        SetLoadPro(pro += 2);
        yield return StartCoroutine(new MinePool().Read());

        SetLoadPro(pro += 2);
        yield return StartCoroutine(new IslandPool().Read());

        SetLoadPro(pro += 2);
        yield return StartCoroutine(new FunctionBuildingPool().Read());

        SetLoadPro(pro += 2);
        yield return StartCoroutine(new ConstructionPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new GuankaPool().Read());

        SetLoadPro(pro += 2);
        yield return StartCoroutine(new MissionPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new GuidePool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new PlotPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new NicknamePool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new SailorPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new InstitutePool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new CurrencyPool().Read());
 
		SetLoadPro(pro += 2);
		yield return StartCoroutine(new AwardMedalsPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new ArenaPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new RecipesPool().Read());
		
		SetLoadPro(pro += 2);
		yield return StartCoroutine(new ChatPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new ClimbingTowerPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new VipPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new MilitaryRankPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new ShipBookPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new GuildPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new BattleShipFactoryPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new GuildMapPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new ShieldedWordPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new RechargePool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new ResourceGuankaPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new MonthCheckPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new ChampionGamePool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new GuildGuankaPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new MedalPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new UserTermsPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new WarshipReformPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new SharePool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new NotificationPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new ActiveRrewardPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new CrossNationUnionWarPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new NationPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new ShareMissionPool().Read());

		SetLoadPro(pro += 2);
		yield return StartCoroutine(new PersistTimePool().Read());

		SetLoadPro(100);
    }

    /// <summary>
    /// 替换语言
    /// </summary>
    public IEnumerator ChangeLanguage(string str) {
        // Returns at once when str equals the saved CurLanguage. An empty saved value never
        // matches, so the first change always runs.
        string curLanguage = PlayerPrefs.GetString("CurLanguage", string.Empty);
        if (!string.IsNullOrEmpty(curLanguage) && curLanguage.Equals(str)) {
            yield break;
        }
        // The new language is saved before the strings reload, then the title instance is dropped.
        // Relogin, hiding the start panel's login and language objects, the pool reload and
        // ShowLogin follow in that order.
        PlayerPrefs.SetString("CurLanguage", str);
        PlayerTitle.DeleteInstance();
		yield return StartCoroutine(Config.InitConfigStaticString());
		yield return GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
		StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
		if (panel != null) {
			panel.LoginObj.SetActive(false);
			panel.languageObj.SetActive(false);
		}
        yield return StartCoroutine(ReloadPool());
        ShowLogin();
    }

    /// <summary>
    /// 获取当前平台Id
    /// </summary>
    public static int GetPlatformId() {
        return 4;
    }

    public ChongZhiController chongZhiController {
        get {
            // Looked up through the current player on every access, so a player must exist.
            return (ChongZhiController)GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi);
        } 
    }
}
