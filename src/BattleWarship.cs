/// <summary>
/// A battleship; fights as every ship does.
/// </summary>
public class BattleWarship : AbsWarship
{
}
