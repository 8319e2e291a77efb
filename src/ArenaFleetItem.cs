/*
 * Shows one ship slot in an arena fleet view. The group gives it a ship, or null for an empty
 * slot, plus a precomputed fight power and slot index. Refresh draws the icon, the level-coloured
 * name and the power, or blanks all three. Tapping an own slot records that slot's ship id in
 * ArenaController.tmpChangeShipId before opening the ship list panel.
 */
using UnityEngine;

public class ArenaFleetItem : MonoBehaviour,IItemValue
{
	public UITexture icon;
	public UILabel labName;
	public UILabel labFightPower;
	public GameObject infoObj;
	private AbsWarship ship;
	private int fightPower;
	private int index;
	
	public void SetItemValue (object item)
	{
		ship = (AbsWarship)item;
		Refresh ();
	}

	public object GetItemValue ()
	{
		return ship;
	}
	
	void Refresh ()
	{
		if(ship != null)
		{
			icon.mainTexture = Resources.Load(Config.WarShipIconPath + ship.warshipInfo.icon) as Texture;
			labName.text  = Config.GetColorFormLv (ship.warshipInfo.lv) + ship.shipName.ToString();
			labFightPower.text = (fightPower).ToString();
		}
		else
		{
			icon.mainTexture = null;
			labName.text = string.Empty;
			labFightPower.text = string.Empty;
		}
	}

	public void OnClickShipPos ()
	{
		if(ship != null)
		{
			arenaController.tmpChangeShipId = ship.id;
		}
		else
		{
			// 0 marks an empty slot; ApplyChangeSelfFleet then replaces the first zero id in the
			// fleet.
			arenaController.tmpChangeShipId = 0;
		}
		PanelManager.GetInstance().ShowPanel(Config.ShipListPanel, false, false);
	}

	/// <summary>
	/// Must be called before SetItemValue, because the power is drawn only when SetItemValue runs
	/// Refresh.
	/// </summary>
	public void SetFightPower (int fightPower)
	{
		this.fightPower =  fightPower;
	}

	public void SetIndex(int index)
	{
		this.index = index;
	}

	public int GetIndex()
	{
		return index;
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
