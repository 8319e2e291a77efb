/*
 * Shows the star promotion of the handler's prometeTargetOfficer: its current details beside a
 * preview of the same officer one star higher, plus the captains and items the step consumes.
 * Clicking a consume slot opens a pooled list of same-name captains, whose rows add or remove
 * consumed captains in the handler. Closing that list calls Refresh so the slots and counts catch
 * up. OnPromote checks the same counts through IsCanPromote before sending the request, and
 * otherwise shows a blocking tip. CaptainRankInfo, declared alongside, holds one rank row with its
 * name lookup and parsed special properties.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class CaptainPromotePanel : BasePanel
{
	public UILabel labItemCount;
	public PrometCaptainDetail currentDetail;
	public PrometCaptainDetail prometionDetail;
	public List<PrometConsumeCaptainItem> prometConsumeCaptainItemList;
	public GameObject addCaptainObj;
	public UIGrid grid;
	public GameObject disPromoteTip;
	public UILabel labNeedItemCount;
	public UILabel labCaptainName;
	public UILabel labCaptainCount;
	public GameObject consumeObj;
	public GameObject btnPromote;
	public GameObject btnCloseAddCaptain;
	private UIItemListPool captainItemPool = new UIItemListPool();


	private OfficerHandler captainController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
		}
	}

	private BackpackController backpackController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
		}
	}

	public override IEnumerator Init()
	{
		// Pool of ConsumeCaptainDetailItem rows for the add-captain list, starting with one.
		captainItemPool.Init(Config.ConsumeCaptainDetailItem, 1, grid.gameObject);
		UIEventListener.Get(btnPromote).onClick = delegate { OnPromote(); };
		UIEventListener.Get(btnCloseAddCaptain).onClick = delegate { OnCloseAddCaptainTip(); };
		ArenaPanel.Button(disPromoteTip, "btnCloseTip").onClick = go => OnCloseDisPromoteTip();
		ArenaPanel.Button(gameObject, "BtnClose").onClick = go => OnClose();
		// Every consume slot opens the same captain list, whatever its position.
		foreach (PrometConsumeCaptainItem item in prometConsumeCaptainItemList) UIEventListener.Get(item.gameObject).onClick = delegate { ShowAddCaptainTip(); };
		// index is copied on each pass so each label's handler keeps its own skill slot rather
		// than the loop variable's final value.
		for (int i = 0; i < currentDetail.labSkillList.Count; i++) { int index = i; UIEventListener.Get(currentDetail.labSkillList[i].gameObject).onClick = go => ShowOpenSkill(index); }
		// Both popups start hidden.
		addCaptainObj.SetActive(false);
		disPromoteTip.SetActive(false);
		
		return base.Init();
	}

	public override void Refresh()
	{
		base.Refresh();

		currentDetail.Refresh(captainController.prometeTargetOfficer);
		// Builds a preview officer with the same id and infoId, copying level, experience, learnLv
		// and rankLv and adding its default spells.
		Officer newOfficer = captainController.NewOfficer(captainController.prometeTargetOfficer.id, captainController.prometeTargetOfficer.infoId);
		newOfficer.level = captainController.prometeTargetOfficer.level;
		newOfficer.currentExp = captainController.prometeTargetOfficer.currentExp;
		newOfficer.learnLv = captainController.prometeTargetOfficer.learnLv;
		newOfficer.rankLv = captainController.prometeTargetOfficer.rankLv;
		newOfficer.AddAllDefaultSpell();
		// At maximum star level the preview's star level is not raised; otherwise it is one
		// higher, e.g. 2 becomes 3.
		if(!captainController.prometeTargetOfficer.IsMaxPrometionLv)
		{
			newOfficer.promotionStarlv = (byte)(captainController.prometeTargetOfficer.promotionStarlv + 1);
		}
		// Non-special skills are copied at the preview's star level, so the right-hand detail
		// shows skills as they would be after promotion.
		newOfficer.CopySkill(captainController.prometeTargetOfficer.GetCaptianSkillListNoSpecial(), newOfficer.promotionStarlv);
		prometionDetail.Refresh(newOfficer);

		// Past the maximum star level there is no cost, so the cost block is hidden.
		if(captainController.prometeTargetOfficer.IsMaxPrometionLv)
		{
			consumeObj.SetActive(false);
		}
		else
		{
			consumeObj.SetActive(true);

			// officerList holds the captains already chosen for consumption. Slot i shows
			// officerList[i] if there is one, else an empty slot, and slots at or past the
			// required number are hidden. E.g. with 3 needed and 1 chosen, slot 0 is filled, slots
			// 1 and 2 are empty, and the rest are hidden.
			List<Officer> officerList = captainController.GetConsumeCaptainList(newOfficer.infoId);
			// Requirements are read at the current star level, not the preview's.
			int needCaptainNum = captainController.prometeTargetOfficer.officerInfo.GetPromoteNeedCaptainNum(captainController.prometeTargetOfficer.promotionStarlv);
			for(int i = 0; i < prometConsumeCaptainItemList.Count; i++)
			{
				if(i < needCaptainNum)
				{
					prometConsumeCaptainItemList[i].gameObject.SetActive(true);
					if(i < officerList.Count)
					{
						prometConsumeCaptainItemList[i].SetItemValue(officerList[i]);
					}
					else
					{
						prometConsumeCaptainItemList[i].SetItemValue(null);
					}
				}
				else
				{
					prometConsumeCaptainItemList[i].gameObject.SetActive(false);
				}
			}

			BackpackData data = backpackController.GetData(captainController.prometeTargetOfficer.officerInfo.consumeItemId);
			int needItemNum = captainController.prometeTargetOfficer.officerInfo.GetPromoteNeedItemNum(captainController.prometeTargetOfficer.promotionStarlv);
			if(data != null)
			{
				// Green when the owned count covers the need, red otherwise; e.g. 3 owned of 5
				// needed gives a red "3/5".
				labItemCount.text = (needItemNum <= data.num ? "[00ff00]" : "[ff0000]") + data.num + "/" + needItemNum;
			}
			else
			{
				// A missing stack of the consume item counts as zero owned.
				labItemCount.text = "[ff0000]0/" + needItemNum + "[-]";
			}
			labNeedItemCount.text = labItemCount.text;
			labCaptainName.text = captainController.prometeTargetOfficer.officerInfo.name;
			// Green only when the chosen count equals the need exactly.
			labCaptainCount.text = (officerList.Count == needCaptainNum ? "[00ff00]" : "[ff0000]") + officerList.Count + "/" + needCaptainNum;
		}

	}

	public void ShowAddCaptainTip()
	{
		addCaptainObj.SetActive(true);
		// Lists same-name captains, excluding the target itself by id.
		List<Officer> officerList = captainController.GetSameNameCaptain(captainController.prometeTargetOfficer.infoId, captainController.prometeTargetOfficer.id);
		captainItemPool.Refresh(officerList);
		grid.Reposition();
	}

	public void ShowOpenSkill(int index)
	{
		TipManager.GetInstance().ShowOpenSkillTip(captainController.prometeTargetOfficer, index);
	}

	public void OnPromote()
	{
		// On success the request goes to the handler; this method does not refresh the panel
		// itself.
		if(IsCanPromote())
		{
			captainController.ApplyCaptainPromote(captainController.prometeTargetOfficer.id);
		}
		else
		{
			disPromoteTip.SetActive(true);
		}
	}

	public void OnClose()
	{
		ReturnBack();
	}

	/// <summary>
	/// Refresh picks up the captains chosen in the popup.
	/// </summary>
	public void OnCloseAddCaptainTip()
	{
		addCaptainObj.SetActive(false);
		Refresh();
	}

	public void OnCloseDisPromoteTip()
	{
		disPromoteTip.SetActive(false);
	}

	private bool IsCanPromote()
	{
		int needCaptainNum = captainController.prometeTargetOfficer.officerInfo.GetPromoteNeedCaptainNum(captainController.prometeTargetOfficer.promotionStarlv);
		int needItemNum = captainController.prometeTargetOfficer.officerInfo.GetPromoteNeedItemNum(captainController.prometeTargetOfficer.promotionStarlv);
		int itemNum = 0;
		BackpackData data = backpackController.GetData(captainController.prometeTargetOfficer.officerInfo.consumeItemId);
		if(data != null)
		{
			itemNum = data.num;
		}
		// Promotable when at least the required number of captains is chosen and enough items are
		// owned; a missing item stack counts as zero.
		if(needCaptainNum <= captainController.GetConsumeCaptainList(captainController.prometeTargetOfficer.infoId).Count
		   && itemNum >= needItemNum)
		{
			return true;
		}
		return false;
	}

}

public class CaptainRankInfo
{
    public ushort id;
    public byte type;
    public byte junxian;
    public string icon;
    public string lvAddProperty;              //每级增加的初始属性：属性类型1&2&附加值, //type&num;type&num
    public string promoteAddProperty;          //进阶增加的初始属性
    public string promoteAddSpecialProperty;      //进阶增加的特殊属性
    public int lvAddAttack;               //每级增加的攻击力
    public int lvAddHp;                   //每级增加的生命值
    public int promoteAttack;             //进阶增加的攻击力
    public int promoteHp;                 //进阶增加的生命值

    public int lvNeedJh;                  //升级需要精魄数
    public int rankNeedJh;                //进阶需要精魄数
    public int rankNeedCy;                //进阶需要创意
    public int rankNeedKa;                //进阶需要卡牌
    public int rankNeedLv;                //进阶需要等级

    public string rankName
    {
        get
        {
            // junxian is cast to CaptainRankType to pick a localized name from
            // Config.ConfigString; a value outside the listed ranks gives an empty string.
            switch ((CaptainRankType)junxian)
            {
                case CaptainRankType.Ensign:
                    return Config.ConfigString[833];
                case CaptainRankType.Sub_Lieutenant:
                    return Config.ConfigString[834];
                case CaptainRankType.Lieutenant:
                    return Config.ConfigString[835];
                case CaptainRankType.Lieutenant_Commander:
                    return Config.ConfigString[836];
                case CaptainRankType.Commander:
                    return Config.ConfigString[837];
                case CaptainRankType.Captain:
                    return Config.ConfigString[838];
                case CaptainRankType.Commodore:
                    return Config.ConfigString[3523];
                case CaptainRankType.Rear_Admiral:
                    return Config.ConfigString[3524];
                case CaptainRankType.Vice_Admiral:
                    return Config.ConfigString[3525];
                case CaptainRankType.Admiral:
                    return Config.ConfigString[3526];
                case CaptainRankType.Fleet_Admiral:
                    return Config.ConfigString[3527];
                default :
                    return string.Empty;
                			
            }
        }
    }

    /// <summary>
    /// Filled by AddPromoteSpecialProperty and read by the two getters.
    /// </summary>
    private List<SpecialProperty> promoteAddSpecialPropertyList = new List<SpecialProperty>();
    //添加进阶加的特殊属性
    public void AddPromoteSpecialProperty(string str)
    {
        // Expects "id$value", e.g. "12$30" gives propertyId 12 and addPropertyValue 30. With fewer
        // than two parts, an entry without those values set is still added; non-numeric parts make
        // int.Parse throw.
        string[] arry = str.Split('$');
        SpecialProperty pro = new SpecialProperty();
        if (arry.Length > 1)
        {
            pro.propertyId = int.Parse(arry[0]);
            pro.addPropertyValue = int.Parse(arry[1]);
        }
        promoteAddSpecialPropertyList.Add(pro);
    }

    public List<SpecialProperty> GetPromoteAddSpecialPropertyList()
    {
        // Returns the internal list itself, so changes made by callers affect this rank info.
        return promoteAddSpecialPropertyList;
    }

    public SpecialProperty GetPromoteAddSpecialProperty(int id)
    {
        SpecialProperty pro = null;
        // Returns the first entry with a matching propertyId, or null if there is none.
        foreach (SpecialProperty specPro in promoteAddSpecialPropertyList )
        {
            if (specPro.propertyId == id)
            {
                pro = specPro;
                break;
            }
        }

        return pro;
    }


}
