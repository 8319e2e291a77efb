/*
 * Renders one limited-activity entry in a list, using the activityType chosen in the inspector.
 * SetItemValue stores the incoming LimitActivityData and immediately calls Refresh, so the labels
 * always match the last value set. For CANG_SHU_LI_BAO, Refresh hides the gift object, shows the
 * title and body text, and stops. For the other types it shows the gift object and fills a
 * configured template, inserting the activity's finishNum in yellow where "$" appears; the unit
 * suffix can change with the account area. Callers hold the index field through SetIndex and
 * GetIndex; nothing in this class reads it.
 */
using System;
using UnityEngine;

public class ActivityContextItem : MonoBehaviour, IItemValue
{
    public ActivityType activityType;
    public UILabel finishNum;
    public UILabel giftPrice;
    public UILabel labQQ;
    public UILabel labTilte;
    public UILabel labContext;
    public GameObject giftObj;
    public UILabel labelHead;

    private LimitActivityData limitActivityData;
    private int index = 0; 
    private bool IsFinish = true;
	
    public void SetItemValue(object item)
    {
        // The item must be a LimitActivityData, because any other type throws InvalidCastException
        // at this cast. Refresh runs right away, so the fields it uses must already be assigned.
        limitActivityData = (LimitActivityData)item;
        Refresh();
    }
    
    public object GetItemValue()
    {
        return limitActivityData;
    }
    
    public void Refresh()
    {
        // CANG_SHU_LI_BAO returns early, so the gift object and the finishNum, giftPrice and labQQ
        // labels below are never touched for it.
        if (activityType == ActivityType.CANG_SHU_LI_BAO)
        {
            giftObj.SetActive(false);
            labTilte.text = limitActivityData.title;
            string context = limitActivityData.context;
            // The stored text has backslash-n written as two characters; Replace turns each pair
            // into a real newline, so "A\nB" shows on two lines.
            labContext.text = context.Replace("\\n", "\n");
            return;
        }
        else
        {
            giftObj.SetActive(true);
        }
         
        string activityStr = string.Empty;
        // This currency suffix is added after giftBagPrice near the end of Refresh, whatever
        // activity type is set.
        string price = Config.ConfigString[628];
        string head = string.Empty;
        // These are NGUI inline color tags: [FFFF00] starts yellow and [-] ends the current color.
        string cYellow = "[FFFF00]";
        string cEnd = "[-]";

        switch (activityType)
        {
            case ActivityType.JOIN_Q:
                // Example: with finishNum 5, each "$" becomes " [FFFF00]5", and "[-]" is added
                // after the whole replaced template rather than inside the replacement.
                activityStr = Config.ConfigString[1578].Replace("$", " " + cYellow + limitActivityData.finishNum.ToString()) +cEnd;
                break;
            case ActivityType.PLAYER_LEVEL:
                // The "LV" head is placed before the whole string at the finishNum label, so a
                // template "Reach $" with finishNum 30 shows "LVReach  [FFFF00]30[-]".
                head = "LV";
                activityStr = Config.ConfigString[2000].Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + cEnd);
                break;
            case ActivityType.BUILD_LEVEL_UP:
                head = "LV";
                // This type uses labelHead's current text as the template, so labelHead must be
                // assigned and carry a "$". Its text is only read here, never overwritten, so
                // later refreshes reuse the same template.
                activityStr = labelHead.text.Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + cEnd);
                break;
            case ActivityType.GUANKA_STAR:
                // In the America area a space separates the number from the unit from entry 664,
                // and the yellow color covers both. Other areas put the unit straight after the
                // number.
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                {
                    activityStr = Config.ConfigString[1580].Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + " " + Config.ConfigString[664] + cEnd + " ");
                }
                else
                {
                    activityStr = Config.ConfigString[1580].Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + cEnd + Config.ConfigString[664] +cEnd + " ");
                }
                break;
            case ActivityType.PURCHASE_DIAMOND:
                // In the America area no currency unit follows the number. Other areas append the
                // unit from entry 628 inside the yellow span.
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                {
                    activityStr = Config.ConfigString[1581].Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + cEnd + " ");
                }
                else
                {
                    activityStr = Config.ConfigString[1581].Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + Config.ConfigString[628] + cEnd + " ");
                }    
                break;

            case ActivityType.ARENA_RANK:
                activityStr = Config.ConfigString[1577].Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + cEnd + " ");
                break;
            case ActivityType.CLIMBING_TOWER:
                activityStr = Config.ConfigString[1576].Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + cEnd + " ");
                break;
            case ActivityType.CONSUME_DIAMOND:
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                {
                    activityStr = Config.ConfigString[1579].Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + cEnd + " ");
                }
                else
                {
                    activityStr = Config.ConfigString[1579].Replace("$", " " + cYellow  + limitActivityData.finishNum.ToString() +Config.ConfigString[628] + cEnd + " ");
                }
                break;
            case ActivityType.CANG_SHU_LI_BAO:
                activityStr = labelHead.text.Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + cEnd + " ");
                break;
            case ActivityType.FEWDAYS_PURCHASE_DIAMOND:
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                {
                    // The America area pluralises by adding "s" to the unit from entry 617. With
                    // finishNum 3 the text reads " [FFFF00]3 <unit>s[-] ", and with 1 it has no
                    // "s".
                    if(limitActivityData.finishNum >= 2)
                    {
                        activityStr = Config.ConfigString[2527].Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + " " + Config.ConfigString[617] + "s" + cEnd + " ");
                    }
                    else
                    {
                        activityStr = Config.ConfigString[2527].Replace("$", " " + cYellow  + limitActivityData.finishNum.ToString() + " " + Config.ConfigString[617] + cEnd + " ");
                    }
                    
                }
                else
                {
                    activityStr = Config.ConfigString[2527].Replace("$", " " + cYellow  + limitActivityData.finishNum.ToString() + Config.ConfigString[617] + cEnd + " ");
                }
                break;
            case ActivityType.DAILY_PURCHASE_DIAMOND:
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                {
                    activityStr = Config.ConfigString[2526].Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + cEnd + " ");
                }
                else
                {
                    activityStr = Config.ConfigString[2526].Replace("$", " " + cYellow  +limitActivityData.finishNum.ToString() + Config.ConfigString[628] + cEnd + " ");
                }
                break;
            case ActivityType.PURCHASE_TIMES_SUM:
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                {
                    if(limitActivityData.finishNum >= 2)
                    {
                        activityStr = Config.ConfigString[2531].Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + " " + Config.ConfigString[617] + "s" + cEnd + " ");
                    }
                    else
                    {
                        activityStr = Config.ConfigString[2531].Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + " " + Config.ConfigString[617] + cEnd + " ");
                    }
                }
                else
                {
                    activityStr = Config.ConfigString[2531].Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + Config.ConfigString[617] + cEnd + " ");
                }
                break;
            case ActivityType.SINGLE_RECHARGE:
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                {
                    activityStr = Config.ConfigString[2682].Replace("$", " " + cYellow + limitActivityData.finishNum.ToString() + cEnd + " ");
                }
                else
                {
                    activityStr = Config.ConfigString[2682].Replace("$", " " + cYellow  + limitActivityData.finishNum.ToString() + Config.ConfigString[628] + cEnd + " ");
                }
                break;
            // Top_up_Ranking and any type not listed leave activityStr empty, so the finishNum
            // label shows only the head, which is also empty here.
            case ActivityType.Top_up_Ranking:
                break;
            default:
                break;
        }

        // finishNum, giftPrice and labQQ may be missing from a prefab. The null checks let one
        // script drive layouts that have only some of these labels.
        if (finishNum != null)
        {
            finishNum.text = head  + activityStr;
        }
        
        if (giftPrice != null)
        {
            giftPrice.text = limitActivityData.giftBagPrice + price;
        }
        // When labQQ exists, it takes the place of the formatted text: the finishNum label is
        // hidden and labQQ shows the plain number.
        if (labQQ != null)
        {
            if (finishNum != null)
            {
                finishNum.gameObject.SetActive(false);
            }
            labQQ.gameObject.SetActive(true);
            labQQ.text = limitActivityData.finishNum.ToString();
        }
    }

    /// <summary>
    /// Splits at every '$'. "a$b" gives ["a","b"], and a string without '$' gives a one-element
    /// array.
    /// </summary>
    public string[] Split(string str)
    {
        return str.Split('$');
    }

    public void SetIndex(int index)
    {
        this.index = index;
    }

    public int GetIndex()
    {
        return index;
    }
}
