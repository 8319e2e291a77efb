/*
 * Shows the arena fight result from the values ArenaController stored in OnApplyEndChallenge.
 * Refresh turns on either the win group or the loss group and fills its labels and rolling
 * numbers, then decides whether the share button appears. Init wires the exit and share buttons;
 * exit and the back action both hand control to the battle controller's scene change. Share sends
 * the stored best ranking as text, through a channel SDK call on one channel and through
 * ShareManager on the others.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArenaFightBalancePanel : BasePanel
{
		public GameObject sucessObj;
		public GameObject failObj;
		public UILabel labWin;
		public UILabel labFail;
		public UINum rankingNumWin;
		public UINum rankingNumFail;
		public UINum diamondNum;
		public UINum pvpPointNumWin;
		public UINum pvpPointNumFail;
		public UINum goldNumWin;
		public UINum goldNumFail;
		public GameObject Btn_Share;
		public UITexture WinTex;
		public UITexture LoseTex;
		private void Start()
		{
			// In examine mode both result images are swapped for alternate textures loaded from
			// Resources.
			if (AccountControl.isExamineMode)
			{
				WinTex.mainTexture = Resources.Load<Texture>("ShenheTextures/zhandoujiesuan_sl_sh");
				LoseTex.mainTexture = Resources.Load<Texture>("ShenheTextures/zhandoujiesuan_sb_sh");
			}
		}
		public override IEnumerator Init ()
		{
				// What the prefab held: each side's widgets under it, the numbers rolling up to their value.
				foreach (Component c in new Component[] { labWin, rankingNumWin, diamondNum, pvpPointNumWin, goldNumWin }) c.transform.parent = sucessObj.transform;
				foreach (Component c in new Component[] { labFail, rankingNumFail, pvpPointNumFail, goldNumFail }) c.transform.parent = failObj.transform;
				foreach (UINum n in GetComponentsInChildren<UINum>(true)) n.CanRoll = true;
				ArenaPanel.Button(gameObject, "BtnExit").onClick = go => OnChangeScene();
				UIEventListener.Get(Btn_Share).onClick = go => Share();
				yield return GameManager.GetInstance().StartCoroutine(base.Init ());
		}

		public override void Refresh ()
		{
				// Only the win side shows diamonds; the loss side has no diamond number.
				if (arenaController.isPlayerWin) {
						sucessObj.SetActive (true);
						failObj.SetActive (false);
						labWin.text = Config.ConfigString [114];
						diamondNum.SetNum (arenaController.gotDiamond);
						rankingNumWin.SetNum (arenaController.bestRainging);
						pvpPointNumWin.SetNum (arenaController.gotPvpPoint);
						goldNumWin.SetNum (arenaController.gotGold);
				} else {
						failObj.SetActive (true);
						sucessObj.SetActive (false);
						labFail.text = Config.ConfigString [115];
						rankingNumFail.SetNum (arenaController.bestRainging);
						pvpPointNumFail.SetNum (arenaController.gotPvpPoint);
						goldNumFail.SetNum (arenaController.gotGold);
				}
		// The share button's visibility is settled in order, and the channel check after this
		// block has the last word. The Russian-area rule may turn the button on, but every channel
		// except the one checked below hides it. On that channel the button is hidden unless the
		// share feature is open; when it is open, the button is switched on only if diamonds were
		// won and is otherwise left as it was.
		if (AccountControl.GetInstance ().GetAreaType () == AreaType.Russian) 
		{
			if (arenaController.gotDiamond != 0) 
			{
				Btn_Share.SetActive (ShareManager.GetInstance ().CanShare ());
			}
		}
		if(AccountControl.Channel == ChannelType.Android_CyteNia)
		{
			FunctionShieldState state = GameManager.GetInstance ().GetPlayer ().GetOpenFunctionState (FunctionShieldType.ShareMission);
			if(state != FunctionShieldState.Open)
			{
				Btn_Share.SetActive (false);
			}
			else
			{
				if (arenaController.gotDiamond != 0)
				{
					Btn_Share.SetActive (true);
				}
			}
		}
		else
		{
			Btn_Share.SetActive (false);
		}
				base.Refresh ();
		}

		public void OnChangeScene ()
		{
				
				// The back action routes here as well, so both ways out of the result screen end
				// in the same scene change.
				battleController.ChangeScene (); 
		}
	public override void ReturnBack ()
	{
		OnChangeScene ();
	}

	//share
	public void Share()
	{
		// On one channel the share goes straight to that channel's SDK with a share template from
		// SharePool; every other channel goes through ShareManager. Both pass the best ranking as
		// text.
		if (AccountControl.Channel == ChannelType.Android_CyteNia)
		{
			Debug.Log("cytenia share ArenaFight go>>>>>>");
			string serverid = arenaController.bestRainging.ToString();
			ShareInfo share = SharePool.GetInfo(ShareType.ArenaFight);
			CyteniaGameSDK.toSharePictureType(serverid, "2", share);
		}
		else
		{
			ChannelType t = AccountControl.Channel;
			string serverid = arenaController.bestRainging.ToString();
			ShareManager.GetInstance().Share_ArenaFight(t, serverid);
		}
	}

	private ArenaController arenaController
	{
		// Looked up fresh on each access, so the panel always reads the current player's arena
		// handler.
		get
		{
			ArenaController arenaController = GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.Arena) as ArenaController;
			return arenaController;
		}
	}

	private BattleController battleController
	{
		get
		{
			BattleController battleController = GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.BATTLE) as BattleController;
			return battleController;
		}
	}
}
