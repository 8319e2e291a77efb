/*
 * Shows a combat message in bold, waits for its animation to stop, then drifts upward for about
 * 100 frames before destroying itself. Stop ends the drift early, but the object is destroyed
 * either way.
 */
using UnityEngine;
using System.Collections;

public class FightTipsItem : MonoBehaviour {

	public UILabel desLabel;
	public Animation ani;
	
	private bool isStop = false;
	
	public IEnumerator Show(bool isSelf , string str , int colorCount)
	{
		isStop = false;
		desLabel.text = "[b]" + str;
		if(gameObject.activeInHierarchy)
		{
			StartCoroutine(Disappear());
		}
		// Ends at once, so the caller's coroutine finishes while Disappear keeps running on this
		// item.
		yield break;
	}
	
	private IEnumerator Disappear()
	{
		while(ani.isPlaying)
		{
			yield return new WaitForSeconds(0.1f);
		}
		float t = 0.0f;
		while(t < 1 && !isStop)
		{
			t += 0.01f;
			if(!isStop)
			{
				transform.localPosition = Vector3.Lerp(transform.localPosition,new Vector3(transform.localPosition.x,transform.localPosition.y + 4 , transform.localPosition.z),t);
			}
			yield return null;
		}
		DestroyImmediate(gameObject);
	}
	
	public void Stop()
	{
		isStop = true;
	}
}
