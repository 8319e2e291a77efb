/*
 * Handles the network side of the guide system through a lazily created singleton. Message 2702
 * delivers the 32-bit guide completion mask, from which the GuideController builds its guide list.
 * Message 2706 delivers the new-player gift list, which is stored in the backpack controller
 * before the gift tip opens. Outgoing calls send the whole mask as 2703 and request the gift with
 * 2705.
 */
using GameClientNet;
using System;
using Util;

public class GuideAction : IAction
{
    private static GuideAction instance;
    private bool isGuideInited;

    public GuideAction()
    {
    }

    public static GuideAction GetInstance()
    {
        if (instance == null)
        {
            instance = new GuideAction();
        }
        return instance;
    }

    private GuideController guideController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        }
    }

    public bool IsGuideInited
    {
        get
        {
            return isGuideInited;
        }
        set
        {
            isGuideInited = value;
        }
    }

    /// <summary>
    /// Any id other than 2702 or 2706 throws. The return and the break both just leave the switch.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 2702:
                OnApplyGuideList(readBytes);
                return;
            case 2706:
                OnApplyGuideBox(readBytes);
                break;
            default:
                throw new Exception("Not Find Receive Function,ID = " + msgId);
        }
    }

    private void OnApplyGuideList(ByteBuffer readBytes)
    {
        int data = 0;
        readBytes.ReadInt32(out data);//新手数据
        guideController.InitGuide(data);

		// Set only after InitGuide has built the guide list, so IsEnd on the controller turns true
		// once the list is ready.
		isGuideInited = true;
		guideController.initfinish = true;
    }

    public void ApplyGuideList()
    {
    }

    public void SendGuidStep(int data)
    {//向服务器发送新手步骤完成
        ByteBuffer bb = new ByteBuffer();
        // The payload is the whole completion mask, not a single step id.
        bb.WriteInt32(data);
        NetMsg.SendMsg(2703, bb);
        // Closes the loading overlay with id 0 after every send.
        LoadingControl.GetInstance().EndLoading(0);
    }

    public void ApplyGuideBox()
    {//请求新手礼包
        NetMsg.SendMsg(2705, null);
    }

    public void OnApplyGuideBox(ByteBuffer readBytes)
    {//收到新手礼包
        BackpackController package = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        package.NewPlayer_Package.Clear();
        byte count;
        // The payload is one count byte, so at most 255 rewards. Each reward then takes seven
        // bytes: a type byte, a UInt16 id and an Int32 amount.
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            byte rewardType;
            readBytes.ReadByte(out rewardType);
            ushort ID;
            readBytes.ReadUInt16(out ID);
            int count1;
            readBytes.ReadInt32(out count1);
            
            RewardData data = new RewardData();
            data.rewardType = rewardType;
            data.rewardId = ID;
            data.rewardCount = count1;
            package.NewPlayer_Package.Add(data);
        }
        guideController.OpenNewPlayerPackage();
    }
}
