using UnityEngine;

/// <summary>
/// One row of the guild's join requests, with its accept and refuse buttons; an empty row (null)
/// is hidden.
/// </summary>
public class GuildApplyItem : MonoBehaviour
{
    public UILabel labName;
    public UILabel labLevel;
    public UILabel labCombat;
    public GameObject btnAgree;
    public GameObject btnRefuse;

    private GuildPlayer player;

    private GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

    public void SetItemValue(GuildPlayer player)
    {
        this.player = player;
        gameObject.SetActive(player != null);
        if (player == null)
        {
            return;
        }
        labName.text = player.Name;
        labLevel.text = "Lv" + player.Level;
        labCombat.text = player.Combat.ToString();
        UIEventListener.Get(btnAgree).onClick = delegate { guildController.HandleApply(this.player.id, true); };
        UIEventListener.Get(btnRefuse).onClick = delegate { guildController.HandleApply(this.player.id, false); };
    }
}
