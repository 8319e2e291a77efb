/*
 * Displays one ActivityInfo in two labels; SetItemValue stores the object and redraws at once, and
 * a null item leaves the labels unchanged.
 */
using UnityEngine;
public class ActivityItem : MonoBehaviour, IItemValue
{
	public UILabel labTitle;
	public UILabel labContext;
	private ActivityInfo activityInfo;
	public void SetItemValue(object item)
	{
		this.activityInfo = (ActivityInfo)item;
		this.Refresh();
	}
	public object GetItemValue()
	{
		return this.activityInfo;
	}
	private void Refresh()
	{
		if (this.activityInfo != null)
		{
			this.labTitle.text = this.activityInfo.title;
			this.labContext.text = this.activityInfo.context + "\n";
		}
	}
}
