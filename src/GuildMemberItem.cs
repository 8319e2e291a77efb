using UnityEngine;

/// <summary>
/// One member row of the guild panel: name, level, position and combat.
/// </summary>
public class GuildMemberItem : MonoBehaviour
{
    public UILabel labName;
    public UILabel labLevel;
    public UILabel labPosition;
    public UILabel labCombat;

    public void SetItemValue(GuildPlayer player)
    {
        labName.text = player.Name;
        labLevel.text = "Lv" + player.Level;
        labPosition.text = GuildPlayer.GetPosNameByPos((byte)player.Position);
        labCombat.text = player.Combat.ToString();
    }
}
