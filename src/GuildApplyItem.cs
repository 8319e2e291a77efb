using UnityEngine;

/// <summary>
/// One row of the guild's join requests; an empty row (null) is hidden.
/// </summary>
public class GuildApplyItem : MonoBehaviour
{
    public UILabel labName;
    public UILabel labLevel;
    public UILabel labCombat;

    public void SetItemValue(GuildPlayer player)
    {
        gameObject.SetActive(player != null);
        if (player == null)
        {
            return;
        }
        labName.text = player.Name;
        labLevel.text = "Lv" + player.Level;
        labCombat.text = player.Combat.ToString();
    }
}
