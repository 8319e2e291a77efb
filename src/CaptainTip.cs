/*
 * Presents a captain's details and skills at level one, in a view that switches between a detail
 * pane and a skill-upgrade pane. Show fills everything from an OfficerInfo, selects the first
 * skill and calls RefreshSkill. Clicking a skill item calls SelectSkill, which switches to the
 * upgrade pane and refreshes again. Stats and special properties come from an Officer that the
 * OfficerHandler builds from the captain's id, and the skill items and property labels are fixed
 * slots that the data is written into.
 */
using UnityEngine;
using System.Collections.Generic;

public class CaptainTip : MonoBehaviour
{
    public List<SkillItemTip> skillItemList = new List<SkillItemTip>();
    public OfficerInfo tCap;

    /// <summary>
    /// The skill whose name, level, description and upgrade cost are shown; RefreshSkill reads it
    /// and highlights the matching item.
    /// </summary>
    public SpellInfo curSelectSkill;

    public UILabel capNameLabel;
    public UILabel capDesLabel;

    public UIGrid capSkillGrid;

    public UILabel skillNameLabel;
    public UILabel skillLevelLabel;
    public UILabel skillDesLabel;

    public CaptainShengXingItem skillUpItem;
    public UISprite captainBg;
    public UILabel label_specialSpell;
    public CaptainIcon Icon_Captain;

    public UIPanel skillPanel;
    public UIPanel desPanel;

    public GameObject detailObj;
    public GameObject upgradeSkillObj;

    public UILabel labPrometeSkill;
    public List<GameObject> prometeStarList;

    public UILabel labAttack;
    public UILabel labHp;
    public List<UILabel> labSpecialPropNameList;
    public List<UILabel> labSpecialPropValueList;
    public UIPanel propPanel;


    private BackpackController backpackController
    {
        get
        {
            return (BackpackController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack);
        }
    }

    private OfficerHandler officerHandler
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        }
    }

    void Start()
    {
        // Each skill item passes its own GameObject, so SelectSkill can read its SkillItemTip.
        foreach (SkillItemTip st in skillItemList) UIEventListener.Get(st.gameObject).onClick = go => SelectSkill(go);
        UIEventListener.Get(Icon_Captain.gameObject).onClick = delegate { OnClickIcon(); };
        UIEventListener.Get(skillUpItem.gameObject).onClick = delegate { skillUpItem.SendShengXing(); };
        ArenaPanel.Button(gameObject, "BtnClose").onClick = delegate { Close(); };
    }


    public void Show(OfficerInfo info)
    {
        detailObj.SetActive(true);
        upgradeSkillObj.SetActive(false);
        // Stacks the three child panels one, two and three steps above the tip's own panel, so
        // they draw over it in that order.
        skillPanel.depth = GetComponent<UIPanel>().depth + 1;
        desPanel.depth = GetComponent<UIPanel>().depth + 2;
        propPanel.depth = GetComponent<UIPanel>().depth + 3;


        tCap = info;
        if (tCap != null)
        {
            // The level shown is always 1, matching the Lv.1 label and the level-one upgrade data
            // used in RefreshSkill.
            capNameLabel.text = tCap.name + "  LV1";
            capDesLabel.text = tCap.explain;
            Icon_Captain.SetValue(tCap);

            List<SpellInfo> infos = tCap.GetSpellInfoList();
            // The captain must have no more skills than there are skill items, or indexing
            // skillItemList fails.
            for (int i = 0; i < infos.Count; i++)
            {
                NGUITools.SetActive(skillItemList[i].gameObject, true);
                skillItemList[i].SetSpellInfo(infos[i], i);
            }
            // Hides the slots past the last skill; e.g. 2 skills and 4 items leave items 2 and 3
            // hidden.
            for (int i = infos.Count; i < skillItemList.Count; i++)
            {
                NGUITools.SetActive(skillItemList[i].gameObject, false);
            }


            capSkillGrid.Reposition();
            // With no skills, the previous selection is kept, and RefreshSkill shows it if one
            // exists.
            if (infos.Count > 0)
            {
                curSelectSkill = infos[0];
            }

            RefreshSkill();
            if ((Object)captainBg)
            {
                captainBg.color = Config.GetColor(tCap.quality);
            }
            // GetSpecialSkill is called twice, and its name and description are joined with no
            // separator.
            label_specialSpell.text = tCap.GetSpecialSkill().name + tCap.GetSpecialSkill().description;

            // A captain whose promotion spell id has no entry in SpellPool gets an empty promotion
            // label.
            SpellInfo prometeSpell = SpellPool.GetInfo(tCap.promotionFiveLevelSpell);
            if (prometeSpell != null)
            {
                string color = "[ffffff]";
                if ((Object)labPrometeSkill)
                {
                    labPrometeSkill.text = color + prometeSpell.name + " " + prometeSpell.description + "[-]" + color + Config.ConfigString[2026] + "[-]";
                }
            }
            else
            {
                if ((Object)labPrometeSkill)
                {
                    labPrometeSkill.text = string.Empty;
                }
            }
            // Promotion stars are hidden here for every captain.
            for (int i = 0; i < prometeStarList.Count; i++)
            {
                prometeStarList[i].SetActive(false);
            }

            // A new Officer is built from this captain id, and attack, HP and special values are
            // read from it.
            Officer officer = officerHandler.NewOfficer(0, tCap.id);
            labAttack.text = officer.attackProp.ToString();
            labHp.text = officer.hpVolumeProp.ToString();
            List<SpecialProperty> list = officer.captainRankInfo.GetPromoteAddSpecialPropertyList();
            // For each label slot i, the pair is shown only when the captain has an i-th special
            // property and its id is also in the rank's promotion list; a zero value still hides
            // it. E.g. props [crit, dodge] with only dodge in the list hide slot 0 and show slot 1
            // if its value is non-zero.
            for (int i = 0; i < labSpecialPropNameList.Count; i++)
            {
                bool isActive = false;
                if (i < officer.officerInfo.GetSpecialPropList().Count)
                {
                    for (int j = 0; j < list.Count; j++)
                    {
                        if (list[j].propertyId == officer.officerInfo.GetSpecialPropList()[i].propertyId)
                        {
                            if (officer.GetSpecialProp(i) == 0)
                            {
                                labSpecialPropNameList[i].gameObject.SetActive(false);
                                labSpecialPropValueList[i].gameObject.SetActive(false);
                            }
                            else
                            {
                                labSpecialPropNameList[i].gameObject.SetActive(true);
                                labSpecialPropValueList[i].gameObject.SetActive(true);
                            }

                            SpecialProperty sp = list[j];
                            // Types not listed here keep whatever name text the label already had;
                            // only the value is written.
                            switch ((FightPropertyType)sp.propertyId)
                            {
                            //攻击
                            case FightPropertyType.atk:

                                labSpecialPropNameList[i].text = Config.ConfigString[147];
                                break;
                            //生命值
                            case FightPropertyType.healthVolume:

                                labSpecialPropNameList[i].text = Config.ConfigString[150];
                                break;
                            //暴击
                            case FightPropertyType.crit:

                                labSpecialPropNameList[i].text = Config.ConfigString[148];
                                break;
                            case FightPropertyType.resistCrit:
                                labSpecialPropNameList[i].text = Config.ConfigString[151];
                                break;
                            case FightPropertyType.hit:

                                labSpecialPropNameList[i].text = Config.ConfigString[149];
                                break;
                            case FightPropertyType.dodge:
                                labSpecialPropNameList[i].text = Config.ConfigString[152];
                                break;
                            }

                            labSpecialPropValueList[i].text = officer.GetSpecialProp(i).ToString();

                            isActive = true;
                            // The first matching id in the promotion list decides the slot, so
                            // later duplicates are ignored.
                            break;
                        }
                    }
                    // With no id match, the slot stays hidden even though the captain has the
                    // property.
                    if (!isActive)
                    {
                        labSpecialPropNameList[i].gameObject.SetActive(false);
                        labSpecialPropValueList[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    labSpecialPropNameList[i].gameObject.SetActive(false);
                    labSpecialPropValueList[i].gameObject.SetActive(false);
                }

            }


        } // end of null check
        else
        {
            capNameLabel.text = string.Empty;
            capDesLabel.text = string.Empty;

            skillNameLabel.text = string.Empty;
            skillLevelLabel.text = string.Empty;
            skillDesLabel.text = string.Empty;

            // Zero gold, no icon and zero counts blank the upgrade item; skill items and the
            // captain icon are left as they were.
            skillUpItem.SetItemValue(0, string.Empty, 0, 0);
            for (int i = 0; i < prometeStarList.Count; i++)
            {
                prometeStarList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Highlights the item whose spell is the same object as curSelectSkill, compared by reference,
    /// then writes the skill text and the level-one upgrade requirements to skillUpItem.
    /// </summary>
    public void RefreshSkill()
    {
        //改变状态
        if (curSelectSkill != null)
        {
            for (int i = 0; i < skillItemList.Count; i++)
            {
                if (skillItemList[i].GetSpellInfo() != null)
                {
                    SpellInfo si = skillItemList[i].GetSpellInfo();
                    if (si == curSelectSkill)
                    {
                        NGUITools.SetActive(skillItemList[i].selectObj, true);
                    }
                    else
                    {
                        NGUITools.SetActive(skillItemList[i].selectObj, false);
                    }
                }
                else
                {
                    NGUITools.SetActive(skillItemList[i].selectObj, false);
                }
            }

            skillNameLabel.text = Config.GetColorNotShip(curSelectSkill.quality) + curSelectSkill.name + "[-]";
            skillLevelLabel.text = "Lv.1";
            // Description and upgrade data are both taken for the first level: index 0 and level
            // 1.
            skillDesLabel.text = curSelectSkill.GetDes(0);
            //升级详情
            SpellUpInfo upInfo = SpellPool.GetSkillUpInfo(1);

            int itemId = upInfo.needItemId;
            BackpackInfo bagInfo = null;
            // An item id of 0 means no item is needed, which leaves the icon name empty and the
            // owned count at 0.
            if (itemId != 0)
            {
                bagInfo = ItemPool.GetBackPackInfo(itemId);
            }
            string spriteName = string.Empty;
            if (bagInfo != null)
            {
                spriteName = bagInfo.icon;
            }
            int haveNum = 0;
            // The owned count is 0 when no item is required or the backpack holds none of it.
            BackpackData data = bagInfo != null ? backpackController.GetData(bagInfo.id) : null;
            if (data == null)
            {
                haveNum = 0;
            }
            else
            {
                haveNum = data.num;

            }
            skillUpItem.SetItemValue(upInfo.uplevelNeedGold, spriteName, upInfo.needItemNum, haveNum);



        } // end of 存在判断
        else
        {
            skillNameLabel.text = string.Empty;
            skillLevelLabel.text = string.Empty;
            skillDesLabel.text = string.Empty;

            skillUpItem.SetItemValue(0, string.Empty, 0, 0);
        }
    }

    /// <summary>
    /// Switches to the upgrade pane even when the clicked item has no spell; in that case the
    /// current selection stays.
    /// </summary>
    public void SelectSkill(GameObject spellObj)
    {
        detailObj.SetActive(false);
        upgradeSkillObj.SetActive(true);
        SkillItemTip st = spellObj.GetComponent<SkillItemTip>();
        if (st != null && st.GetSpellInfo() != null)
        {
            curSelectSkill = st.GetSpellInfo();
        }


        RefreshSkill();
    }

    public void OnClickIcon()
    {
        // The two panes are expected to be in opposite states, so flipping both swaps which one is
        // visible.
        detailObj.SetActive(!detailObj.activeSelf);
        upgradeSkillObj.SetActive(!upgradeSkillObj.activeSelf);
    }


    public void Close()
    {
        Object.Destroy(this.gameObject);
    }
}
