using System.Collections.Generic;

/// <summary>
/// One row of Data/plot: the dialogue shown at a level. npcName, npcImage and nationality hold
/// '$'-separated lists; dialogue holds '$'-separated "speaker|words" lines.
/// </summary>
public class PlotInfo
{
    public int id;
    public int guanKaId;
    public string npcName = "";
    public string npcImage = "";
    public string nationality;
    public string dialogue = "";
    public List<int> nationalityList = new List<int>();
    public List<DialogueInfo> Dialogue_List = new List<DialogueInfo>();
}
