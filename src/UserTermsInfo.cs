/// <summary>
/// A row of the user terms table.
/// </summary>
public class UserTermsInfo
{
    public int id;
    public string title = string.Empty;
    public string content = string.Empty;
}
