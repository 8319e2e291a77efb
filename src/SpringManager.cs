using System.Collections.Generic;

/// <summary>
/// The spring festival's exchange rows, as last sent by the server.
/// </summary>
public class SpringManager
{
    private static SpringManager instance;

    public byte row;
    public byte festivalType;
    private List<SpringItemData> springItemDataList = new List<SpringItemData>();

    public static SpringManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SpringManager();
            }
            return instance;
        }
    }

    public List<SpringItemData> GetSpringItemDataList()
    {
        return springItemDataList;
    }
}
