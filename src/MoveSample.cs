/*
 * iTween demo that starts one tween in Start. As a camera, it turns to face followTarget linearly
 * at speed 10. Otherwise, it moves along x to 1000 and back without end, using expo easing and no
 * delay.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour
{
	public bool isCamera = false;
	public Transform followTarget;

	void Start ()
	{
		if (isCamera) {
			iTween.LookTo (gameObject, iTween.Hash ("looktarget", followTarget, "speed", 10.0f, "easeType", iTween.EaseType.linear));
		} else {
			iTween.MoveTo (gameObject, iTween.Hash ("x", 1000, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", 0));		
		}
	}
}
