/*
 * iTween demo that, in Start, rotates by 0.25 on x with easeInOutBack, ping-ponging after a 0.4 s
 * delay.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour
{
	
	void Start ()
	{
		iTween.RotateBy (gameObject, iTween.Hash ("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
		
	}
}
