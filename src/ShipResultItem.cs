/*
 * Fills one battle result row from an AbsWarship: icon, name, damage taken as hpVolume minus hp,
 * and remaining and full durability. GetItemValue returns this component, not the ship.
 */
using UnityEngine;

public class ShipResultItem : MonoBehaviour , IItemValue {
	
	public AbsWarship ship;
	public UINum Harm;
	public UINum Rest;
	public UINum All;
	
	public UILabel Name;
	public UIIcon UiIcon;

	public void SetItemValue(object item)
	{
		ship = (AbsWarship)item;
		
		
		UiIcon.SetIcon<AbsWarship>(ship,256,128);
		
		
		Name.text 	=  ship.shipName;
		Harm.num 	=  (int)(ship.GetFightProperty().hpVolume - ship.GetFightProperty().hp);
		Rest.num 	=  (int)ship.GetDurability();
		All.num 	=  ship.GetWarshipInfo().durability;
	}
	
	public object GetItemValue()
	{
		return this;
	}
}
