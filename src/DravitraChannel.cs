/// <summary>
/// Two enums: payment channels numbered 1 and 2, and login types where Not = 0 is the default.
/// </summary>
public enum DraviTraChannel
{
    FB = 1,
    GooglePay = 2
}
public enum DraviTraLoginType
{
    Not = 0,
    Visitor = 1,
    Privalor = 2,
    Facebook = 3
}
