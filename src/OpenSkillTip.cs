/*
 * Popup for unlocking a captain's skill at a given index among the non-special skills.
 * ShowOpenSkillTip must run first: it stores the captain and index that OpenSkill and the item
 * lookups rely on, and fills in icon, coloured name, description, how to obtain the item, and
 * owned/needed counts. OpenSkill sends the upgrade only if enough items are held and the skills
 * before this one are already equipped. Closing destroys the popup's whole game object.
 */
using UnityEngine;

public class OpenSkillTip : MonoBehaviour {
    public UIIcon skillIcon;
    public UILabel labelLockSpellName;
    public UILabel labelSkillDis;
    public UILabel labelCount;
    public UILabel labelWay;
    Officer captain;
    int index;
    
    /// <summary>
    /// 显示技能开启tip
    /// </summary>
    /// <param name="captain"></param>
    /// <param name="index"></param>
    public void ShowOpenSkillTip(Officer captain, int index)
    {
        this.captain = captain;
        this.index = index;
        // An index outside the non-special skill list throws here.
        skillIcon.SetIcon(captain.GetCaptianSkillListNoSpecial()[index].spellInfo);
        labelLockSpellName.text = Config.GetColorNotShip(captain.GetCaptianSkillListNoSpecial()[index].spellInfo.quality) + captain.GetCaptianSkillListNoSpecial()[index].spellInfo.name + "[-]";
        labelSkillDis.text = captain.GetCaptianSkillListNoSpecial()[index].GetDes();
        // The needed item is looked up both in the backpack (owned count) and in the item pool
        // (how to obtain it). With no backpack entry the owned count is 0. Example: owning 3 of 5
        // shows "3/5".
        int itemId = captain.officerInfo.GetUpStarNeedItemId(index);
        BackpackData data = backpackController.GetData(itemId);
        BackpackInfo info = ItemPool.GetBackPackInfo(itemId);
        int currentCount = 0;
		if (data == null)
		{
			currentCount = 0;
		}
		else
		{
			currentCount = data.num;
		}

        labelWay.text = info.getDescription;
        if (captain.GetEquipSpellList().Count < index - 1)
        {
            labelCount.text = string.Empty;
        }
        else
        {
            labelCount.text = currentCount + "/" + captain.officerInfo.GetUpStarNeedItemNum(index);
        }
    }
    /// <summary>
    /// 开启技能事件
    /// </summary>
    public void OpenSkill()
    {
        BackpackData data = backpackController.GetData(captain.officerInfo.GetUpStarNeedItemId(index));
        // Too few items shows tip 13002.
        if (data != null&&data.num >= captain.officerInfo.GetUpStarNeedItemNum(index))
        {
            // The upgrade is sent only when exactly index non-special spells are already equipped,
            // so skills unlock in order; otherwise tip 22016 is shown.
            if (captain.GetEquipSpellListNoSpecial().Count == index)
            {
                OfficerAction.GetInstance().UpgradeStar(captain.id);
                OnClose();
            }
            else
            {
                TipManager.GetInstance().ShowTip(22016);
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(13002);
        }
    }

    /// <summary>
    /// 点击关闭当前界面
    /// </summary>
    public void OnClose()
    {
        // Destroys the whole popup object, so each popup is used once.
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 背包系统控制器
    /// </summary>
    BackpackController backpackController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        }
    }
}
