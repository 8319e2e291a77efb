/*
 * Shows one captain skill in an NGUI list slot. SetItemValue takes the SpellForPlayer, greys and
 * locks the slot when the skill is missing or not open, and sets the level label and icon.
 * GetItemValue hands the same object back, and Refresh redraws the label and icon from it.
 */
using UnityEngine;

public class SkillBtnItem : MonoBehaviour,IItemValue
{
    /// <summary>
    /// A colour prefix in NGUI label markup, placed before the "Lv." text.
    /// </summary>
    private const string colorLevel = "[00a8ff]";
    public UIIcon Icon;
    public UISprite capPic;
    public UISprite uiLockSide;
    public UISprite lockedPic;
    public int capId;
    public int skillId;
    public int Num;
    public UILabel skillLevel;
    public UISprite arrowPic;
    public GameObject Select;
    public SpellForPlayer skill;

    private SchoolHandler schoolController
    {
        get { return (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School); }
    }

    public void SetItemValue(object item)
    {
        // An explicit cast, so a non-null item of another type throws InvalidCastException; null
        // is allowed and shows the empty, locked slot.
        skill = (SpellForPlayer)item;
        if (skill == null)
        {
            lockedPic.GetComponent<UISprite>().enabled = true;
            capPic.GetComponent<UISprite>().color = Color.grey;
            skillLevel.text = string.Empty;
            uiLockSide.GetComponent<UISprite>().enabled = false;
        }
        else
        {
            // Only isOpen == 1 counts as open; any other byte value shows the locked, greyed look.
            if (skill.isOpen == 1)
            {
                lockedPic.GetComponent<UISprite>().enabled = false;

                capPic.GetComponent<UISprite>().color = Color.white;
                skillLevel.text = colorLevel + "Lv." + skill.level;
                
            }
            else
            {
                lockedPic.GetComponent<UISprite>().enabled = true;
                capPic.GetComponent<UISprite>().color = Color.grey;
            }

		
			Debug.LogError(skill.spellInfo.icon);
            Icon.SetIcon(Config.SkillIconPath + skill.spellInfo.icon,84,84);     
          
           
        }

    }

    public object GetItemValue()
    {
        return skill;
    }

    public void Refresh()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        OfficerHandler oh = (OfficerHandler)player.GetHandler(HandlerType.Officer);
        SchoolHandler sh = (SchoolHandler)player.GetHandler(HandlerType.School);
        Officer officer = oh.GetOfficer(capId);

        if (officer == null)
            officer = sh.GetCapFromAcademy(capId);

        // Needs a non-null skill, as set by SetItemValue; level 3, for example, gives the prefix
        // followed by "Lv.3".
        skillLevel.text = colorLevel + "Lv." + skill.level; ;
        Icon.SetIcon(Config.SkillIconPath + skill.spellInfo.icon ,84,84); 
    }


    void OnSelect(bool isSelect)
    {
        // Shows the locked sprite's object while the slot is selected and hides it otherwise.
        NGUITools.SetActive(lockedPic.gameObject, isSelect);
    }

  
}
