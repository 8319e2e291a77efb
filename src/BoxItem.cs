/*
 * One box row: it shows the box and key counts and wires the open-one and open-all buttons, which
 * it finds by name under this object. Both handlers stop players below level 16. They then require
 * a box and a key before asking the activity controller to open boxes, and play this object's
 * Animation if one exists. Without a box or a key they show a tip that links to the shop for the
 * key item. SetItemValue must run before any click, because the handlers read boxData.
 */
using UnityEngine;

public class BoxItem : MonoBehaviour, IItemValue
{
	public UILabel labBoxCount;
	public UILabel labKeyCount;

	public UILabel OpenLabel;

	private BoxData boxData;

	void Awake()
	{
		ArenaPanel.Button(gameObject, "BtnOpen").onClick = go => OnOpenBox();
		ArenaPanel.Button(gameObject, "BtnOpenAll").onClick = go => OnOpenAllBox();
	}

	public void SetItemValue(object item)
	{
		boxData = (BoxData)item;
		Refresh ();
	}

	public object GetItemValue()
	{
		return boxData;
	}

	private void Refresh()
	{
		if (null != boxData) {
			labBoxCount.text = "x" + boxData.boxCount;
			labKeyCount.text = "x" + boxData.keyCount;
		}
	
		// The label depends on the key count: 1 to 9 keys shows ConfigString[302], while 0 keys or
		// 10 and more shows [301]. For example, 5 keys gives [302] and 12 keys gives [301].
		if (boxData.keyCount > 0 && boxData.keyCount < 10) {
			OpenLabel.text = Config.ConfigString[302];
		} else {
			OpenLabel.text = Config.ConfigString[301];
		}
	}

	public void OnOpenBox()
	{
		if (GameManager.GetInstance ().GetPlayer ().level < 16) {
			TipManager.GetInstance ().ShowTip (50025);
			return;
		}
		if (boxData.keyCount > 0 && boxData.boxCount > 0) {
			// false asks for a single box to be opened; OnOpenAllBox passes true.
			activityController.ApplyOpenBox (false, boxData);
			if (GetComponent<Animation> ()) {
				GetComponent<Animation> ().Play ();
			}
		} else {
			TipManager.GetInstance ().ShowGoDirectTip (Config.ConfigString [300], Config.ShopPanel, boxData.keyId);
		}
	}

	public void OnOpenAllBox()
	{
		if (GameManager.GetInstance ().GetPlayer ().level < 16) {
			TipManager.GetInstance ().ShowTip (50025);
			return;
		}
		if (boxData.keyCount > 0 && boxData.boxCount > 0) {
			activityController.ApplyOpenBox (true,boxData);
			if (GetComponent<Animation> ()) {
				GetComponent<Animation> ().Play ();
			}
		} else {
			TipManager.GetInstance ().ShowGoDirectTip (Config.ConfigString [300], Config.ShopPanel, boxData.keyId);
		}
	}


	private ActivityController activityController {
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; }
	}

}
