/// <summary>
/// The announcements shown before the main screen; closing it goes back.
/// </summary>
public class NoticePanel : BasePanel
{
    public void OnClose()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }
}
