/// <summary>
/// The announcements shown before the main screen.
/// </summary>
public class NoticePanel : BasePanel
{
}
