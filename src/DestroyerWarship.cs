/// <summary>
/// A destroyer; fights as every ship does.
/// </summary>
public class DestroyerWarship : AbsWarship
{
}
