/*
 * Describes one box kind by its boxType byte and derives everything else when read. That covers
 * the box item id, the key item it needs (taken from the backpack pool) and how many boxes and
 * keys the backpack controller holds. Nothing is cached, so the counts always match the backpack
 * at the moment of reading.
 */
using UnityEngine;

public class BoxData {

	public byte boxType;

	public int keyId
	{
		get {
			BackpackInfo info = ItemPool.GetBackPackInfo(boxId);
			if (info != null)
				return info.needItemId;
			return 0;
		}
	}

	public ushort boxId
	{
		get{
			ushort id = 0;
			// A boxType outside the four listed cases yields id 0.
			switch ((BoxType)boxType) {
			case BoxType.GOLD:
				id = 1503;
				break;
			case BoxType.SILVER:
				id = 1502;
				break;
			case BoxType.COPPER:
				id = 1501;
				break;
			case BoxType.VIP:
				id = 1504;
				break;
			}
			return id;
		}
	}

	public int boxCount
	{
		get{
			BackpackData data = backpackController.GetData(boxId);
			if (data != null)
				return data.num;
			return 0;
		}
	}

	public int keyCount
	{
		get{
			BackpackData data = backpackController.GetData(keyId);
			if (data != null)
				return data.num;
			return 0;
		}
	}

	private BackpackController backpackController {
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
	}

	/// <summary>
	/// Needs at least one box and at least one key.
	/// </summary>
	public bool IsCanOpen(){
		if (boxCount > 0 && keyCount > 0)
				return true;
		return false;
	}
}
