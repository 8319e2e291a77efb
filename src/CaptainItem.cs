/*
 * Display-only officer cell: it shows name, icon, quality border and promotion stars, and a click
 * opens the officer's general detail tip.
 */
using System.Collections.Generic;
using UnityEngine;

public class CaptainItem : MonoBehaviour, IItemValue
{
	public UILabel nameLabel;
		
	public UISprite bg;
		
	public CaptainIcon Icon_captian;
		
	private Officer captain;

		
	public List<GameObject> starList;

		
	public bool IsNeedFire;

		
	private SchoolHandler schoolController
	{
		get
		{
			return (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School);
		}
	}

		
	private OfficerHandler captainController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
		}
	}

		
	private void Awake()
	{
		// The click handler is registered in Awake, before any item is set.
		UIEventListener.Get(this.gameObject).onClick = go => this.ShowDetail();
	}

		
	public void SetItemValue(object item)
	{
		// A null item only clears the name; the previous officer stays stored.
		if (item != null)
		{
			this.captain = (Officer)item;
			this.Refresh();
			return;
		}
		this.nameLabel.text = string.Empty;
	}

		
	public object GetItemValue()
	{
		return this.captain;
	}

		
	public void ShowDetail()
	{
		TipManager.GetInstance().ShowAllGoodsDetailTip(this.captain.officerInfo);
	}

		
	public void Refresh()
	{
		if (this.captain == null || this.captain.officerInfo == null)
		{
			return;
		}
		this.nameLabel.text = this.captain.officerInfo.name;
		this.Icon_captian.SetValue(this.captain.officerInfo, this.captain.promotionStarlv, this.captain.rankLv, 0, 0);
		this.bg.spriteName = Config.GetBorderSpriteName(this.captain.officerInfo.quality, true);
		// Stars below promotionStarlv are on and the rest off; for example, 3 lights indices 0 to
		// 2.
		for (int i = 0; i < this.starList.Count; i++)
		{
            if (i < this.captain.promotionStarlv)
            {
                this.starList[i].SetActive(true);
            }
            else
            {
                this.starList[i].SetActive(false);
            }
		}
	}
}
