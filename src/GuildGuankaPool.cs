using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 
/// </summary>
public class GuildGuankaPool : IDatabase
{
    public class Info
    {
        public int id;
    }

    private static Dictionary<int, Info> table = new Dictionary<int, Info>();

    public override IEnumerator Read()
    {
        table.Clear();
        Info info = new Info();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/guildGuanka"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            info = (Info)obj;
            table[info.id] = info;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }
}
