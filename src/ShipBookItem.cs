/*
 * Draws one tile of the ship book grid in a lit or greyed style and, when tapped, opens either the
 * detail or the acquisition info. The new-ship sign reflects ArtBookController's lightIdList.
 * Tapping a lit tile removes its id from that list, so the sign is gone after the next refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipBookItem : MonoBehaviour, IItemValue
{
    public UILabel labName;
    public UILabel labProperty;
    public UIIcon shipIcon;
    public UISprite sprCountry;
    public UISprite sprShipType;
    public UITexture borderTexture;
    public UITexture shipTexture;
    public GameObject newShipSign;
    public List<UISprite> starsList;

    private ShipBookData shipBookData;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = go => OnShowDetail();
    }

    public void SetItemValue(object item)
    {
        shipBookData = (ShipBookData) item;
        Refresh();
    }

    public object GetItemValue()
    {
        return shipBookData;
    }

    public void Refresh()
    {
        ShipBookInfo shipbookInfo = shipBookData.shipBookInfo;
        // Lit entries get the ship color, full-color textures and normal sprites. Unlit ones get
        // white text with a grey color-tag prefix, grey textures and dark sprites.
        if (shipBookData.IsLight)
        {
            labName.color = Config.GetShipColor(shipbookInfo.warshipInfo.lv);
            labName.text = shipbookInfo.warshipInfo.chineseName;
            labProperty.text = "[00ff00]" + shipbookInfo.explain;

            shipTexture.color = new Color(1f, 1f, 1f);
            borderTexture.color = new Color(1f, 1f, 1f);
            sprCountry.spriteName = shipbookInfo.warshipInfo.GetCountrySpriteName();
            sprShipType.spriteName = shipbookInfo.warshipInfo.GetShipTypeSpritename();

            // Only ids lit one at a time during play are in this list, so entries lit by a
            // whole-list reply never show the sign.
            if (artBookController.GetLightIdList().Contains(shipBookData.infoId))
            {
                newShipSign.SetActive(true);
            }
            else
            {
                newShipSign.SetActive(false);
            }
        }
        else
        {
            labName.color = Color.white;
            labName.text = "[747678]" + shipbookInfo.warshipInfo.chineseName;
            labProperty.text = "[747678]" + shipbookInfo.explain;
            shipTexture.color = Config.GetColorOfGray();
            borderTexture.color = Config.GetColorOfGray();
            sprCountry.spriteName = shipbookInfo.warshipInfo.GetCountrySpriteNameDark();
            sprShipType.spriteName = shipbookInfo.warshipInfo.GetShipTypeSpritenameDark();
            newShipSign.SetActive(false);
        }

        shipIcon.SetIcon(shipbookInfo.warshipInfo);

        for (int i = 0; i < starsList.Count; i++)
        {
            // Stars up to lv are shown, with a different sprite for lit and unlit entries; lv 2
            // shows stars 0 and 1.
            if (i < shipbookInfo.warshipInfo.lv)
            {
                starsList[i].gameObject.SetActive(true);
                if (shipBookData.IsLight)
                {
                    starsList[i].spriteName = "TY_XX_2";
                }
                else
                {
                    starsList[i].spriteName = "TY_XX_3";
                }
            }
            else
            {
                starsList[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnShowDetail()
    {
        ShipBookPanel artBookPanel = PanelManager.GetInstance().GetPanel(Config.ShipBookPanel) as ShipBookPanel;

        if (shipBookData.IsLight)
        {
            if (artBookPanel != null)
            {
                // Remove drops only one occurrence, so an id stored twice keeps its sign until the
                // tile is opened again.
                if (artBookController.GetLightIdList().Contains(shipBookData.infoId))
                {
                    artBookController.GetLightIdList().Remove(shipBookData.infoId);
                }

                // The detail opens, with a sound, only when the ship book panel is found.
                artBookPanel.ShowShipDetail(shipBookData);
                MusicManager.instance.Play(AudioConfig.UI_SelletCheck);
            }
        }
        else
        {
            // Unlit entries show how to obtain the ship instead of its details.
            artBookPanel.ShowGetWay(shipBookData);
        }
    }


    private ArtBookController artBookController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ArtBook) as ArtBookController; }
    }
}
