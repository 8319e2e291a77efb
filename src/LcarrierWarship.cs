/// <summary>
/// A light carrier; fights as every ship does.
/// </summary>
public class LcarrierWarship : AbsWarship
{
}
