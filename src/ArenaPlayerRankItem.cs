/*
 * Displays one arena ranking row. SetItemValue stores an ArenaPlayerInfo, and Refresh writes its
 * icon, name, level, alliance and fight power into the labels, then shows exactly one of three
 * rank badges. The row's fleet button asks the arena controller for the fleet at that rank and
 * then toggles the fleet view on the arena panel.
 */
using UnityEngine;

public class ArenaPlayerRankItem : MonoBehaviour, IItemValue {
	public UITexture icon;
	public UILabel labName;
	public UILabel labLevel;
	public UILabel labAlliance;
	public UILabel labFightPower;
	public UISprite sprTop3;
	public UISprite sprTop9;
	public ImgNum sprTop50;

	ArenaPlayerInfo arenaPlayerInfo;

	void Awake()
	{
		// Wired once per instance, so the handler uses whatever arenaPlayerInfo holds at click
		// time, not what it held when the row was built.
		ArenaPanel.Button(gameObject, "BtnShowFleet").onClick = go => OnShowFleet();
	}

	public void SetItemValue(object item)
	{
		arenaPlayerInfo = (ArenaPlayerInfo)item;
		Refresh();
	}
	public object GetItemValue()
	{
		return arenaPlayerInfo;
	}

	public void Refresh()
	{
		if (null != arenaPlayerInfo) 
		{
			icon.mainTexture = Resources.Load("Icon/" + Config.PlayerIconPath + "icon" + arenaPlayerInfo.playerIcon) as Texture;
			labName.text = arenaPlayerInfo.playerName.ToString ();
			labLevel.text = "Lv"+arenaPlayerInfo.playerLevel;
			labAlliance.text = arenaPlayerInfo.playerAllianceName.ToString ();
			labFightPower.text = arenaPlayerInfo.playerFightPower.ToString ();
			// Ranks 1 to 3 get fixed badge sprites. Any other value below 4 shows sprTop3 with its
			// sprite name left as it was.
			if(arenaPlayerInfo.playerRanking <4)
			{
				sprTop50.gameObject.SetActive(false);
				sprTop9.gameObject.SetActive(false);
				sprTop3.gameObject.SetActive(true);
				switch (arenaPlayerInfo.playerRanking) 
				{
				case 1:
					sprTop3.spriteName = "jingjichang07";
					break;
				case 2:
					sprTop3.spriteName = "jingjichang08";
					break;
				case 3:
					sprTop3.spriteName = "jingjichang09";
					break;
				}
			}
			else if(arenaPlayerInfo.playerRanking <10)
			{
				sprTop50.gameObject.SetActive(false);
				sprTop3.gameObject.SetActive(false);
				sprTop9.gameObject.SetActive(true);
				// The sprite name is the fixed prefix followed by the rank, so rank 7 gives
				// "000000007".
				sprTop9.spriteName = "00000000"+arenaPlayerInfo.playerRanking;
			}
			else
			{
				sprTop3.gameObject.SetActive(false);
				sprTop9.gameObject.SetActive(false);
				sprTop50.gameObject.SetActive(true);
				// Ranks from 10 up are drawn one digit at a time by ImgNum.
				sprTop50.Num = arenaPlayerInfo.playerRanking;
			}
		}
	}

	public void OnShowFleet()
	{
		ArenaPanel arenaPanel = PanelManager.GetInstance().GetPanel(Config.ArenaPanel) as ArenaPanel;
		if(arenaPanel != null)
		{
			// The fleet request goes out before the panel toggles, and both happen only when the
			// arena panel is found.
			arenaController.ApplyCheckEnemyFleet(arenaPlayerInfo.playerRanking);
			arenaPanel.ShowAndHideArenaPlayerFleet();
		}		
	}

	/// <summary>
	/// Looked up from the player's handlers on every access rather than cached.
	/// </summary>
	ArenaController arenaController
	{
		get {
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
		}
	}
}
