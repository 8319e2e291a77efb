/*
 * Widens a label once at start by adding the extra screen width BasePanel.AppendWidth, or half of
 * it, to its current width.
 */
using UnityEngine;

public class UIAutoLabelWidth : MonoBehaviour {
    public bool isUseHalfScreen;
	// Use this for initialization
	void Start () {
        UILabel label = GetComponent<UILabel>();
        int tAppendWidth = BasePanel.AppendWidth;
        if (isUseHalfScreen)
        {
            tAppendWidth >>= 1;
        }
        if (label != null)
        {
            label.width = (int)label.localSize.x + tAppendWidth;
        }
        else
        {
            Debug.LogError("This script need a 'Label' object!");
        }
	}
}
