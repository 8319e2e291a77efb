/*
 * Animates a bar that fills segment by segment over a list of maximum values, one per segment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProgressBarItem : MonoBehaviour
{

	public UISlider slider;

	float tempValue = 0;

	float timeScale = 2;

	public UISprite backGround;
	
	public IEnumerator Begin (float LastValue,float AddValue,List<float> Max)
	{
		this.gameObject.SetActive (false);
		yield return new WaitForSeconds (1);
		if (this.gameObject != null) {

			this.gameObject.SetActive (true);
			backGround.gameObject.SetActive(true);
			// The starting fraction comes from the first segment; for example, LastValue 50 with
			// Max[0] 100 gives half.
			backGround.width = (int)(slider.backgroundWidget.width * LastValue/Max[0]);
			slider.value = LastValue/Max[0];
			float _tMax = 0;
			int index = 0;
			for (int i = 0; i<Max.Count; i++) {
				_tMax += Max [i];
			}

			while (tempValue < AddValue && this.gameObject != null) {

				slider.value += 0.01f;
				// Each step adds 1% of the current segment's maximum until AddValue is reached;
				// with Max [100,200] each step adds 1, then 2 after the wrap.
				tempValue += Max [index] * 0.01f;
				if (slider.value >= 1f) {
					index++;
					slider.value = 0;
					backGround.gameObject.SetActive(false);
				}
				
				yield return new WaitForSeconds (0.01f);
			}

		}
	}

	public void SetValue (float NowNum, float Max)
	{
		backGround.width = (int)(slider.backgroundWidget.width * NowNum / Max);
		slider.value = 0;
	}
}
