/*
 * One ten-draw result cell: it shows the reward name and count and its icon at 70x70, and tints
 * the background by reward kind. Currency gets white; backpack, officer and sailor info get their
 * quality colour; warships get a colour by level. Any other kind keeps the current tint.
 */
using UnityEngine;

public class TurnTenItem : MonoBehaviour, IItemValue
{
	private RewardData data;

	public UILabel Num;
	
	public UIIcon Icon;

    public UISprite bg;
	
	public void SetItemValue(object item)
	{
		data = (RewardData)item;
        Num.text = data.GetRewardName() + "x" + data.rewardCount.ToString();
        Icon.SetIcon(data.GetRewardInfo(), 70, 70);

        // The tests run in order, and the first type that matches sets the colour.
        if (data.GetRewardInfo() is Currency)
            bg.color = Color.white;
	    else if (data.GetRewardInfo() is BackpackInfo)
            bg.color = Config.GetColor(((BackpackInfo)data.GetRewardInfo()).quality);
        else if (data.GetRewardInfo() is OfficerInfo)
            bg.color = Config.GetColor(((OfficerInfo)data.GetRewardInfo()).quality);
        else if (data.GetRewardInfo() is SailorInfo)
            bg.color = Config.GetColor(((SailorInfo)data.GetRewardInfo()).quality);
        else if (data.GetRewardInfo() is WarshipInfo)
          	 bg.color = Config.GetShipColor(((WarshipInfo)data.GetRewardInfo()).lv);
	}
	
	public object GetItemValue()
	{
		return data;
	}

	public void AnimationStart()
	{
		// Plays the ten-draw sound when called.
		MusicManager.instance.Play(AudioConfig.turnTen,null);
	}
}
