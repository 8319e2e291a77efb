/*
 * Drives the captain rank-up card. Given an Officer, it shows the current attack, HP and special
 * properties next to the values the captain would have after the next talent step or rank
 * promotion. It then fills a row of consume slots with the captain-point cost, an optional item
 * cost and the duplicate captains to be consumed. The preview values come from a second Officer
 * built with the next learnLv or rankLv. Clicking an empty captain slot opens a picker of
 * same-name captains. Closing the picker makes the officer handler recheck its consume list and
 * refreshes the current panel.
 */
using System.Xml.Serialization;

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 船长升阶Item
/// </summary>
public class CaptainRankItem : MonoBehaviour, IItemValue
{

    public UILabel labRankName;
    public UILabel labAttack;
    public UILabel labHp;
    public UILabel labLearnLv;
	/// <summary>
	/// The name and value label lists are indexed together by row, so the value list must hold at
	/// least as many labels as the name list.
	/// </summary>
	public List<UILabel> labSpecialPropNameList;
	public List<UILabel> labSpecialPropValueList;

	/// <summary>
	/// Slot order matters: Refresh uses index 0 for the captain-point cost, index 1 for the item
	/// cost when one is needed, and the later slots for consumed captains.
	/// </summary>
	public List<CaptainRankConsumeItem> promoteRankConsumeItemList;
	public UIGrid grid;

    public GameObject maxObj;

    public GameObject addConsumeCaptainObj;
    public UIGrid consumeGrid;
    /// <summary>
    /// Fills consumeGrid with one entry per candidate captain when the picker opens.
    /// </summary>
    UIItemListPool captainItemPool = new UIItemListPool();

	public Animation captainLearnAni;

    private Officer captain;

    void Start()
    {
        // The pool must be initialised here, before ShowAddCaptainTip calls Refresh on it.
        captainItemPool.Init(Config.ConsumeCaptainDetailItem, 1, consumeGrid.gameObject);
        // An item slot shows the item's detail; a captain slot, filled or empty, picks duplicates.
        foreach (CaptainRankConsumeItem cr in promoteRankConsumeItemList)
        {
            // Copying the loop variable gives each click delegate its own slot. Under older C#
            // rules the foreach variable is shared across iterations, so without the copy every
            // delegate would see the last slot.
            CaptainRankConsumeItem slot = cr;
            // A slot holding a Currency (the captain-point cost) ignores clicks.
            UIEventListener.Get(slot.gameObject).onClick = delegate { if (slot.GetItemValue() is BackpackData) slot.OnShowPropDetail(); else if (!(slot.GetItemValue() is Currency)) ShowAddCaptainTip(); };
        }
        // Wires the picker's close button and keeps the picker hidden until an empty slot is
        // clicked.
        ArenaPanel.Button(addConsumeCaptainObj, "btnCloseAddCaptain").onClick = go => OnCloseAddCaptainTip();
        addConsumeCaptainObj.SetActive(false);
    }

	

    /// <summary>
    /// A non-Officer argument throws InvalidCastException at the cast. Null is accepted and makes
    /// Refresh hide the slots.
    /// </summary>
    public void SetItemValue(object item)
    {
        captain = (Officer)item;
        Refresh();


    }

    public object GetItemValue()
    {
        return captain;

    }

    public void Refresh()
    {
        // With no captain, only the consume slots and the max marker are hidden; the labels keep
        // whatever they last showed.
        if (captain == null)
        {
            foreach (CaptainRankConsumeItem cr in promoteRankConsumeItemList)
            {
                cr.gameObject.SetActive(false);
            }
            maxObj.SetActive(false);
            return;
        }

        // nextInfo is a preview copy that shares infoId and level and differs only in learnLv and
        // rankLv. Talent learning takes priority: it raises learnLv by one at the same rank, while
        // a promotion raises rankLv by one and resets learnLv to 0. With neither flag set, both
        // fields stay as the new Officer has them.
        Officer nextInfo = new Officer();

        nextInfo.infoId = captain.infoId;
        nextInfo.level = captain.level;


        if (captain.IsLearnEnable)
        {
            // The byte cast wraps around, so a learnLv of 255 would give 0.
            nextInfo.learnLv = (byte)(captain.learnLv + 1);
            nextInfo.rankLv = captain.rankLv;
        }
        else if (captain.IsPromoteRankEnable)
        {
            nextInfo.learnLv = 0;
            nextInfo.rankLv = (byte)(captain.rankLv + 1);
        }


        labRankName.text = captain.captainRankInfo.rankName;
        // Example: learnLv 3 shows "+3", and learnLv 0 shows nothing.
        labLearnLv.text = (captain.learnLv == 0) ? string.Empty : "+" + captain.learnLv;

        // At rankLv 11 only the current value is shown. Otherwise the text reads current → next,
        // with the next value inside an NGUI colour tag, e.g. "120  →  [00ff00]150[-]".
        if (captain.rankLv == 11)
        {
            labAttack.text = captain.attackProp.ToString();
            labHp.text = captain.hpVolumeProp.ToString();
        }
        else
        {
            labAttack.text = captain.attackProp.ToString() + "  →  [00ff00]" + nextInfo.attackProp + "[-]";
            labHp.text = captain.hpVolumeProp.ToString() + "  →  [00ff00]" + nextInfo.hpVolumeProp + "[-]";
        }

        // The flag is consumed here. Clearing it before playing means the animation runs once per
        // learning event, not on every later refresh.
        if (officerHandler.isLearning)
        {
            officerHandler.isLearning = false;
			captainLearnAni.Play();
		}

        // These are the special properties that the current rank's promotion adds.
        List<SpecialProperty> currentSpecial = captain.captainRankInfo.GetPromoteAddSpecialPropertyList();

        // Label row i maps to the officer's i-th special property. A row is shown only when that
        // property's id also appears in currentSpecial and the captain's current value for it is
        // nonzero. Rows past the officer's list, or with no match, are hidden.
        for (int i = 0; i < labSpecialPropNameList.Count; i++)
        {
            if (i < captain.officerInfo.GetSpecialPropList().Count)
            {
                bool hasFind = false;
                for (int h = 0; h < currentSpecial.Count; h++)
                {
                    if (currentSpecial[h].propertyId == captain.officerInfo.GetSpecialPropList()[i].propertyId)
                    {

                        // A zero value hides the row, though its texts are still written below.
                        if (captain.GetSpecialProp(i) == 0)
                        {
                            labSpecialPropNameList[i].gameObject.SetActive(false);
                            labSpecialPropValueList[i].gameObject.SetActive(false);
                        }
                        else
                        {
                            labSpecialPropNameList[i].gameObject.SetActive(true);
                            labSpecialPropValueList[i].gameObject.SetActive(true);
                        }


                        SpecialProperty special = currentSpecial[h];
                        // Only these six property types set a name; any other id leaves the
                        // label's previous text.
                        switch ((FightPropertyType)special.propertyId)
                        {
                            case FightPropertyType.atk:

                                labSpecialPropNameList[i].text = Config.ConfigString[147];
                                break;
                            case FightPropertyType.healthVolume:

                                labSpecialPropNameList[i].text = Config.ConfigString[150];
                                break;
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





                        // Same rank 11 rule as for attack and HP.
                        if (captain.rankLv == 11)
                        {
                            labSpecialPropValueList[i].text = captain.GetSpecialProp(i).ToString();
                        }
                        else
                        {
                            labSpecialPropValueList[i].text = captain.GetSpecialProp(i).ToString() +
                                    "  →  [00ff00]" +
                                    nextInfo.GetSpecialProp(i) + "[-]";
                        }
                        // The first match ends the search for this row.
                        hasFind = true;
                        break;

                    }
                }
                if (!hasFind)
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

        // At max rank the marker replaces all consume slots, and the grid is not repositioned.
        if (captain.isMaxRankLv)
        {
            maxObj.SetActive(true);

            foreach (CaptainRankConsumeItem cr in promoteRankConsumeItemList)
            {
                cr.gameObject.SetActive(false);
            }
        }
        else
        {
            maxObj.SetActive(false);
            // kaCount counts down the captain slots still to lay out, while index walks through
            // the handler's list of chosen consume captains.
            int kaCount = captain.captainRankInfo.rankNeedKa;
            int index = 0;
            for (int i = 0; i < promoteRankConsumeItemList.Count; i++)
            {
                // Each slot starts hidden, and only a matching branch below turns it back on.
                promoteRankConsumeItemList[i].gameObject.SetActive(false);

                if (i == 0)
                {
                    Currency currency = new Currency();
                    currency.type = Currency.CURRENCY_TYPE.CAPTAIN_POINT;

                    //天赋晋升
                    if (captain.IsLearnEnable)
                    {
                        // A talent step costs lvNeedJh points; a promotion costs rankNeedJh.
                        currency.restAmount = captain.captainRankInfo.lvNeedJh;
                        promoteRankConsumeItemList[i].gameObject.SetActive(true);

                        promoteRankConsumeItemList[i].SetItemValue(currency);
                    }
                    else if (captain.IsPromoteRankEnable)
                    {
                        currency.restAmount = captain.captainRankInfo.rankNeedJh;

                        promoteRankConsumeItemList[i].gameObject.SetActive(true);

                        promoteRankConsumeItemList[i].SetItemValue(currency);
                    }
                    else
                    {
                        promoteRankConsumeItemList[i].gameObject.SetActive(false);
                    }

                }
                else if (captain.captainRankInfo.rankNeedCy != 0 && i == 1)
                {

                    // Slot 1 becomes the item cost only when rankNeedCy is nonzero. When it is
                    // zero, slot 1 falls through to the captain branch.
                    BackpackData data =  BackpackDataFactory.CreatProp(captain.officerInfo.rankNeedCyId);
                    data.id = captain.officerInfo.rankNeedCyId;
                    data.num = captain.captainRankInfo.rankNeedCy;

                    promoteRankConsumeItemList[i].gameObject.SetActive(true);


                    promoteRankConsumeItemList[i].SetItemValue(data);

                }
                else if (kaCount > 0)
                {
                    // Captain slots are filled from the chosen list in order; once the list runs
                    // out, the remaining required slots get null and show as empty. Example: with
                    // rankNeedCy 2, rankNeedKa 2, one chosen captain and five slots, slot 0 is the
                    // point cost, slot 1 the item, slot 2 the chosen captain, slot 3 empty and
                    // slot 4 hidden.
                    kaCount--;
                    if (officerHandler.GetRankConsumeOfficerList().Count > 0 && index < officerHandler.GetRankConsumeOfficerList().Count)
                    {
                        promoteRankConsumeItemList[i].gameObject.SetActive(true);

                        promoteRankConsumeItemList[i].SetItemValue(officerHandler.GetRankConsumeOfficerList()[index]);
                        index++;
                    }
                    else
                    {
                        promoteRankConsumeItemList[i].gameObject.SetActive(true);

                        promoteRankConsumeItemList[i].SetItemValue(null);

                    }

                }
                else
                {
                    promoteRankConsumeItemList[i].gameObject.SetActive(false);

                }

                //当没有正在升阶船长时 隐藏除了菜单列表item
                if (i != 0 && !captain.IsPromoteRankEnable)
                {
                    // This check runs after the branches and overrides them.
                    promoteRankConsumeItemList[i].gameObject.SetActive(false);
                }
            }

            // Re-lays out the grid after slots were shown or hidden.
            grid.Reposition();

        }

    }


    /// <summary>
    /// 显示重复消耗船长的面板
    /// </summary>
    public void ShowAddCaptainTip()
    {
        addConsumeCaptainObj.SetActive(true);

        // Candidates come from officerHandler.promoteRankOfficer, not from this card's captain, so
        // that officer must be set before the picker opens.
        List<Officer> sameNameCaptains = officerHandler.GetSameNameCaptain(officerHandler.promoteRankOfficer.infoId, officerHandler.promoteRankOfficer.id);

        captainItemPool.Refresh(sameNameCaptains);



      // Re-lays out the picker after the pool has been refilled.
      consumeGrid.Reposition();


    }

    #region 点击按钮

    /// <summary>
    /// 关闭船长选择面板
    /// </summary>
    public void OnCloseAddCaptainTip()
    {   
        addConsumeCaptainObj.SetActive(false);
        // The consume list is checked before the panel refresh is requested.
        officerHandler.CheckRankConsumeOfficer();
        PanelManager.GetInstance().RefrushCurrentPanel();

    }

    #endregion


    OfficerHandler officerHandler
    {
        get
        {
            // Looked up on every access; the `as` cast yields null if the handler is not an
            // OfficerHandler.
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        }
    }
}

/// <summary>
/// 召唤相关
/// </summary>
public class CaptainRecruitCostData
{
	/// <summary>
	/// Plain cost record for one recruit type. The two diamond costs are ushort, so each fits in 0
	/// to 65535.
	/// </summary>
	public byte typeIndex;
	public int costGold;
	public ushort oneCostDiamond;
	public ushort tenCostDiamond;
}
