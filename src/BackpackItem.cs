/*
 * One cell in the backpack grid. SetItemValue receives a BackpackData and fills the count, name,
 * icon and quality border from it. A click is passed to the open BackpackPanel, which stores the
 * selection and asks every cell to update its Select highlight.
 */
using UnityEngine;

public class BackpackItem : MonoBehaviour, IItemValue 
{
	private BackpackData data;
	public UIIcon icon;
	public UILabel num, name;
	public GameObject Select;
	public UISprite border;
	
	private BackpackController backpackController
	{
		get{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
		}
	}	

	void Awake()
	{
		UIEventListener.Get(gameObject).onClick = go => ClickOnItem();
	}
	
	public void SetItemValue(object item)
	{
		data = (BackpackData)item;

		// Each UI part is checked before use, so a cell prefab that lacks a label, icon or border
		// skips it.
		if(num)
		{
			num.text = data.num.ToString();
		}

		if(name)
		{
			name.text = data.GetInfo().name;
		}
		
		if(icon)
		{
			icon.SetIcon(Config.PropIconPath + data.GetInfo().icon,68,68);
		}
		if(border)
		{
			border.spriteName = Config.GetQualityForSpriteName(data.GetInfo().quality);
		}
		
		if(Select)
		{
			if(backpackController.CurData!=null && backpackController.CurData.id==data.id)
			{
				Select.SetActive(true);
			}
			else
			{
				Select.SetActive(false);
			}
		}
		
		// ClickOne sets the highlight again by comparing object references, and its result is the
		// one that remains.
		ClickOne();
	}
	
	public object GetItemValue()
	{
		return this.data;
	}
	
	public void ClickOnItem()
	{
		BackpackPanel bpp = PanelManager.GetInstance().GetPanel(Config.BackpackPanel) as BackpackPanel;
        if (bpp != null)
        {
        	bpp.ClickOnItem(data);
        }

	}
	
	/// <summary>
	/// The panel calls this on every active cell after a click, so only the cell holding the
	/// selected record shows Select.
	/// </summary>
	public void ClickOne()
	{
		if(Select)
		{
			if(backpackController.CurData == data)
			{
				Select.SetActive(true);
			}
			else
			{
				Select.SetActive(false);
			}
		}
	}
}
