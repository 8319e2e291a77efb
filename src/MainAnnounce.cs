/// <summary>
/// The login server's main announcement.
/// </summary>
public class MainAnnounce
{
    public string des = string.Empty;
}
