/*
 * Sends a make-friend request for a player id as message 46201 and handles reply 46202, which
 * ProcessMessage routes to OnMakeFriend; other message ids are ignored. A non-zero result byte
 * logs a warning and stops. Otherwise the fields are read in a fixed order and the new friend goes
 * to the player's friend controller. The singleton is created on the first GetInstance call.
 */
using UnityEngine;
using GameClientNet;
using Util;

/// <summary>
/// Friend requests and replies.
/// </summary>
public class FriendAction : IAction
{
    private static FriendAction instance;

    public static FriendAction GetInstance()
    {
        if (instance == null)
        {
            instance = new FriendAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 46202:
                OnMakeFriend(readBytes);
                break;
        }
    }

    public void MakeFriend(int playerId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(playerId);
        NetMsg.SendMsg(46201, buffer);
    }

    /// <summary>
    /// Reply: result (0 = added), then the friend's id, name, icon, level and power.
    /// </summary>
    private void OnMakeFriend(ByteBuffer readBytes)
    {
        byte result;
        readBytes.ReadByte(out result);
        if (result != 0)
        {
            Debug.LogWarning("MakeFriend failed: " + result);
            return;
        }
        FriendController.FriendData friend = new FriendController.FriendData();
        // The read order must match the reply layout exactly, since each read advances the buffer.
        readBytes.ReadInt32(out friend.id);
        readBytes.ReadStringByInt16(out friend.name);
        readBytes.ReadByte(out friend.iconId);
        readBytes.ReadInt32(out friend.level);
        readBytes.ReadInt32(out friend.fightPower);
        FriendController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Friend) as FriendController;
        controller.OnMakeFriend(friend);
    }
}
