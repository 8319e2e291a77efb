/*
 * Row for the player damage ranking. SetPlayer fills rank, name, damage, guild, level and icon.
 * SetGuild reuses the same row with the guild name. A null argument hides the row.
 */
using UnityEngine;

public class WorldPlayerItem : MonoBehaviour {
    public UILabel              Label_Rank;
    public UILabel              Label_Name;
    public UILabel              Label_Demage;
    public UILabel              Label_Guild;
    public UILabel              Label_Lv;
    public UISprite             Bg_Lv;
    public UISprite             Bg;
    public UITexture            icon;
    public UISprite             rankBg;

    private WorldBossPlayer     player;

    /// <summary>
    /// The player is kept even when null, and the row is then hidden instead of filled.
    /// </summary>
    public void SetPlayer(WorldBossPlayer oPlayer)
    {
        player = oPlayer;
        if (oPlayer != null)
        {
            gameObject.SetActive(true);
            Label_Rank.text = player.Rank.ToString();
            Label_Name.text = player.Name;
            Label_Demage.text = player.DamageNum.ToString();
            Label_Guild.text = player.GuildName;
            Label_Lv.text = "Lv." + player.Lv.ToString();

            if (icon != null)
            {
                // The icon path uses the stored byte directly, so icon 7 loads "icon7" from the
                // Icon folder plus the configured path. A missing asset leaves the texture null.
                icon.mainTexture = Resources.Load("Icon/" + Config.PlayerIconPath + "icon" + player.Icon) as Texture;
            }

           
            // The top three ranks hide the number and show rank sprites; any other rank shows the
            // plain number and hides both sprites.
            switch (player.Rank)
            {
                case 3:
                    Bg_Lv.gameObject.SetActive(true);
                    Label_Rank.gameObject.SetActive(false);
                    rankBg.gameObject.SetActive(true);
                    Bg_Lv.spriteName = "jskh_07";
                    rankBg.spriteName = "paihangbang_mc3";
                    break;
                case 2:
                    Bg_Lv.gameObject.SetActive(true);
                    Label_Rank.gameObject.SetActive(false);
                    rankBg.gameObject.SetActive(true);
                    Bg_Lv.spriteName = "jskh_06";
                    rankBg.spriteName = "paihangbang_mc2";
                    break;
                case 1:
                    Bg_Lv.gameObject.SetActive(true);
                    Label_Rank.gameObject.SetActive(false);
                    rankBg.gameObject.SetActive(true);
                    Bg_Lv.spriteName = "jskh_05";
                    rankBg.spriteName = "paihangbang_mc1";
                    break;
                default:
                    Bg_Lv.gameObject.SetActive(false);
                    Label_Rank.gameObject.SetActive(true);
                    rankBg.gameObject.SetActive(false);
                    break;
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills only rank, guild name and damage. Level, icon and rank sprites keep whatever was last
    /// set.
    /// </summary>
    public void SetGuild(WorldBossPlayer oPlayer)
    {
        player = oPlayer;
        if (oPlayer != null)
        {
            gameObject.SetActive(true);
            Label_Rank.text = player.Rank.ToString();
            Label_Name.text = player.GuildName;
            Label_Demage.text = player.DamageNum.ToString();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    
}
