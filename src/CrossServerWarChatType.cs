/// <summary>
/// The values tell the chat types apart.
/// </summary>
public enum CrossServerWarChatType : byte
{
    CHAT = 1,//聊天
    FIGHT_REPORT = 2,//战报
    RECEIVE_BUFF = 3,//领取增益
    NOTICE = 4,//公告
}
