/*
 * One turntable cell. SetItemValue stores the reward and the cell position, then shows the count
 * and the reward icon at 90x90. The last position instead gets a fixed texture from Resources. A
 * null reward clears the icon and count but still records the position. A click passes this object
 * to TurntableItemGroup's Check.
 */
using UnityEngine;

public class TurnItem : MonoBehaviour {
	public RewardData data;
	public int pos;
	public UILabel Num;
	public UIIcon Icon;
	public GameObject Mask;
	
	public void SetItemValue(object item,int t_pos)
	{
		data = (RewardData)item;

        if (data != null)
        {
			Num.text = "X" + data.rewardCount.ToString();
			pos = t_pos;
			// The last position is one less than the count of the controller's TurnReward_Dic;
			// e.g. with 8 entries, position 7 gets the fixed texture.
			if(pos!=activityController.TurnReward_Dic.Count-1)
             Icon.SetIcon(data.GetRewardInfo(), 90, 90);
			else
				Icon.icon.mainTexture = Resources.Load("Icon/" + Config.PropIconPath + "huodong33") as Texture;
        }
        else
        {
			pos = t_pos;
			Icon.icon.mainTexture = null;
            Num.text = null;
        }
	}
	
	public object GetItemValue()
	{
		return data;
	}
	
	public void OnClick()
	{
		TurntableItemGroup.GetInstance().Check(gameObject);
	}

	private ActivityController activityController {
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; }
	}
}
