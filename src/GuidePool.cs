using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Guide tables: guideItem rows are single steps keyed by step id (type code x 100 + index),
/// guideQueue rows are the sequences keyed by GuideType value.
/// </summary>
public class GuidePool : IDatabase
{
    /// <summary>
    /// One tutorial step: the panel and button it highlights ("0" for none), its tip kind and text.
    /// </summary>
    public class GuideItemInfo
    {
        public int id;
        public int type;
        public string panelName = "0";
        public string buttonName = "0";
        public string text = "";
        // A plot step: the stage id whose opening dialogue (Data/plot) it plays.
        public int plot;
    }

    static Dictionary<int, GuideItemInfo> itemTable = new Dictionary<int, GuideItemInfo>();
    static Dictionary<int, GuideQueueInfo> queueTable = new Dictionary<int, GuideQueueInfo>();

    public override IEnumerator Read()
    {
        itemTable.Clear();
        queueTable.Clear();
        GuideItemInfo item = new GuideItemInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(item, "Data/guideItem"));
        foreach (object data in XmlHelper.GetInstance().alList)
        {
            item = (GuideItemInfo)data;
            itemTable[item.id] = item;
        }

        GuideQueueInfo queue = new GuideQueueInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(queue, "Data/guideQueue"));
        foreach (object data in XmlHelper.GetInstance().alList)
        {
            queue = (GuideQueueInfo)data;
            // stepList is "1001$1002$1003", in the order the steps run.
            queue.steps.Clear();
            if (!string.IsNullOrEmpty(queue.stepList))
            {
                foreach (string s in queue.stepList.Split('$'))
                {
                    queue.steps.Add(int.Parse(s));
                }
            }
            queueTable[queue.id] = queue;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static GuideItemInfo GetGuideInfo(int step)
    {
        GuideItemInfo info;
        itemTable.TryGetValue(step, out info);
        return info;
    }

    public static GuideQueueInfo GetQueueInfo(int type)
    {
        GuideQueueInfo info;
        queueTable.TryGetValue(type, out info);
        return info;
    }

    public static Dictionary<int, GuideQueueInfo> GetAllQueueTable()
    {
        return queueTable;
    }
}
