/// <summary>
/// A row of the common-phrase table that the chat panel offers.
/// </summary>
public class ChatCommonInfo
{
    public ushort id;
    public string content;
}
