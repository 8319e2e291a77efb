using UnityEngine;

/// <summary>
/// A sailor of the ship being checked; an empty slot (null) shows only its frame.
/// </summary>
public class SailorItemForCheckPlayer : MonoBehaviour
{
    public UIIcon icon;
    public UILabel labName;
    public UILabel labLevel;
    public UISprite border;
    public GameObject sailorObj;

    public void SetValue(SailorData sailor)
    {
        sailorObj.SetActive(sailor != null);
        if (sailor == null)
        {
            border.spriteName = Config.GetBorderSpriteName(1, true);
            return;
        }
        icon.SetIcon(sailor.sailorInfo);
        labName.text = sailor.sailorInfo.name;
        labLevel.text = "Lv" + sailor.level;
        border.spriteName = Config.GetBorderSpriteName(sailor.sailorInfo.quality, true);
    }
}
