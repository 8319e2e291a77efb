/*
 * Main page rank row that accepts either a guild or a player. The rank, name and damage labels are
 * prefixed with a color tag chosen by rank. The damage is handed to LabelRoll so it can go from
 * the previously shown value to the new one.
 */
using UnityEngine;

public class WorldRankItem : MonoBehaviour
{
    public UILabel label_rank;
    public UILabel label_name;
    public UILabel label_damage;

    public LabelRoll labelRoll;

    /// <summary>
    /// Any other type, or null, fails both type checks and leaves the row unchanged.
    /// </summary>
    public void SetItemValue(object obj)
    {

        if (obj is WorldBossGuild)
        {

            WorldBossGuild guild = (WorldBossGuild)obj;
            string tmp;
            // Ranks 1 to 3 each get their own tag; every other rank shares the default tag.
            switch(guild.rank)
            {
                case 3:
                tmp = "[00ccff]";
                break;
                case 2:
                tmp = "[ae00ff]";
                break;
                case 1:
                tmp = "[ffff00]";
                break;
                default:
                tmp = "[ffffff]";
                break;
            }

            string rank = Config.ConfigString[36];
            // Config text 36 is a template whose {a} is replaced by the rank number.
            label_rank.text = tmp + rank.Replace("{a}", guild.rank.ToString());
            label_name.text = tmp + guild.name;
            label_damage.text = tmp + guild.damage.ToString() + Config.ConfigString[2641];

            // Config text 2641 follows the damage both in the label and as the roll's end text.
            labelRoll.SetEndStr(Config.ConfigString[2641]);

            // Rolls only when damage has gone up since the last value shown; an equal or lower
            // value leaves the plain label.
            if(guild.guildOldDamage < guild.damage)
            {
                labelRoll.SetNum(guild.guildOldDamage, guild.damage, tmp);
            }
        }
        else if (obj is WorldBossPlayer)
        {
            WorldBossPlayer worldBoss = (WorldBossPlayer)obj;
            string tmp;
            switch (worldBoss.Rank)
            {
                case 3:
                tmp = "[00ccff]";
                break;
                case 2:
                tmp = "[ae00ff]";
                break;
                case 1:
                tmp = "[ffff00]";
                break;
                default:
                tmp = "[ffffff]";
                break;
            }

            //排名文本
            string rank = Config.ConfigString[36];
            // The current player's own row is written without color tags, and its roll gets an
            // empty prefix.
            if(worldBoss.Id != (long)GameManager.GetInstance().GetPlayer().id)
            {
                label_rank.text = tmp + rank.Replace("{a}", worldBoss.Rank.ToString());
                label_name.text = tmp + worldBoss.Name;
                // The label starts from the previous damage; the roll below carries it up to
                // DamageNum.
                label_damage.text = tmp + worldBoss.playerOldDamage.ToString();
                if(worldBoss.playerOldDamage < worldBoss.DamageNum)
                {
                    labelRoll.SetNum(worldBoss.playerOldDamage, worldBoss.DamageNum, tmp);
                }
            }else
            {
                label_rank.text = rank.Replace("{a}", worldBoss.Rank.ToString());
                label_name.text = worldBoss.Name;
                label_damage.text =  worldBoss.playerOldDamage.ToString();
                if(worldBoss.playerOldDamage < worldBoss.DamageNum)
                {
                    labelRoll.SetNum(worldBoss.playerOldDamage, worldBoss.DamageNum, "");
                }
            }
        }
    }

    private WorldBossController worldBossController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController;
        }
    }
}
