/// <summary>
/// One line of a plot: who says it (name, portrait, nationality, side 1 or 2) and the words.
/// </summary>
public class DialogueInfo
{
    public string Name;
    public string Words;
    public string npcImage;
    public int nationality;
    public int Team;
}
