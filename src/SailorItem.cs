/*
 * Fills one sailor card from a SailorData item and hands the item back on request. A null item or
 * one without table data leaves the widgets as they were, but the item is still stored.
 */
using UnityEngine;

/// <summary>
/// One sailor card: icon, name, level and quality border.
/// </summary>
public class SailorItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel nameLabel;
    public UILabel levelLabel;
    public UISprite border;
    private SailorData sailor;

    public void SetItemValue(object item)
    {
        // The stored value is replaced before the null check, so GetItemValue returns whatever was
        // last set.
        sailor = (SailorData)item;
        if (sailor == null || sailor.sailorInfo == null)
        {
            return;
        }
        icon.SetIcon(sailor.sailorInfo);
        nameLabel.text = sailor.sailorInfo.name;
        // The shown level is sailorInfo.level from the table, not the record's currentLv.
        levelLabel.text = "Lv." + sailor.sailorInfo.level;
        border.spriteName = Config.GetBorderSpriteName(sailor.sailorInfo.quality);
    }

    public object GetItemValue()
    {
        return sailor;
    }
}
