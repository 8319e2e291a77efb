/*
 * List row that shows one WorldBossPlayer's damage, gold, damage percent, name and guild position,
 * and hands the same object back through GetItemValue.
 */
using UnityEngine;

public class WorldBossMemberItem : MonoBehaviour , IItemValue
{
    public UILabel Label_Name;
    public UILabel Label_Pos;
    public UILabel Label_Damage;
    public UILabel Label_Percent;
    public UILabel Label_Gold;
    public UILabel Label_Medals;

    private WorldBossPlayer player;

    /// <summary>
    /// The hard cast means the argument must be a non-null WorldBossPlayer.
    /// </summary>
    public void SetItemValue(object oplayer)
    {
        player = (WorldBossPlayer)oplayer;
        Label_Damage.text = player.DamageNum.ToString();
        Label_Gold.text = player.RewardGold.ToString();
        Label_Percent.text = player.DamagePercent.ToString();
        Label_Name.text = player.Name;
        Label_Pos.text = player.PosToString;
    }

    public object GetItemValue()
    {
        return player;
    }
}
