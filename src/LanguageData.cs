/// <summary>
/// A row of the language table; id 0 is not a language.
/// </summary>
public class LanguageData
{
    public int id;
    public string name;
}
