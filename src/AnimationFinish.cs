/*
 * Passes an animation-finished call on to SchoolPanel's AnimationFinish, and does nothing if that
 * panel isn't found.
 */
using UnityEngine;

public class AnimationFinish : MonoBehaviour
{
	public void AnimationFinished()
	{
		SchoolPanel schoolPanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
		if (schoolPanel != null)
		{
			schoolPanel.AnimationFinish();
		}
	}
}
