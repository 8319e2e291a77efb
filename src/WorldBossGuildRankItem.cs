/*
 * Guild rows of the world boss rankings, plus the list item that shows one of them. SetItemValue
 * shows a WorldBossGuild or hides the item on null, and ranks 1 to 3 get a medal sprite and
 * background instead of the number. A click requests that guild's members, stores it as CurGuild
 * and opens the member view.
 */
using UnityEngine;

public class WorldBossGuild
{
    public int damage;
    public string name;
    public int contribuition;
    public int rank;
    public int id;
    public byte lv;
    /// <summary>
    /// Damage that the same rank position had in the previous top-rank answer, filled by
    /// OnApplyTopRank.
    /// </summary>
    public int guildOldDamage;
}

public class WorldBossGuildRankItem : MonoBehaviour, IItemValue
{
    public UISprite Sprite_Lv;
    public UISprite bg;
    public UILabel label_name;
    public UILabel label_demage;
    public UILabel label_contribuiton;
    public UILabel label_rank;
	public UISprite rangkBg;
	WorldBossController worldBossController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController;
		}
	}

    WorldBossGuild guild;
    public void SetItemValue(object item)
    {
        
        if (item != null)
        {
            guild = (WorldBossGuild)item;
            this.gameObject.SetActive(true);
            label_name.text = guild.name;
            label_demage.text = guild.damage.ToString() + Config.ConfigString[2641];
            label_contribuiton.text = guild.contribuition.ToString();
            label_rank.text = guild.rank.ToString();
            // Ranks 1, 2 and 3 hide the rank label and show the medal and background. Any other
            // rank, including 0, shows the number and hides both sprites.
            switch (guild.rank)
            {
                case 1:
                    Sprite_Lv.spriteName = "jskh_05";
                    Sprite_Lv.gameObject.SetActive(true);
                    label_rank.gameObject.SetActive(false);
					rangkBg.gameObject.SetActive(true);
					rangkBg.spriteName = "paihangbang_mc1";
                    break;
                case 2:
                    Sprite_Lv.spriteName = "jskh_06";
                    Sprite_Lv.gameObject.SetActive(true);
                    label_rank.gameObject.SetActive(false);
				rangkBg.gameObject.SetActive(true);
				rangkBg.spriteName = "paihangbang_mc2";
			break;
                case 3:
                    Sprite_Lv.spriteName = "jskh_07";
                    Sprite_Lv.gameObject.SetActive(true);
                    label_rank.gameObject.SetActive(false);
				rangkBg.gameObject.SetActive(true);
				rangkBg.spriteName = "paihangbang_mc3";
                    break;
                default:
                    Sprite_Lv.gameObject.SetActive(false);
                    label_rank.gameObject.SetActive(true);
				rangkBg.gameObject.SetActive(false);
                    break;
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }

      
    }

    public object GetItemValue()
    {
        
        return guild;
    }

    // What the prefab wired: a click on a guild row opens its members.
    void Start()
    {
        // Routes any click on the row to Check.
        UIEventListener.Get(gameObject).onClick = go => Check();
    }

    public void Check()
    {
        
        // Needs a guild set by an earlier non-null SetItemValue. The request is sent and the
        // member view opened right away, and MemberList is filled only when OnCheckGuildPlayer
        // handles the reply and refreshes the panel.
        WorldBossAction.GetInstance().CheckGuildPlayer(guild.id);
        worldBossController.CurGuild = guild;
        WorldBossPanel.GetInstance().ShowMember();
    }
}
