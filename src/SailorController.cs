/*
 * Holds the player's sailors in a dictionary by id. It applies the server's sailor replies to
 * those records and to the cabin slot lists of the warships they serve on. A sailor's shipId and
 * its place in a cabin list are kept in step: each reply frees one side and assigns the other,
 * then calls ReSetFightProperty so the ship's stats follow the crew. Warships are looked up
 * through the warship controller on every call. Most replies end with a refresh of the current
 * panel.
 */
using System.Collections.Generic;

/// <summary>
/// Keeps every sailor the player owns, by id, and applies the sailor replies to them and to the
/// warship cabins they serve in.
/// </summary>
public class SailorController : IHandler
{
    private Player player;
    /// <summary>
    /// Keyed by SailorData.id, so adding a sailor with an existing id replaces it.
    /// </summary>
    private Dictionary<int, SailorData> sailorDic = new Dictionary<int, SailorData>();

    public SailorData currentSelectSailor;
    /// <summary>
    /// Read by SailorData.CompareTo, so it changes how sailor lists sort.
    /// </summary>
    public SailorSortState sailorSortState = SailorSortState.SCHOOL;

    public HandlerType GetHanderType()
    {
        return HandlerType.Sailor;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    private WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    public SailorData GetSailorData(int id)
    {
        SailorData data;
        // An unknown id yields null.
        sailorDic.TryGetValue(id, out data);
        return data;
    }

    public List<SailorData> GetSailorList()
    {
        // A new list each call, in dictionary order. Sorting it does not touch the dictionary.
        return new List<SailorData>(sailorDic.Values);
    }

    public void AddNewSailor(SailorData sailor)
    {
        sailorDic[sailor.id] = sailor;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// The sailors of one cabin kind and post; a cabin kind's "officer" post takes every post of
    /// that kind.
    /// </summary>
    public List<SailorData> GetFitSailorList(SailorType sailorType, SailorPostType postType)
    {
        List<SailorData> list = new List<SailorData>();
        foreach (SailorData data in sailorDic.Values)
        {
            if (data.sailorInfo == null)
                continue;
            SailorPostType post = (SailorPostType)data.sailorInfo.tinyTypeId;
            // A sailor matches its exact post. When the requested post is GUNNER_OFFICER_NOR or
            // BOATSWAIN_NOR, it also matches any sailor whose post belongs to sailorType. For
            // example, SEAMAN with BOATSWAIN_NOR takes a HELMSMAN, because GetSailorType(HELMSMAN)
            // is SEAMAN.
            if (post == postType || (GetSailorType(post) == sailorType && (postType == SailorPostType.GUNNER_OFFICER_NOR || postType == SailorPostType.BOATSWAIN_NOR)))
            {
                list.Add(data);
            }
        }
        return list;
    }

    /// <summary>
    /// The six posts listed go to the seaman cabin, and every other post, including future values,
    /// counts as gunner.
    /// </summary>
    public static SailorType GetSailorType(SailorPostType post)
    {
        switch (post)
        {
            case SailorPostType.SEAMAN:
            case SailorPostType.HELMSMAN:
            case SailorPostType.MECHANIC:
            case SailorPostType.BOATSWAIN_NOR:
            case SailorPostType.BOATSWAIN_HP:
            case SailorPostType.BOATSWAIN_DOGE:
                return SailorType.SEAMAN;
            default:
                return SailorType.GUNNER;
        }
    }

    public void ApplyRemoveSailorReward(SailorData sailor)
    {
        SailorAction.GetInstance().ApplyRemoveSailorReward(new List<SailorData>() { sailor });
    }

    public void OnApplyAllSailorList(List<SailorData> list)
    {
        // The full list replaces everything held before, so sailors missing from it are gone.
        sailorDic.Clear();
        foreach (SailorData data in list)
        {
            sailorDic[data.id] = data;
        }
    }

    public static WarshipCabin GetCabin(AbsWarship warship, byte sailorType)
    {
        // The byte is read as a SailorType, and any value other than SEAMAN selects the gunner
        // cabin.
        return (SailorType)sailorType == SailorType.SEAMAN ? warship.seamanCabin : warship.gunnerCabin;
    }

    /// <summary>
    /// sailorId leaves the position, unSailorId takes it.
    /// </summary>
    public void OnApplyChangeSailor(byte sailorType, byte positionIndex, int sailorId, int unSailorId, ushort warshipId)
    {
        // The leaving sailor is freed before the new one is assigned. If both ids are the same,
        // the sailor therefore ends up on the ship.
        SailorData oldSailor = GetSailorData(sailorId);
        if (oldSailor != null)
            oldSailor.shipId = 0;
        SailorData newSailor = GetSailorData(unSailorId);
        if (newSailor != null)
            newSailor.shipId = warshipId;
        AbsWarship warship = warshipController.GetWarship(warshipId);
        if (warship != null)
        {
            List<SailorData> list = GetCabin(warship, sailorType).GetSailorList();
            // An index past the cabin's slots leaves the cabin list unchanged, although both
            // sailors' shipId values have already been updated.
            if (positionIndex < list.Count)
                list[positionIndex] = newSailor;
            warship.ReSetFightProperty();
        }
        // The selection follows the sailor who took the position, and it may be null if that id is
        // unknown.
        currentSelectSailor = newSailor;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyUpgradeSailor()
    {
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyResetUpgradeInfo()
    {
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyDismissalSailor(List<int> sailorIdList, int userDt, int userStone)
    {
        foreach (int id in sailorIdList)
        {
            // Removing an unknown id does nothing. A dismissed selection is cleared so detail
            // views never show a removed sailor.
            sailorDic.Remove(id);
            if (currentSelectSailor != null && currentSelectSailor.id == id)
                currentSelectSailor = null;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyRemoveSailor(ushort warshipId, byte sailorType, byte positionId)
    {
        AbsWarship warship = warshipController.GetWarship(warshipId);
        if (warship != null)
        {
            List<SailorData> list = GetCabin(warship, sailorType).GetSailorList();
            if (positionId < list.Count)
            {
                // The sailor in the slot is freed before the slot is emptied, so its record no
                // longer points at the ship.
                if (list[positionId] != null)
                    list[positionId].shipId = 0;
                list[positionId] = null;
            }
            warship.ReSetFightProperty();
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnRemoveAllSailors(ushort warshipId)
    {
        AbsWarship warship = warshipController.GetWarship(warshipId);
        if (warship != null)
        {
            foreach (WarshipCabin cabin in new WarshipCabin[] { warship.gunnerCabin, warship.seamanCabin })
            {
                List<SailorData> list = cabin.GetSailorList();
                // Slots are set to null in place, so each cabin keeps its length and only the
                // occupants go.
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] != null)
                        list[i].shipId = 0;
                    list[i] = null;
                }
            }
            warship.ReSetFightProperty();
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// A new captain brings the sailors the server kept on the ship: both cabins are rebuilt.
    /// </summary>
    public void OnChangeCaptain(ushort warshipId, WarshipCabin gunnerCabin, WarshipCabin seamanCabin)
    {
        AbsWarship warship = warshipController.GetWarship(warshipId);
        if (warship == null)
            return;
        CopyCabin(gunnerCabin, warship.gunnerCabin, warshipId);
        CopyCabin(seamanCabin, warship.seamanCabin, warshipId);
        warship.ReSetFightProperty();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    private void CopyCabin(WarshipCabin from, WarshipCabin to, ushort warshipId)
    {
        // Every old occupant is freed first. A sailor who is also in the new cabin is then given
        // the ship again by the second loop.
        foreach (SailorData old in to.GetSailorList())
        {
            if (old != null)
                old.shipId = 0;
        }
        to.ResetCabin();
        foreach (SailorData sailor in from.GetSailorList())
        {
            if (sailor != null)
                sailor.shipId = warshipId;
            // Each slot's state matches its content: RECEIVED for a sailor, CAN_RECEIVE for an
            // empty slot. The state and sailor lists therefore grow together, one entry per
            // position.
            to.AddPositionState(sailor != null ? (byte)PositionState.RECEIVED : (byte)PositionState.CAN_RECEIVE);
            to.AddSailor(sailor);
        }
    }

    /// <summary>
    /// manual is true for a single upgrade the player asked for, false inside an auto-upgrade.
    /// </summary>
    public void OnApplyUpgradeSailorLv(int sailorId, ushort infoId, byte level, bool manual)
    {
        SailorData sailor = GetSailorData(sailorId);
        if (sailor == null)
            return;
        sailor.infoId = infoId;
        sailor.currentLv = level;
        // A shipId of 0 means free, so only a serving sailor recalculates its warship's stats.
        if (sailor.shipId != 0)
        {
            AbsWarship warship = warshipController.GetWarship(sailor.shipId);
            if (warship != null)
                warship.ReSetFightProperty();
        }
        // During an auto-upgrade many replies arrive, so only manual upgrades refresh the panel.
        if (manual)
            PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyRemoveSailorReward(int sailorId)
    {
        sailorDic.Remove(sailorId);
        if (currentSelectSailor != null && currentSelectSailor.id == sailorId)
            currentSelectSailor = null;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
