/*
 * Shows one lottery wheel slot. Its background follows the slot position, and its reward icon and
 * count come from the data it is given. The owning group calls Select and Trun on every slot each
 * step, so that only the current slot is highlighted and uncovered.
 */
using UnityEngine;

public class PurchaseLotteryDataItem : MonoBehaviour
{
	private PurchaseLotteryData purchaseLotteryData;
	public RewardItem rewardItem;
	public GameObject selectObj;
	public UISprite bgSprite;
	public UILabel countLabel;
	public Animation tAnimation;
	public GameObject fgObj;
	private byte pos;


	/// <summary>
	/// Indexed by pos, so a slot position must be 0 to 11: position 4 gives "xshd_czcj_k3".
	/// </summary>
	private static string[] bgName = {"1","2","3","2","3","1","2","3","2","1","2","3"};

	public void SetItem(PurchaseLotteryData data)
	{
		if(data != null)
		{
			purchaseLotteryData=data;
			rewardItem.gameObject.SetActive(true);
			rewardItem.SetItemValue(data.rewardData);
			if (countLabel) {
				// Counts of 1 or less show no number.
				if (data.rewardData.rewardCount > 1) {
					countLabel.text = Currency.ToChineseK(data.rewardData.rewardCount);
				} else {
					countLabel.text = string.Empty;
				}
			}
		}
		else
		{
			rewardItem.gameObject.SetActive(false);
			countLabel.text = string.Empty;
		}
		bgSprite.spriteName = "xshd_czcj_k"+bgName[pos];
		fgObj.SetActive (false);
	}

	public void Select(byte tPos)
	{
		if (pos == tPos) {
			selectObj.SetActive (true);
		} else {
			selectObj.SetActive (false);
		}
	}

	public void SetPos(byte tPos)
	{
		pos = tPos;
	}

	public byte GetPos()
	{
		return pos;
	}

	public void PlayAnimation()
	{
		tAnimation.Play ();
	}

	/// <summary>
	/// Shows the foreground on every slot except the one at tPos.
	/// </summary>
	public void Trun(byte tPos)
	{
		if (pos != tPos) {
			fgObj.SetActive (true);
		} else {
			fgObj.SetActive (false);
		}
	}
}
