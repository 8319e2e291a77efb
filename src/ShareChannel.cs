/// <summary>
/// Share channels numbered 1 and 2, so the default value 0 is unnamed.
/// </summary>
public enum ShareChannel
{
    Facebook = 1,
    Vk = 2
}
