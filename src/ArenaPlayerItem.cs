/*
 * Shows one rival row: the group gives it an ArenaPlayerInfo, and Refresh draws the name, level,
 * ranking, power and icon. Its challenge button refuses while a cooldown runs; otherwise it plays
 * the start sound and asks the controller to challenge this rival by ranking and id. A tap on the
 * row requests the rival's fleet and toggles the enemy fleet popup.
 */
using UnityEngine;

public class ArenaPlayerItem : MonoBehaviour,IItemValue
{
	public UILabel labName;
	public UILabel labLevel;
	public UILabel labRanking;
	public UILabel labFightPower;
	public UITexture icon;

	private ArenaPlayerInfo arenaPlayerInfo;

	void Awake()
	{
		ArenaPanel.Button(gameObject, "BtnChallenge").onClick = go => OnChallenge();
		// The button asks for this rival's fleet, as a tap on the row does, and shows or hides it.
		ArenaPanel.Button(gameObject, "BtnShowFleet").onClick = go => { arenaController.ApplyCheckEnemyFleet(arenaPlayerInfo.playerRanking); OnShowFleet(); };
	}
	
	public void SetItemValue (object item)
	{
		arenaPlayerInfo = (ArenaPlayerInfo)item;
		Refresh();
	}

	public object GetItemValue ()
	{
		return arenaPlayerInfo;
	}

	public void Refresh()
	{
		// A null entry leaves the previous labels in place.
		if(arenaPlayerInfo != null)
		{
			labName.text = arenaPlayerInfo.playerName.ToString();
			labLevel.text = "Lv" + arenaPlayerInfo.playerLevel.ToString();
			labRanking.text = arenaPlayerInfo.playerRanking.ToString();
			labFightPower.text = arenaPlayerInfo.playerFightPower.ToString();
			icon.mainTexture = Resources.Load("Icon/" + Config.PlayerIconPath + "icon" + arenaPlayerInfo.playerIcon) as Texture;
		}
	}

	public void OnChallenge()
	{
		if((int)arenaController.GetChallengeCdTime().currentTime > 0)
		{
			TipManager.GetInstance().ShowTip(TipEnum.ARENA_LIMIT);
			return;
		}
		MusicManager.instance.Play (AudioConfig.UI_BattleBegin, null);
		// The ranking goes out with the request, and the controller keeps the id for the result
		// report.
		arenaController.ApplyChallenge(arenaPlayerInfo.playerRanking,arenaPlayerInfo.playerId);
	}

	public void OnShowFleet()
	{
		ArenaPanel arenaPanel = PanelManager.GetInstance().GetPanel(Config.ArenaPanel) as ArenaPanel;
		if(arenaPanel != null)
		{
			arenaPanel.ShowAndHideArenaPlayerFleet();
		}
	}

	void OnClick ()
	{
		// NGUI calls OnClick on a tap. The fleet is requested only when the arena panel exists,
		// and the popup toggles at once while the fleet data arrives later through the reply.
		ArenaPanel arenaPanel = PanelManager.GetInstance().GetPanel(Config.ArenaPanel) as ArenaPanel;
		if(arenaPanel != null)
		{
			arenaController.ApplyCheckEnemyFleet(arenaPlayerInfo.playerRanking);
			arenaPanel.ShowAndHideArenaPlayerFleet();
		}
	}
	
	private ArenaController arenaController
	{
		get
		{
			ArenaController arenaController = GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.Arena) as ArenaController;
			return arenaController;
		}
	}
}
