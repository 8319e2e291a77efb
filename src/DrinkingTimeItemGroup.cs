/*
 * Energy claim activity. Refresh shows either the claim button or the disabled button, depending
 * on the controller's isCanClaimEnergy flag. It also puts the energy value into the text and picks
 * one of two backgrounds by channel. Only the enabled button has a click handler, and that handler
 * sets isChickGetDrink before sending ApplyDrinking.
 */
using UnityEngine;
using System;

public class DrinkingTimeItemGroup : AbsActivityItemGroup {
	
	public GameObject buttonClaim;
	public GameObject buttonClaimDisabled;
	
	public UILabel contextLabe;
	
	public GameObject bg;
	public GameObject bg2;

	private bool flag;
	
	public override void Init()
	{
		UIEventListener.Get(buttonClaim).onClick = go => OnDrinking();
		// Starts in the disabled state until Refresh reads the flag.
		SetButtonState(false);
	}
	
	public override void Refresh()
	{
		if (activityController.isCanClaimEnergy) {
			SetButtonState(true);
		}
		else {
			SetButtonState(false);
		}
		
		// Turns a literal backslash-n into a line break and puts claimEnergyValue in place of
		// {energy}.
		string context = Config.ConfigString[176].Replace("\\n", "\n").Replace("{energy}", activityController.claimEnergyValue.ToString());
		contextLabe.text = context;

	// The Android_Sj channel gets bg2; every other channel gets bg.
	if(AccountControl.Channel == ChannelType.Android_Sj){
			bg.SetActive(false);
			bg2.SetActive(true);
		}else{
			bg.SetActive(true);
			bg2.SetActive(false);
		}

	}
	
	public override ActivityType GetActivityType()
	{
		return ActivityType.CLAIM_ENERGY;
	}
	
	public void SetButtonState(bool isClaimEnabled) {
		if (isClaimEnabled) {
			buttonClaim.SetActive(true);
			buttonClaimDisabled.SetActive(false);
		}
		else {
			buttonClaimDisabled.SetActive(true);
			buttonClaim.SetActive(false);
		}
	}
	
	public void OnDrinking()
	{
		activityController.isChickGetDrink = true;
		activityController.ApplyDrinking();
	}
}
