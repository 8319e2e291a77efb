/*
 * On start, swaps the assigned sprite to a fixed sprite name when the account is in examine mode.
 */
using UnityEngine;

public class ReplaceExamineMiss : MonoBehaviour {

    public UISprite MissSprite;
	// Use this for initialization
	void Start () {
        if (AccountControl.isExamineMode)
        {
            MissSprite.spriteName = "zhandouzhong58_sh";
        }
	}
	
}
