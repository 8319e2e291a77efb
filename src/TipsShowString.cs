/*
 * Shows a string on a label, then destroys its object two seconds after Start, or earlier when
 * AnimationFinish is called.
 */
using UnityEngine;

public class TipsShowString : MonoBehaviour {

    public UILabel label;
    public void SetValue(string str)
    {
        label.text = str;
    }

    public void AnimationFinish()
    {
        NGUITools.Destroy(gameObject);
    }
    void Start()
    {
        Object.Destroy(gameObject, 2.0f);
    }
}
