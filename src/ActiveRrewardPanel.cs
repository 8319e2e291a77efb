/*
 * Shows the liveness reward panel. Task rows come from a pool, chest boxes sit along a progress
 * bar, and a popup shows a chosen chest's rewards and claim button. Show asks the action for fresh
 * data, and Refresh rebuilds everything from the controller's lists; Refresh also runs on every
 * enable. The popup reads selectBoxInfo, so it must be set before the popup is made active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ActiveRrewardPanel : BasePanel  
{
	public List<ActiveRrewardBoxItem> activerrewardBoxList = new List<ActiveRrewardBoxItem>();
	public UIGrid itemGrid;
    public UIGrid itemBoxGrid;
	public UILabel curProgressValue;
	public UIProgressBar uiProgressBarObj;
    public GameObject rewardTipObj;
    public UILabel labRewardTip;
    public UIGrid rewardGrid;
    public GameObject disClaimButton;
    public UILabel labClaim;

    /// <summary>
    /// Set in Start, so GetInstance returns null until the panel's first Start has run.
    /// </summary>
    private static ActiveRrewardPanel instance;
    private bool flag = false;
    private UIItemListPool activerrewardListPool = new UIItemListPool();
    private UIItemListPool rewardItemPool = new UIItemListPool();
    private ActiveRrewardBoxInfo selectBoxInfo = null;
	public static ActiveRrewardPanel GetInstance()
	{
        return instance;
	}

    void Awake()
    {
        // The popup starts hidden; Refresh fills it only while it is active.
        rewardTipObj.SetActive(false);
    }

    void Start()
    {
        instance = this;
    }
    private ActiveRrewardController activerrewardController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ActiveRreward) as ActiveRrewardController; }
    }
   
    public override IEnumerator Init()
	{       
        activerrewardListPool.Init(Config.ActiveRrewardItem, 5, itemGrid.gameObject);
        rewardItemPool.Init(Config.RewardItem, 3, rewardGrid.gameObject);
        // What the prefab held: the chest popup's text, rewards and buttons sit in it; the dark button
        // lies over the claim button and takes its clicks.
        labRewardTip.transform.parent = rewardTipObj.transform;
        rewardGrid.transform.parent = rewardTipObj.transform;
        disClaimButton.transform.parent = rewardTipObj.transform;
        labClaim.transform.parent = rewardTipObj.transform;
        // Clicks are ignored while the dark button is showing, that is, when the chest is claimed
        // or not yet reached.
        ArenaPanel.Button(rewardTipObj, "BtnClaim").onClick = go => { if (!disClaimButton.activeSelf) OnClaimReward(); };
        ArenaPanel.Button(rewardTipObj, "BtnCloseTip").onClick = go => OnHideRewardTip();
        itemGrid.Reposition();
        itemBoxGrid.Reposition();
		yield return GameManager.GetInstance().StartCoroutine(base.Init());
	}
	
	void ReturnBack()
	{
		PanelManager.GetInstance().ShowPreviousWindow();
		MusicManager.instance.Play(AudioConfig.UI_Return_BT, null);
	}

    public void OnEnable()
    {
        Refresh();
    }

    public override IEnumerator Show()
	{    
        PlayerTitle.GetInstance().ShowPlayerTitle(false);
        ActiveRrewardAction.GetInstance().ApplyActiveRreward();
        Refresh();
		yield break;
	}

	public override void Refresh()
	{
        base.Refresh();
        List<ActiveRrewardBoxInfo> list3 = null;
        List<ActiveRrewardDateInfo> list1 = null;
        list1 = activerrewardController.activeDateAllList;
        list3 = activerrewardController.activeboxList;
		curProgressValue.text = activerrewardController.curAllActiveValue.ToString();

        // The pool passes each list element to its row's SetItemValue.
        activerrewardListPool.Refresh(list1, "SetItemValue");
        itemGrid.Reposition();
        itemBoxGrid.Reposition();

        // The box slots are fixed in the prefab. Slots beyond the box count are hidden, and boxes
        // beyond the slot count are never shown.
        for (int i = 0; i < activerrewardBoxList.Count; i++)
        {
            if (i < list3.Count)
            {
                activerrewardBoxList[i].gameObject.SetActive(true);
                activerrewardBoxList[i].SetItemValue(list3[i]);
            }
            else
            {
                activerrewardBoxList[i].gameObject.SetActive(false);
            }
        }


        int currValue = activerrewardController.curAllActiveValue;
        // Finds the first box whose need is at or above the current value and scales the bar to
        // that box's quarter. For example, with current 30 and needs 20 and 40, box 0 fails and
        // box 1 gives 30/40*2*0.25 = 0.375. If the value passes every need, the bar keeps its old
        // value.
        for (int i = 0; i < list3.Count; i++ )
        {
            float needValue = list3[i].curactiverrewardBoxDateinfo.needLivenessValue;
            if (currValue >= 0 && currValue <= needValue)
            {
                // needValue is a float, so the division is not truncated.
                uiProgressBarObj.value = currValue / needValue * (i + 1) * 0.25f;
                break;
            }
        }

        // The popup text has three states: claimed, claimable, or locked with the needed value
        // shown in red.
        if (rewardTipObj.activeSelf)
        {
            if (selectBoxInfo.IsClaimed)
            {
                labRewardTip.text = Config.ConfigString[3651];
                disClaimButton.SetActive(true);
                labClaim.text = Config.ConfigString[1629];
            }
            else if (selectBoxInfo.IsCanClaim)
            {
                labRewardTip.text = Config.ConfigString[3649];
                disClaimButton.SetActive(false);
                labClaim.text = Config.ConfigString[1007];
            }
            else
            {
                labRewardTip.text = Config.ConfigString[3650].Replace("{A}", "[ff0000]" + selectBoxInfo.needLivenessValue.ToString() + "[-]");
                disClaimButton.SetActive(true);
                labClaim.text = Config.ConfigString[1007];
            }

            rewardItemPool.Refresh(selectBoxInfo.curactiverrewardBoxDateinfo.rewardData, "SetItemValue");
            rewardGrid.Reposition();
        }
       
	}
	public void goBoxActiveRreward(byte id)
	{
        ActiveRrewardAction.GetInstance().ApplyBoxActiveRreward(id);
        // Refreshes right after the request, from whatever the controller holds at that moment.
        Refresh();
	}

    //查看奖励
    public void OnShowRewardTip(ActiveRrewardBoxInfo boxInfo)
    {
        // Must be set before the popup opens, because Refresh reads it as soon as the popup is
        // active.
        selectBoxInfo = boxInfo;
        rewardTipObj.SetActive(true);
        Refresh();
    }

    public void OnHideRewardTip()
    {
        rewardTipObj.SetActive(false);
    }

    public void OnClaimReward()
    {
        // Sends the claim without refreshing, so the popup keeps its old state until Refresh runs
        // again.
        ActiveRrewardAction.GetInstance().ApplyBoxActiveRreward(selectBoxInfo.id);
    }
}
