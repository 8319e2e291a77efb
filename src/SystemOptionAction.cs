/*
 * Lazily created singleton that sends gift-code, GM and shop-comment requests and decodes replies:
 * ProcessMessage routes each known message id to a handler that reads the buffer in field order,
 * then updates the GM controller, shows tips or refreshes the current panel. giftCode holds the
 * last code sent, for use when its reply arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SystemOptionAction : IAction
{
	public bool DuiHuanState;
	private string giftCode;
	private static SystemOptionAction instance;
	/// <summary>
	/// Fetched from the current player's handlers on every access, so a player must exist.
	/// </summary>
	private GmOnLineContoller gmonlineController
	{
		get
		{
			return (GmOnLineContoller)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GmOnline);
		}
	}
	public static SystemOptionAction GetInstance()
	{
		if (SystemOptionAction.instance == null)
		{
			SystemOptionAction.instance = new SystemOptionAction();
		}
		return SystemOptionAction.instance;
	}
	/// <summary>
	/// Unlisted ids are ignored; 3402, 3482, 3484 and 3486 are each one above an id this class
	/// sends.
	/// </summary>
	public void ProcessMessage(ushort msgId, Util.ByteBuffer readBytes)
	{
		switch (msgId)
		{
		case 3402:
			this.OnApplyDuiHuan(readBytes);
			break;
		case 3404:
			this.OnApplyDuiHuanState(readBytes);
			break;
		case 3406:
			this.OnGetReward(readBytes);
			break;
		case 3482:
			this.getGmInfoList(readBytes);
			break;
		case 3484:
			this.getSendNums(readBytes);
			break;
		case 3486:
			this.getGmReplyInfoState(readBytes);
			break;
		default:
			break;
		}
	}
	public void SendSpread(int id)
	{
		Util.ByteBuffer buffer = new Util.ByteBuffer();
	}
	/// <summary>
	/// On the LanGang channel the SDK user name is written after the code as a second string.
	/// </summary>
	public void ApplyDuiHuan(string str)
	{
		this.giftCode = str;
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteStringByInt16(str);
		if (AccountControl.Channel == ChannelType.Android_LanGang)
		{
			byteBuffer.WriteStringByInt16(LanGangSDK.GetInstance().GetUserName());
		}
		GameClientNet.NetMsg.SendMsg(3401, byteBuffer);
	}
	public void sendStartGameGMInfo()
	{
		GameClientNet.NetMsg.SendMsg(3485, null);
	}
	public void getGmReplyInfoState(Util.ByteBuffer buffer)
	{
		byte b;
		buffer.ReadByte(out b);
		this.gmonlineController.gmReplyState = b;
	}
	public void getGmInfo()
	{
		GameClientNet.NetMsg.SendMsg(3481, null);
	}
	/// <summary>
	/// Reads the ask count, the entry count, then the entries; clearing myaskinfo first makes the
	/// list hold only this reply's entries.
	/// </summary>
	public void getGmInfoList(Util.ByteBuffer buffer)
	{
		byte b;
		buffer.ReadByte(out b);
		this.gmonlineController.asknums = b;
		byte b2;
		buffer.ReadByte(out b2);
		if (this.gmonlineController.myaskinfo != null)
		{
			this.gmonlineController.myaskinfo.Clear();
		}
		// Entry layout: Int32 id, bytes status, sort and type, then title, description and reply
		// strings; askNums gets the entry count.
		for (int i = 0; i < (int)b2; i++)
		{
			int askid;
			buffer.ReadInt32(out askid);
			byte status;
			buffer.ReadByte(out status);
			byte askSort;
			buffer.ReadByte(out askSort);
			byte askType;
			buffer.ReadByte(out askType);
			string askTitle;
			buffer.ReadStringByInt16(out askTitle);
			string myAskQuestionsDescInfo;
			buffer.ReadStringByInt16(out myAskQuestionsDescInfo);
			string gmReplyDesc;
			buffer.ReadStringByInt16(out gmReplyDesc);
			myAskItemInfo item = new myAskItemInfo
			{
				askid = askid,
				status = status,
				askNums = b2,
				askSort = askSort,
				askType = askType,
				GmReplyDesc = gmReplyDesc,
				askTitle = askTitle,
				myAskQuestionsDescInfo = myAskQuestionsDescInfo
			};
			this.gmonlineController.myaskinfo.Add(item);
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	/// <summary>
	/// The type byte precedes title and description; loading ends right after sending.
	/// </summary>
	public void SendGM(string strtitle, string strdesc, byte byt)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteByte(byt);
		byteBuffer.WriteStringByInt16(strtitle);
		byteBuffer.WriteStringByInt16(strdesc);
		GameClientNet.NetMsg.SendMsg(3483, byteBuffer);
		LoadingControl.GetInstance().EndLoading(0);
	}
	public void getSendNums(Util.ByteBuffer buffer)
	{
		byte b;
		buffer.ReadByte(out b);
		this.gmonlineController.asknums = b;
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	/// <summary>
	/// Bytes 0, 2 and 3 each show their own tip and stop; any other value shows tip 42001 and, on
	/// Mzw, hands the stored giftCode to MzwSdk.
	/// </summary>
	public void OnApplyDuiHuan(Util.ByteBuffer buffer)
	{
		byte b;
		buffer.ReadByte(out b);
		if (b == 0)
		{
			TipManager.GetInstance().ShowTip(42002, null, null, null, null);
			return;
		}
		if (b == 2)
		{
			TipManager.GetInstance().ShowTip(42003, null, null, null, null);
			return;
		}
		if (b == 3)
		{
			TipManager.GetInstance().ShowTip(42005, null, null, null, null);
			return;
		}
		TipManager.GetInstance().ShowTip(42001, null, null, null, null);
		if (AccountControl.Channel == ChannelType.Android_Mzw)
		{
			MzwSdk.giftCode(this.giftCode);
		}
	}
	public void ApplyDuiHuanState()
	{
	}
	public void OnApplyDuiHuanState(Util.ByteBuffer buffer)
	{
	}
	/// <summary>
	/// Reads a count byte, then per reward a type byte, UInt16 id and Int32 count, and passes all
	/// of them to one ShowAddItem call.
	/// </summary>
	public void OnGetReward(Util.ByteBuffer buffer)
	{
		List<RewardData> list = new List<RewardData>();
		byte b;
		buffer.ReadByte(out b);
		for (int i = 0; i < (int)b; i++)
		{
			byte rewardType;
			buffer.ReadByte(out rewardType);
			ushort rewardId;
			buffer.ReadUInt16(out rewardId);
			int rewardCount;
			buffer.ReadInt32(out rewardCount);
			RewardData item = new RewardData
			{
				rewardType = rewardType,
				rewardId = rewardId,
				rewardCount = rewardCount
			};
			list.Add(item);
		}
		TipManager.GetInstance().ShowAddItem(list);
	}
	/// <summary>
	/// Runs on GameManager since this class is not a MonoBehaviour and cannot start coroutines.
	/// </summary>
	public void ApplyShopComment(byte shopCommentType)
	{
		GameManager.GetInstance().StartCoroutine(this.ApplyShopCommentE(shopCommentType));
	}
	public IEnumerator ApplyShopCommentE(byte shopCommentType)
	{
		// Waits one second, then polls each second until connected, so the request is held back
		// while offline.
		yield return new WaitForSeconds(1f);
		while (!GameClientNet.NetManager.GetInstance().Connected)
		{
			yield return new WaitForSeconds(1f);
		}
		Util.ByteBuffer buffer = new Util.ByteBuffer();
		buffer.WriteByte(shopCommentType);
		GameClientNet.NetMsg.SendMsg(3411, buffer);
		// Type 1 sets the per-player CommentTip key; any other type sets FacebookFansTip.
		if (shopCommentType == 1)
		{
			PlayerPrefs.SetInt("CommentTip" + GameManager.GetInstance().GetPlayer().id, 1);
		}
		else
		{
			PlayerPrefs.SetInt("FacebookFansTip" + GameManager.GetInstance().GetPlayer().id, 1);
		}
		yield break;
	}
}
