/*
 * Immediate-mode GUI panel for the iTween samples. Each OnGUI call draws two labels and a button
 * in one horizontal row. Clicking the button opens the library's documentation page through
 * Application.OpenURL.
 */
using UnityEngine;

public class SampleInfo : MonoBehaviour
{
	
	void OnGUI ()
	{
		
		GUILayout.Label ("iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
		
		// This row must be closed by the matching EndHorizontal below, or GUILayout reports a
		// layout error.
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:");
		if (GUILayout.Button ("http://itween.pixelplacement.com")) {
			Application.OpenURL ("http://itween.pixelplacement.com");
		}
		GUILayout.EndHorizontal ();
		
	}
}
