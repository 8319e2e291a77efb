/// <summary>
/// Languages numbered 1 to 3, so the value 0 has no name.
/// </summary>
public enum GameLanguage
{
    Chinese = 1, 
    English = 2,
    Korean = 3,
}
