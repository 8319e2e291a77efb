/*
 * Shows a text value plus two optional bar fills, each a value divided by max; SetValueAndName
 * also sets an optional name label first.
 */
using UnityEngine;

public class LabelAndSlider : MonoBehaviour {

    public UILabel nameLabel;
    public UILabel label;
    public UISlider slider;
    public UISlider NextSlider;

    public void SetValue(string str,float tValue,float NextValue,float max)
    {
        label.text = str;
        
        if (slider != null)
        {
            // Example: tValue 30 and max 120 fill the slider to 0.25.
            slider.value = (float)tValue / max;
        }

        if (NextSlider != null)
        {
            NextSlider.value = (float)NextValue / max;
        }
    }

    public void SetValueAndName(string name, string str, float tValue, float NextValue, float max)
    {
        if (nameLabel != null)
        {
            nameLabel.text = name;
        }
        SetValue(str,tValue,NextValue,max);
    }

}
