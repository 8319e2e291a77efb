/*
 * Fills one reward-tier row from an ArenaRewardInfo. The rank text goes to label_rank, and
 * diamond, PvP-point and prestige rewards each go to their own label. Any non-currency reward sets
 * the shared icon and count label, so when a tier has several items the last one wins.
 */
using UnityEngine;

public class ArenaRewardItem : MonoBehaviour  {
	
	ArenaRewardInfo info;
	public UILabel label_dia;
	public UILabel label_jjb;
	public UILabel label_prop;
	public UILabel label_sw;
	public UILabel label_rank;
	public UIIcon icon;
	
	public void SetItemValue(ArenaRewardInfo tInfo)
	{
		info = tInfo;
		label_rank.text = tInfo.laoWang;
		foreach(RewardData item in info.rewardList)
		{
			// Currency types other than these three are not shown anywhere in the row.
			if(item.rewardType == (int)RewardType.CURRENCY)
			{
				Currency currencyData = (Currency)item.GetRewardInfo();
				if(currencyData.type == Currency.CURRENCY_TYPE.DIAMOND)
				{
					label_dia.text = Currency.ToChineseK(item.rewardCount);
				}
				else if(currencyData.type == Currency.CURRENCY_TYPE.PVP_POINT)
				{
					label_jjb.text = Currency.ToChineseK(item.rewardCount);
				}
				else if(currencyData.type == Currency.CURRENCY_TYPE.PRESTIGE)
				{
					label_sw.text = Currency.ToChineseK(item.rewardCount);
				}
			}
			else
			{
				icon.SetIcon(item.GetRewardInfo(), 34, 34);
				label_prop.text = "X" + Currency.ToChineseK(item.rewardCount);
			}
		}
		
		
	}
	
}
