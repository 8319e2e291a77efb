/*
 * Shows the sailor currently selected in the sailor controller, with its icon, name, level and
 * quality border. With no selection, or no table data, the name and level labels are cleared.
 */
using UnityEngine;

/// <summary>
/// Details of the crew member selected in SailorController.
/// </summary>
public class SailorDetailItem : MonoBehaviour
{
    public UIIcon icon;
    public UILabel labName;
    public UILabel labLevel;
    public UISprite border;

    public void Refresh()
    {
        // Read anew on every Refresh, so callers must refresh after the selection changes.
        SailorData data = sailorController.currentSelectSailor;
        if (data == null || data.sailorInfo == null)
        {
            labName.text = string.Empty;
            labLevel.text = string.Empty;
            return;
        }
        icon.SetIcon(data.sailorInfo);
        labName.text = data.sailorInfo.name;
        labLevel.text = "Lv." + data.currentLv;
        border.spriteName = data.sailorInfo.GetQualitySpriteName();
    }

    private SailorController sailorController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController; }
    }
}
