/*
 * Holds the player's captain list and the selection lists built on the academy screens, and turns
 * those selections into OfficerAction requests. Requests are checked locally for points, items and
 * duplicates before they are sent. Replies return through OnPromoteRank and OnCaptainPromote,
 * which remove consumed captains, deduct items and clear the selections. RemoveOfficer keeps every
 * list free of a captain that is gone. Lookups match by id, but Contains and Remove on the consume
 * lists compare Officer references.
 */
using System.Collections.Generic;

/// <summary>
/// Keeps the player's captains by id, and the selections the academy screens build up: captains
/// to dismiss, duplicates to consume for a star promotion or a rank promotion.
/// </summary>
public class OfficerHandler : IHandler
{
    private Player player;
    private List<Officer> officerList = new List<Officer>();
    /// <summary>
    /// May hold captains of several kinds; GetConsumeCaptainList filters them by infoId.
    /// </summary>
    private List<Officer> consumeCaptainList = new List<Officer>();
    private List<Officer> rankConsumeOfficerList = new List<Officer>();

    /// <summary>
    /// Captains chosen for dismissal; OfficerAction.OnApplyFireCapForGoods clears it.
    /// </summary>
    public List<Officer> SelectCapList = new List<Officer>();
    public Officer prometeTargetOfficer;
    public Officer promoteRankOfficer;
    public bool isSelectPromoteRankCaptain;
    public bool isLearning;
    public bool upgradeLevel;

    public HandlerType GetHanderType()
    {
        return HandlerType.Officer;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    public Officer NewOfficer(int id, int infoId)
    {
        Officer officer = new Officer();
        officer.id = id;
        officer.infoId = infoId;
        return officer;
    }

    /// <summary>
    /// The default captain of an NPC ship, with all its skills; null when the ship has none.
    /// </summary>
    public Officer NewOfficerByInfo(WarshipInfo info)
    {
        // Returns null when there is no ship info, the ship has no enemyCaptain, or OfficerPool
        // has no row for it.
        if (info == null || info.enemyCaptain == 0 || OfficerPool.GetInfo(info.enemyCaptain) == null)
            return null;
        // The id is 0 because this captain is not one of the player's.
        Officer officer = NewOfficer(0, info.enemyCaptain);
        officer.AddAllDefaultSpell();
        return officer;
    }

    public List<Officer> GetOfficerList()
    {
        return officerList;
    }

    public Officer GetOfficer(int id)
    {
        return officerList.Find(o => o.id == id);
    }

    public void SetOfficerList(List<Officer> list)
    {
        officerList = list;
    }

    public void AddOfficer(Officer officer)
    {
        // Removing first keeps ids unique; a replaced captain moves to the end of the list.
        officerList.RemoveAll(o => o.id == officer.id);
        officerList.Add(officer);
    }

    public void RemoveOfficer(int id)
    {
        officerList.RemoveAll(o => o.id == id);
        SelectCapList.RemoveAll(o => o.id == id);
        consumeCaptainList.RemoveAll(o => o.id == id);
        rankConsumeOfficerList.RemoveAll(o => o.id == id);
    }

    /// <summary>
    /// Other captains of the same kind, free of any ship, that can be consumed.
    /// </summary>
    public List<Officer> GetSameNameCaptain(int infoId, int exceptId)
    {
        // Captains on a ship are left out, and so is the captain being promoted.
        return officerList.FindAll(o => o.infoId == infoId && o.id != exceptId && o.ship == null);
    }

    public List<Officer> GetPromoteRankCaptainList()
    {
        return officerList.FindAll(o => !o.isMaxRankLv);
    }

    public void AddSelectCaptainByLv(CaptainQualityType quality)
    {
        foreach (Officer o in officerList)
        {
            // Only free captains of this quality that have info are added, each at most once.
            if (o.ship == null && o.officerInfo != null && o.officerInfo.quality == (byte)quality && !SelectCapList.Contains(o))
                SelectCapList.Add(o);
        }
    }

    public void RemoveSelectCaptainByLv(CaptainQualityType quality)
    {
        // Removal ignores ship, so every selected captain of this quality goes.
        SelectCapList.RemoveAll(o => o.officerInfo != null && o.officerInfo.quality == (byte)quality);
    }

    public void AddConsumeCaptain(Officer officer)
    {
        if (!consumeCaptainList.Contains(officer))
            consumeCaptainList.Add(officer);
    }

    public void RemoveConsumeCaptain(Officer officer)
    {
        consumeCaptainList.Remove(officer);
    }

    public List<Officer> GetConsumeCaptainList(int infoId)
    {
        return consumeCaptainList.FindAll(o => o.infoId == infoId);
    }

    public void AddRankConsumeOfficer(Officer officer)
    {
        if (!rankConsumeOfficerList.Contains(officer))
            rankConsumeOfficerList.Add(officer);
    }

    public void RemoveRankConsumeOfficer(Officer officer)
    {
        rankConsumeOfficerList.Remove(officer);
    }

    public List<Officer> GetRankConsumeOfficerList()
    {
        return rankConsumeOfficerList;
    }

    /// <summary>
    /// Keeps only duplicates of the captain being promoted, no more than its rank needs.
    /// </summary>
    public void CheckRankConsumeOfficer()
    {
        if (promoteRankOfficer == null)
        {
            rankConsumeOfficerList.Clear();
            return;
        }
        // Drops captains of another kind and the target captain itself.
        rankConsumeOfficerList.RemoveAll(o => o.infoId != promoteRankOfficer.infoId || o.id == promoteRankOfficer.id);
        CaptainRankInfo rank = promoteRankOfficer.captainRankInfo;
        // With no rank info, need is 0, so the whole selection is emptied.
        int need = rank != null ? rank.rankNeedKa : 0;
        // For example, with need 2 and 4 chosen, RemoveRange(2, 2) keeps the first two chosen.
        if (rankConsumeOfficerList.Count > need)
            rankConsumeOfficerList.RemoveRange(need, rankConsumeOfficerList.Count - need);
    }

    /// <summary>
    /// A learn step costs the rank's lvNeedJh captain points; a rank step its rankNeedJh points,
    /// rankNeedCy of the captain's rank item and rankNeedKa chosen duplicates (else tip 16024).
    /// </summary>
    public void ApplyPromoteRank()
    {
        Officer officer = promoteRankOfficer;
        // When a learn step is open it takes priority; the duplicate and item checks below apply
        // only to a rank step.
        if (officer == null || (!officer.IsLearnEnable && !officer.IsPromoteRankEnable))
            return;
        CaptainRankInfo rank = officer.captainRankInfo;
        List<int> consumeIds = new List<int>();
        if (!officer.IsLearnEnable)
        {
            BackpackController backpack = player.GetHandler(HandlerType.Backpack) as BackpackController;
            // The selection is trimmed before the count is compared, so only valid duplicates
            // count toward rankNeedKa.
            CheckRankConsumeOfficer();
            if (rankConsumeOfficerList.Count < rank.rankNeedKa || (rank.rankNeedCy > 0 && !backpack.IsHaveItem(officer.officerInfo.rankNeedCyId, rank.rankNeedCy)))
            {
                TipManager.GetInstance().ShowTip(16024);
                return;
            }
            foreach (Officer o in rankConsumeOfficerList)
                consumeIds.Add(o.id);
        }
        CurrencyController currency = player.GetHandler(HandlerType.CURRENCY) as CurrencyController;
        // Points are deducted locally before the request goes out; if UseCurrency returns false,
        // nothing is sent.
        if (currency.UseCurrency(Currency.CURRENCY_TYPE.CAPTAIN_POINT, officer.IsLearnEnable ? rank.lvNeedJh : rank.rankNeedJh))
            OfficerAction.GetInstance().ApplyPromoteRank(officer.id, consumeIds);
    }

    /// <summary>
    /// A rank step takes the rank item and the consumed duplicates; a learn step plays the learn
    /// animation.
    /// </summary>
    public void OnPromoteRank(int officerId, byte learnLv, byte rankLv, List<int> consumedIds)
    {
        Officer officer = GetOfficer(officerId);
        if (officer != null)
        {
            // captainRankInfo is still the old rank here, so the item count deducted is the one
            // ApplyPromoteRank checked.
            if (rankLv > officer.rankLv && officer.captainRankInfo != null)
            {
                BackpackController backpack = player.GetHandler(HandlerType.Backpack) as BackpackController;
                backpack.RemoveItem(officer.officerInfo.rankNeedCyId, officer.captainRankInfo.rankNeedCy);
            }
            // isLearning is true only when this reply raised learnLv.
            isLearning = learnLv > officer.learnLv;
            officer.learnLv = learnLv;
            officer.rankLv = rankLv;
        }
        // Consumed captains are removed even when the promoted captain is not found.
        foreach (int id in consumedIds)
            RemoveOfficer(id);
        rankConsumeOfficerList.Clear();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyCaptainPromote(int officerId)
    {
        List<int> consumeIds = new List<int>();
        if (prometeTargetOfficer != null)
        {
            // Only selected captains of the target's kind are sent for consumption.
            foreach (Officer o in GetConsumeCaptainList(prometeTargetOfficer.infoId))
                consumeIds.Add(o.id);
        }
        OfficerAction.GetInstance().ApplyCaptainPromote(officerId, consumeIds);
    }

    public void OnCaptainPromote(int officerId, byte promotionStarlv, List<int> consumedIds)
    {
        foreach (int id in consumedIds)
            RemoveOfficer(id);
        consumeCaptainList.Clear();
        Officer officer = GetOfficer(officerId);
        if (officer != null)
        {
            // The item count is taken from the old star before the update below; for example, star
            // 2 deducts GetPromoteNeedItemNum(2), the cost from 2 to 3.
            if (promotionStarlv > officer.promotionStarlv)
            {
                BackpackController backpack = player.GetHandler(HandlerType.Backpack) as BackpackController;
                backpack.RemoveItem(officer.officerInfo.consumeItemId, officer.officerInfo.GetPromoteNeedItemNum(officer.promotionStarlv));
            }
            officer.promotionStarlv = promotionStarlv;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
