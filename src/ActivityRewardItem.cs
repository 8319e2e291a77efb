/*
 * Shows one reward row. SetItemValue hides all four condition blocks and clears the typed
 * references, then fills the block that matches the data's runtime type. Refresh switches between
 * the claim and unclaimed buttons by IsNewClaim and fills the reward slots. OnClaim sends the
 * claim request for whichever typed reference SetItemValue kept.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityRewardItem : MonoBehaviour, IItemValue
{
    public GameObject claimBtn;
    public GameObject unClaimBtn;
    public List<RewardItem> rewardItemList;


    public GameObject playerLvObj;
    public GameObject guanQiaStarObj;
    public GameObject arenaRankObj;
    public GameObject buildLvObj;
    public UILabel labLv;
    public UILabel labStar;
    public UILabel labRank;
    public UILabel labLvPrice;
    public UILabel labStarPrice;
    public UILabel labRankPrice;
    public UILabel labBuildLv;
    public UILabel labBuildLvPrice;

    private ActivityRewardData activityRewardData;
    private PlayerLvData playerLvData;
    private GuanQiaStarsData guanQiaStarsData;
    private ArenaRankData arenaRankData;
    private BuildLvData buildLvData;

    void Awake()
    {
        // Only claimBtn gets a click handler; unClaimBtn has none in this class.
        UIEventListener.Get(claimBtn).onClick = go => OnClaim();
    }

    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }

    public void SetItemValue(object item)
    {
        playerLvObj.SetActive(false);
        guanQiaStarObj.SetActive(false);
        arenaRankObj.SetActive(false);
        buildLvObj.SetActive(false);
        playerLvData = null;
        guanQiaStarsData = null;
        arenaRankData = null;
        buildLvData = null;
        // The cast throws unless item is an ActivityRewardData or one of its subclasses.
        activityRewardData = (ActivityRewardData)item;
        if (item is PlayerLvData)
        {
            // The typed fields are cleared above, so OnClaim only sees the current data object.
            // They are checked in the order level, stars, rank, build.
            playerLvData = (PlayerLvData)item;
            playerLvObj.SetActive(true);
            labLv.text = "Lv." + playerLvData.rewardLv.ToString(); 
            labLvPrice.text = playerLvData.price.ToString() + Config.ConfigString[628];
        }
        else if (item is GuanQiaStarsData)
        {
            guanQiaStarsData = (GuanQiaStarsData)item;
            guanQiaStarObj.SetActive(true);
            labStar.text = guanQiaStarsData.rewardStar.ToString() + Config.ConfigString[664];
            labStarPrice.text = guanQiaStarsData.price.ToString() + Config.ConfigString[628];
        }
        else if (item is ArenaRankData)
        {
            arenaRankData = (ArenaRankData)item;
            arenaRankObj.SetActive(true);
            labRank.text = arenaRankData.rewardRank.ToString();
            labRankPrice.text = arenaRankData.price.ToString() + Config.ConfigString[628];
        }
        // A separate if, not part of the else-if chain, so BuildLvData is tested even after one of
        // the three above matched.
        if (item is BuildLvData)
        {
            buildLvData = (BuildLvData)item;
            buildLvObj.SetActive(true);
            labBuildLv.text = "Lv." + buildLvData.rewardLv.ToString();
            labBuildLvPrice.text = buildLvData.price.ToString() + Config.ConfigString[628];
        }

        Refresh();
    }

    public object GetItemValue()
    {
        return activityRewardData;
    }

    public void Refresh()
    {
        if (activityRewardData.IsNewClaim)
        {
            claimBtn.SetActive(true);
            unClaimBtn.SetActive(false);
        }
        else
        {
            claimBtn.SetActive(false);
            unClaimBtn.SetActive(true);
        }

        List<RewardData> rewardList = activityRewardData.GetRewardList();
        // Example: 5 slots and 3 rewards shows slots 0 to 2 and hides 3 and 4; rewards beyond the
        // slot count are not shown.
        for( int i = 0 ; i < rewardItemList.Count ; ++ i )
        {
            if(i < rewardList.Count)
            {
                rewardItemList[i].gameObject.SetActive(true);
                rewardItemList[i].SetItemValue(rewardList[i]);
            }
            else
            {
                rewardItemList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Does nothing for a plain ActivityRewardData that is none of the four typed kinds.
    /// </summary>
    public void OnClaim()
    {
        if (playerLvData != null)
        {
            activityController.ApplyClaimPlayerLvReward(playerLvData.id);
            return;
        }
        if (guanQiaStarsData != null)
        {
            activityController.ApplyClaimGuanQiaStarReward(guanQiaStarsData.id);
            return;
        }
        if (arenaRankData != null)
        {
            activityController.ApplyClaimArenaRankReward(arenaRankData.id);
            return;
        }
        if (buildLvData != null)
        {
            activityController.ApplyClaimBuildLvReward(buildLvData.id);
            return;
        }
    }
}
