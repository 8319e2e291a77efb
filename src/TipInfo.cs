using System.Text.RegularExpressions;

/// <summary>
/// A row of the tip table: the text a tip id shows.
/// </summary>
public class TipInfo
{
    public int id;
    public string description = string.Empty;

    private static readonly Regex wildcard = new Regex(@"\{[^{}]*\}");

    /// <summary>
    /// Puts value in place of the first {…} wildcard of str; e.g. ("Join {a}?", "Navy") gives "Join Navy?".
    /// </summary>
    public static string ReplaceWildcard(string str, string value)
    {
        if (string.IsNullOrEmpty(str))
        {
            return string.Empty;
        }
        return wildcard.Replace(str, (value ?? string.Empty).Replace("$", "$$"), 1);
    }
}
