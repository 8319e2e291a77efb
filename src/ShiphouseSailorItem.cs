/*
 * Shows one crew member in a ship-house list with two actions: tapping the item makes it the
 * sailor controller's current selection and redraws the panel, while its aboard button asks the
 * server to place the sailor on the ship house's selected ship. Both read the player's handlers at
 * click time.
 */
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

    void Awake()
    {
        // Wired once; PostToShip reads the selected ship when clicked, not when the item was
        // filled.
        UIEventListener.Get(buttonShangRen).onClick = go => PostToShip();
    }

    public void SetItemValue(object item)
    {
        sailorData = item as SailorData;
        gameObject.SetActive(sailorData != null);
        // A null or non-SailorData item hides the slot, and both click paths then do nothing.
        if (sailorData == null)
        {
            return;
        }
        SailorInfo info = sailorData.sailorInfo;
        // Without table info, the icon, name and border keep what they showed before; only the
        // level is updated.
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

    /// <summary>
    /// Posts the sailor to the ship house's selected ship: the cabin of its kind, at the position of its
    /// post, or the first empty one for an officer.
    /// </summary>
    public void PostToShip()
    {
        AbsWarship ship = ((ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse)).curSelectShip;
        if (ship == null || sailorData == null || sailorData.sailorInfo == null)
        {
            return;
        }
        SailorPostType post = (SailorPostType)sailorData.sailorInfo.tinyTypeId;
        SailorType type = SailorController.GetSailorType(post);
        WarshipCabin cabin = SailorController.GetCabin(ship, (byte)type);
        // IndexOf gives -1 when every slot is full. Among the first three slots, the last one
        // whose post matches overrides it, even if that slot is occupied. E.g. a post matching
        // slot 2 with slot 0 empty sends 2; no match and no empty slot sends nothing.
        int position = cabin.GetSailorList().IndexOf(null);
        for (int i = 0; i < 3; i++)
        {
            if (cabin.GetSailorPostTypeByIndex(i) == post)
            {
                position = i;
            }
        }
        if (position >= 0)
        {
            SailorAction.GetInstance().ApplyChangeSailor((byte)type, (byte)position, sailorData.id, (ushort)ship.id);
        }
    }

    private SailorController sailorController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController; }
    }
}
