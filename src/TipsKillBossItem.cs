/*
 * Builds the boss-kill reward tip. It adds one reward label to the grid for each entry in the
 * controller's kill reward list. It then shows the guild gold and guild reward amounts if the
 * player belongs to a guild, and the no-guild view otherwise.
 */
using UnityEngine;

public class TipsKillBossItem : MonoBehaviour
{

    public UIGrid grid;
    public UILabel label_exp;
    public UILabel label_gold;
    public GameObject haveGuild;
    public GameObject NoGuild;
    WorldBossController worldBossContrller
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController;
        }
    }

    GuildController guideController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(
                HandlerType.Guild) as GuildController;
        }
    }

    public void SetItem()
    {



		// Labels are added as new grid children without removing any existing ones. Each is
		// created from the loaded CurrencyOrItemLabel prefab and given one reward entry.
		for (int i = 0; i < worldBossContrller.KillBossRewardList.Count; i++) {
		
			CurrencyOrItemLabel currencyLabel=NGUITools.AddChild(grid.gameObject,
				ResManager.LoadExist(Config.ComponentItemPath+Config.CurrencyOrItemLabel)as GameObject).GetComponent<CurrencyOrItemLabel>();




			currencyLabel.SetItem(worldBossContrller.KillBossRewardList[i]);


		}
		// Lays out all the children just added in one pass.
		grid.Reposition ();

        // The guild check uses the guild controller's MyGuild; null selects the no-guild view.
        if (guideController.MyGuild == null)
        {
            haveGuild.SetActive(false);
            NoGuild.SetActive(true);
        }
        else
        {
            haveGuild.SetActive(true);
            NoGuild.SetActive(false);
            label_gold.text = Currency.ToChineseK(worldBossContrller.GuildGoldNum);
            label_exp.text = Currency.ToChineseK(worldBossContrller.GuildRewardNum);
        }
    }

	public void OnDestroy()
	{
		GameObject.Destroy (gameObject);
	}

}
