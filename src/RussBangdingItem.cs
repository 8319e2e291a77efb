/*
 * Shows or hides three SDK buttons by the build's channel and the ids held in BdingChannel, then
 * repositions the grid; each button handler sets RussCallbackMessage.IsBangDing, records the
 * target channel in CurBangdingChannel and calls that SDK's Bangding.
 */
using System;
using UnityEngine;
public class RussBangdingItem : MonoBehaviour
{
	public GameObject Btn_FB;
	public GameObject Btn_VK;
	public GameObject Btn_Ucube;
	public GameObject Windows;
	public UIGrid grid;
	/// <summary>
	/// Channels not matched below leave the buttons in their current state; Reposition still runs.
	/// </summary>
	public void Refresh()
	{
		// The RusChengYou channel first shows all three, then hides them by the ids found.
		if (AccountControl.Channel == ChannelType.Android_RusChengYou)
		{
			this.Btn_FB.SetActive(true);
			this.Btn_VK.SetActive(true);
			this.Btn_Ucube.SetActive(true);
			// Id 1002 or 1003 in BdingChannel hides both FB and VK; only 1004 governs Ucube.
			if (AccountControl.GetInstance().BdingChannel.Contains(1002))
			{
				this.Btn_FB.SetActive(false);
				this.Btn_VK.SetActive(false);
			}
			else if (AccountControl.GetInstance().BdingChannel.Contains(1003))
			{
				this.Btn_FB.SetActive(false);
				this.Btn_VK.SetActive(false);
			}
			else
			{
				this.Btn_FB.SetActive(true);
				this.Btn_VK.SetActive(true);
			}
			if (AccountControl.GetInstance().BdingChannel.Contains(1004))
			{
				this.Btn_Ucube.SetActive(false);
			}
			else
			{
				this.Btn_Ucube.SetActive(true);
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_FaceBook)
		{
			// On this channel and on VK, FB and VK stay hidden and only id 1004 decides Ucube.
			this.Btn_FB.SetActive(false);
			this.Btn_VK.SetActive(false);
			if (AccountControl.GetInstance().BdingChannel.Contains(1004))
			{
				this.Btn_Ucube.SetActive(false);
			}
			else
			{
				this.Btn_Ucube.SetActive(true);
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_VK)
		{
			this.Btn_FB.SetActive(false);
			this.Btn_VK.SetActive(false);
			if (AccountControl.GetInstance().BdingChannel.Contains(1004))
			{
				this.Btn_Ucube.SetActive(false);
			}
			else
			{
				this.Btn_Ucube.SetActive(true);
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_Ucube)
		{
			// The Ucube channel hides all three buttons.
			this.Btn_FB.SetActive(false);
			this.Btn_VK.SetActive(false);
			this.Btn_Ucube.SetActive(false);
		}
		// Lays out the grid again after the visibility changes.
		this.grid.Reposition();
	}
	public void BangdingFB()
	{
		RussCallbackMessage.IsBangDing = true;
		RussCallbackMessage.GetInstance().CurBangdingChannel = ChannelType.Android_FaceBook;
		FaceBookSdk.Bangding();
	}
	public void BangdingVK()
	{
		RussCallbackMessage.IsBangDing = true;
		RussCallbackMessage.GetInstance().CurBangdingChannel = ChannelType.Android_VK;
		VkSdk.Bangding();
	}
	public void BangdingUcube()
	{
		RussCallbackMessage.IsBangDing = true;
		RussCallbackMessage.GetInstance().CurBangdingChannel = ChannelType.Android_Ucube;
		UcubeSdk.Bangding();
	}
	public void Close()
	{
		this.Windows.SetActive(false);
	}
}
