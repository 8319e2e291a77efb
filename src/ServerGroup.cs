using System.Collections.Generic;

/// <summary>
/// Ten servers of the list (index 0 the first ten), or the recommended ones (index -1).
/// </summary>
public class ServerGroup
{
    // Strings: the recommended group's name, and "{a}-{b}" for a group of servers a to b.
    public const int RecommendNameString = 9010;
    public const int GroupNameString = 9011;

    public int index;
    public bool isRecommend;
    public bool isHaveRole;
    public List<ServerInfo> InfoList = new List<ServerInfo>();

    public string GetName()
    {
        if (isRecommend)
        {
            return Config.ConfigString[RecommendNameString];
        }
        string name = TipInfo.ReplaceWildcard(Config.ConfigString[GroupNameString], (index * 10 + 1).ToString());
        return TipInfo.ReplaceWildcard(name, (index * 10 + InfoList.Count).ToString());
    }

    // Whether the account has a player on one of the group's servers.
    public bool getGroupState()
    {
        isHaveRole = false;
        foreach (ServerInfo info in InfoList)
        {
            if (info.isHaveRole)
            {
                isHaveRole = true;
            }
        }
        return isHaveRole;
    }
}
