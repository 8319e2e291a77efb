using UnityEngine;

/// <summary>
/// One enemy ship of a shipyard level: icon, name in its star colour and nation flag.
/// </summary>
public class FactoryShipItem : MonoBehaviour
{
    public UIIcon shipIcon;
    public UILabel labName;
    public UISprite countrySprite;

    public void SetItemValue(WarshipInfo info)
    {
        if (info == null)
        {
            labName.text = "";
            return;
        }
        shipIcon.SetIcon(info);
        labName.text = Config.GetColorFormLv(info.lv) + info.chineseName;
        countrySprite.spriteName = info.GetCountrySpriteName();
    }
}
