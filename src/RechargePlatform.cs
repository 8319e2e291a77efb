/// <summary>
/// Byte-backed recharge platform: Android = 1 and Ios = 2.
/// </summary>
public enum RechargePlatform : byte{
    Android = 1,
    Ios = 2

}
