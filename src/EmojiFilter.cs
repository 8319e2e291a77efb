using System.Text;

/// <summary>
/// Drops emoji (and other symbols the fonts lack) from names the player types.
/// </summary>
public static class EmojiFilter
{
    public static string RemoveEmoji(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }
        StringBuilder sb = new StringBuilder(str.Length);
        for (int i = 0; i < str.Length; i++)
        {
            char c = str[i];
            if (char.IsSurrogate(c))
            {
                continue;
            }
            // Misc symbols, dingbats, variation selectors and the zero-width joiner.
            if ((c >= '\u2600' && c <= '\u27BF') || (c >= '\uFE00' && c <= '\uFE0F') || c == '\u200D' || c == '\u20E3')
            {
                continue;
            }
            sb.Append(c);
        }
        return sb.ToString();
    }
}
