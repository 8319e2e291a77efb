/*
 * Sends the typed gift code to the server when the exchange button is clicked, or shows a tip when
 * the input is empty.
 */
using System;
using UnityEngine;
public class GiftPackage : MonoBehaviour
{
	public UIInput exchangeInput;
	public UILabel desLabel;
	public GameObject btnExchange;
	private void Start()
	{
		UIEventListener.Get(this.btnExchange).onClick = delegate { this.Exchange(); };
	}
	private void Update()
	{
	}
	public void Exchange()
	{
		// Null and empty both count as no input.
		if (this.exchangeInput.value != null && !this.exchangeInput.value.Equals(string.Empty))
		{
			SystemOptionAction.GetInstance().ApplyDuiHuan(this.exchangeInput.label.text);
		}
		else
		{
			TipManager.GetInstance().ShowTip(42004, null, null, null, null);
		}
	}
}
