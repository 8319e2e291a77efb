/*
 * Binds one officer to a list card. SetItemValue stores the object and fills the icon, name, level
 * and quality border from its officerInfo, and GetItemValue returns whatever was stored.
 */
using UnityEngine;

/// <summary>
/// One captain card: icon, name, level and quality border.
/// </summary>
public class OfficerItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel nameLabel;
    public UILabel levelLabel;
    public UISprite border;
    private Officer officer;

    public void SetItemValue(object item)
    {
        officer = (Officer)item;
        // The officer is stored before this check, so an officer without officerInfo is still
        // returned by GetItemValue, while the card keeps its previous contents.
        if (officer == null || officer.officerInfo == null)
        {
            return;
        }
        icon.SetIcon(officer.officerInfo);
        nameLabel.text = officer.officerInfo.name;
        levelLabel.text = "Lv." + officer.level;
        border.spriteName = Config.GetBorderSpriteName(officer.officerInfo.quality);
    }

    public object GetItemValue()
    {
        return officer;
    }
}
