using GameClientNet;
using System.Collections.Generic;
using UnityEngine;
using Util;

/// <summary>
/// Sharing tasks, ids 11501-11599. The state reply (after asking, after a share) carries the open
/// flag, tasks done, the reward state and diamonds, then each task's progress.
/// </summary>
public class ShareMissionAction : IAction
{
    public const ushort MSG_MISSION_DATA = 11501;
    public const ushort MSG_MISSION_DATA_RESP = 11502;
    public const ushort MSG_SHARE_ITEM = 11503;
    public const ushort MSG_SHARE_ITEM_RESP = 11504;
    public const ushort MSG_GET_REWARD = 11505;
    public const ushort MSG_GET_REWARD_RESP = 11506;

    private static ShareMissionAction instance;

    public static ShareMissionAction GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new ShareMissionAction();
            }
            return instance;
        }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case MSG_MISSION_DATA_RESP:
            case MSG_SHARE_ITEM_RESP:
                OnApplyShareMission(readBytes);
                break;
            case MSG_GET_REWARD_RESP:
                OnGetShareMissionReward(readBytes);
                break;
            default:
                Debug.Log("Not found msgid " + msgId);
                break;
        }
    }

    public void ApplyShareMissonGo()
    {
        NetMsg.SendMsg(MSG_MISSION_DATA, null);
    }

    /// <summary>
    /// Reports a share made through the channel SDK: 1 picture, 2 link, 3 invite.
    /// </summary>
    public void ApplyShareCurMissionItem(int shareType)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte((byte)shareType);
        NetMsg.SendMsg(MSG_SHARE_ITEM, buffer);
    }

    /// <summary>
    /// Wire: byte open, Int32 tasks done, byte reward state, Int32 diamonds, byte count, then
    /// per task Int32 info id and Int32 progress.
    /// </summary>
    public void OnApplyShareMission(ByteBuffer readBytes)
    {
        ShareMissionController controller = shareMissionController;
        byte b;
        readBytes.ReadByte(out b);
        controller.isOpen = b == 1;
        readBytes.ReadInt32(out controller.CurNums);
        readBytes.ReadByte(out b);
        controller.getStatue = b;
        readBytes.ReadInt32(out controller.getDiaNums);
        List<ShareMissionData> list = controller.GetShareMissionList();
        list.Clear();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            ShareMissionData data = new ShareMissionData();
            readBytes.ReadInt32(out data.infoid);
            readBytes.ReadInt32(out data.eachNums);
            list.Add(data);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void GetShareMissionReward()
    {
        NetMsg.SendMsg(MSG_GET_REWARD, null);
    }

    /// <summary>
    /// Wire: byte reward state (1 taken); a taken reward credits the diamonds the state named.
    /// </summary>
    public void OnGetShareMissionReward(ByteBuffer readBytes)
    {
        byte state;
        readBytes.ReadByte(out state);
        shareMissionController.getStatue = state;
        if (state == 1)
        {
            GameManager.GetInstance().GetPlayer().Diamond += shareMissionController.getDiaNums;
            PlayerTitle.GetInstance().Refresh();
            MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    private ShareMissionController shareMissionController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShareMission) as ShareMissionController; }
    }
}
