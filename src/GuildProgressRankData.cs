/*
 * Shows a guild's row in the progress ranking. GuildProgressItem colours the rank, name and
 * progress by the display rank from GuildProgressRankData, which stores zero-based rank and
 * progress.
 */
using UnityEngine;

public class GuildProgressItem : MonoBehaviour,IItemValue
{
    GuildProgressRankData data;
    public UILabel label_rank;
    public UILabel label_name;
    public UILabel label_progress;

    public void SetItemValue(object item)
    {
        data = (GuildProgressRankData)item;
        string color;
        // Ranks 1 to 3 each get their own NGUI colour tag, and all others share one; a stored Rank
        // of 0 shows as 1 with the first tag.
        switch (data.GetRank())
        {
            case 1:
                color = "[ffff00]";
                break;
            case 2:
                color = "[ae00ff]";
                break;
            case 3:
                color = "[00ccff]";
                break;
            default:
                color = "[ffffff]";
                break;
        }
        label_rank.text = color + data.GetRank().ToString();
        label_name.text = color + data.Name;
        label_progress.text = color + data.GetProgress().ToString();
    }

    public object GetItemValue()
    {
        return data;
    }
}

public class GuildProgressRankData
{
    /// <summary>
    /// 名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 排名
    /// </summary>
    public int Rank;
    public int Progress;
    public int id;
	//			当前进度
	public int GetProgress()
	{
		// Like GetRank, adds one to the stored value, so Progress 4 displays as 5.
		return this.Progress + 1;
	}
	//			获取当前排名
	public int GetRank()
	{
		return this.Rank + 1;
	}
}
