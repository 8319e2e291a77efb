using UnityEngine;

/// <summary>
/// A crew member in the ship-house list; buttonShangRen puts them aboard the current ship.
/// </summary>
public class ShiphouseSailorItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel labName;
    public UILabel labLevel;
    public UISprite border;
    public GameObject buttonShangRen;
    private SailorData sailorData;

    public void SetItemValue(object item)
    {
        sailorData = item as SailorData;
        gameObject.SetActive(sailorData != null);
        if (sailorData == null)
        {
            return;
        }
        SailorInfo info = sailorData.sailorInfo;
        if (info != null)
        {
            icon.SetIcon(info);
            labName.text = info.name;
            border.spriteName = info.GetQualitySpriteName();
        }
        labLevel.text = "Lv." + sailorData.currentLv;
    }

    public object GetItemValue()
    {
        return sailorData;
    }

    public void OnClick()
    {
        if (sailorData != null)
        {
            sailorController.currentSelectSailor = sailorData;
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
    }

    private SailorController sailorController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController; }
    }
}
