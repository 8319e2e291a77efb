/// <summary>
/// A light cruiser; fights as every ship does.
/// </summary>
public class LcruiserWarship : AbsWarship
{
}
