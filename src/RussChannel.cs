/// <summary>
/// Channel ids numbered 1 to 4, so the value 0 names no member.
/// </summary>
public enum RussChannel
{
    FB=1,
    VK=2,
    Ucube=3,
    GooglePlay=4 ,
}
