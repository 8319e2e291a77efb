using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A table GameManager.InitPools reads whose rows nothing looks up beyond their id; each pool type keeps its own.
/// </summary>
public abstract class IdTablePool<TPool> : IDatabase
{
    public class Info
    {
        public int id;
    }

    private static Dictionary<int, Info> table = new Dictionary<int, Info>();
    private readonly string path;

    protected IdTablePool(string path)
    {
        this.path = path;
    }

    public override IEnumerator Read()
    {
        table.Clear();
        Info info = new Info();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, path));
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
