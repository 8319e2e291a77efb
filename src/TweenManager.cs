using UnityEngine;

public class TweenManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// The tween restarts from the beginning every time the object is enabled, so showing it again
	/// replays it.
	/// </summary>
	void OnEnable () {
		if (gameObject.GetComponent<UITweener> ()) {
			gameObject.GetComponent<UITweener> ().ResetToBeginning ();
			gameObject.GetComponent<UITweener> ().PlayForward ();
		}
	}
}
