using System.Collections.Generic;

/// <summary>
/// A month's check-in rewards, DataList[0] being day 1.
/// </summary>
public class MonthCheckInfo
{
    public byte monthId;
    public List<MonthCheckData> DataList = new List<MonthCheckData>();
}
