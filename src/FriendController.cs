using System.Collections.Generic;

/// <summary>
/// The player's friends.
/// </summary>
public class FriendController : IHandler
{
    public class FriendData
    {
        public int id;
        public string name;
        public byte iconId;
        public int level;
        public int fightPower;
    }

    /// <summary>
    /// Players are shown to each other by a friend number: their id plus this base.
    /// </summary>
    private const int FriendNumberBase = 10000000;

    private bool isInitFinish = false;
    private List<FriendData> friendList = new List<FriendData>();

    /// <summary>
    /// The player id behind a friend number.
    /// </summary>
    public static int GetID(int friendNumber)
    {
        return friendNumber - FriendNumberBase;
    }

    public HandlerType GetHanderType()
    {
        return HandlerType.Friend;
    }

    public void Init(Player oPlayer)
    {
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    public List<FriendData> GetFriendList()
    {
        return friendList;
    }

    public void OnMakeFriend(FriendData friend)
    {
        friendList.RemoveAll(f => f.id == friend.id);
        friendList.Add(friend);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
