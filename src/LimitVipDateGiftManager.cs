/*
 * Keeps VIP-level gift entries in the order they were added, hands out the list itself rather than
 * a copy, and updates one entry's state by VIP level.
 */
using System.Collections.Generic;

public class LimitVipDateGiftManager
{
    private List<LimitVipDateGiftData> dataList = new List<LimitVipDateGiftData>();

    public List<LimitVipDateGiftData> GetLimitVipDateGiftDataList()
    {
        return dataList;
    }

    public void AddLimitVipDateGiftData(LimitVipDateGiftData data)
    {
        dataList.Add(data);
    }

    public void SetVipDataState(byte vipLv, byte state)
    {
        // Only the first entry with that level is changed, and a level with no entry is ignored.
        LimitVipDateGiftData data = dataList.Find(d => d.vipLv == vipLv);
        if (data != null)
        {
            data.state = state;
        }
    }
}
