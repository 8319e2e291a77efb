/*
 * Reacts to a click only while enabled and set to the OnClick trigger, and then calls Send.
 */
using UnityEngine;

public class BtnInfoSend : MonoBehaviour
{
	[HideInInspector]
	public enum Trigger
	{
		OnClick,
		OnDoubleClick
	}

	public int Id;

	[HideInInspector]
	public Trigger trigger;

	private void OnClick()
	{
		if (base.enabled && this.trigger == Trigger.OnClick)
		{
			this.Send();
		}
	}

	private void Send()
	{
	}
}
