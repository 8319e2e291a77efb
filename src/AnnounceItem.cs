/*
 * Fills one announcement row and moves its divider line to sit below the description label.
 */
using UnityEngine;

public class AnnounceItem : MonoBehaviour, IItemValue {

	Announce announce;

	public UILabel titleLabel;
	
	public UILabel desLabel;

	public UISprite lineSprite;

	public void SetItemValue(object  item)
	{
		this.announce = (Announce)item;
		titleLabel.text = announce.title;
		desLabel.text = announce.des+"\n";
		// The divider's y is the description label's local y minus its height, so a longer text
		// pushes the line lower.
		float lineY = desLabel.transform.localPosition.y - desLabel.height;
		lineSprite.transform.localPosition = new Vector3(lineSprite.transform.localPosition.x,lineY,lineSprite.transform.localPosition.z);

	}

	public object GetItemValue ()
	{
		return this.announce;
	}
}
