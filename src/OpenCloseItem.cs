/*
 * Uses a slider as an on/off switch: above zero reads as open, setting snaps it to 1 or 0, and a
 * click toggles it.
 */
using UnityEngine;
public class OpenCloseItem : MonoBehaviour
{
	public UISlider scrollBar;
	public UILabel openLable;
	public UILabel closeLabel;
	public bool IsOpen
	{
		get
		{
			return this.scrollBar.value > 0f;
		}
		set
		{
			if (value)
			{
				this.scrollBar.value = 1f;
			}
			else
			{
				this.scrollBar.value = 0f;
			}
		}
	}
	private void Start()
	{
		UIEventListener.Get(this.scrollBar.gameObject).onClick = delegate { this.IsOpen = !this.IsOpen; };
	}
	private void Update()
	{
	}
	/// <summary>
	/// The setter does not call this; owners refresh after each change.
	/// </summary>
	public void Refresh()
	{
		if (this.IsOpen)
		{
			NGUITools.SetActive(this.openLable.gameObject, true);
			NGUITools.SetActive(this.closeLabel.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(this.openLable.gameObject, false);
			NGUITools.SetActive(this.closeLabel.gameObject, true);
		}
	}
}
