using UnityEngine;

/// <summary>
/// A guild a player without one may ask to join: name, level, members and whether it is full or
/// already asked; btnApply sends the request.
/// </summary>
public class GuildListItem : MonoBehaviour
{
    public UILabel labName;
    public UILabel labLevel;
    public UILabel labNumber;
    public UILabel labState;
    public GameObject btnApply;

    private Guild guild;

    public void SetItemValue(Guild guild)
    {
        this.guild = guild;
        labName.text = guild.Name;
        labLevel.text = "Lv" + guild.Level;
        labNumber.text = guild.NowNumber + "/" + guild.MaxNumber;
        labState.text = guild.State == GuildState.Full ? "Full" : guild.State == GuildState.HasApply ? "Asked" : string.Empty;
        btnApply.SetActive(guild.State == GuildState.NoApply);
        UIEventListener.Get(btnApply).onClick = delegate
        {
            GuildController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
            controller.ApplyJoin(this.guild);
        };
    }
}
