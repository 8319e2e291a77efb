/// <summary>
/// The limited-time captain recruiting panel, opened from the limited activity buttons once the
/// controller has asked for its data; the captain tips check whether it is up.
/// </summary>
public class LimitCaptainPanel : BasePanel
{
}
