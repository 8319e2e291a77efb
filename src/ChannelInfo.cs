/// <summary>
/// A row of the channel table (Data/channel), found by its code.
/// </summary>
public class ChannelInfo
{
    public int id;
}
