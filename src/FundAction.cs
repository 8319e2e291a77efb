using GameClientNet;
using UnityEngine;
using Util;

/// <summary>
/// Fund and card messages, ids 6251-6299: LimitActivityAction hands on the ids of its range it
/// does not take. Each reply also comes unasked after login and after a paid recharge.
/// </summary>
public class FundAction : IAction
{
    public const ushort MSG_BUY_FUND = 6251;
    public const ushort MSG_FUND_DATA = 6252;
    public const ushort MSG_GET_YUEKA = 6253;
    public const ushort MSG_YUEKA_DATA = 6254;
    public const ushort MSG_CLAIM_GOODS_YUEKA = 6255;
    public const ushort MSG_GOODS_YUEKA_DATA = 6256;
    public const ushort MSG_CLAIM_FUND_LEVEL = 6257;
    public const ushort MSG_FUND_LEVEL_CLAIMED = 6258;

    private static FundAction instance;

    public static FundAction GetInstance()
    {
        if (instance == null)
        {
            instance = new FundAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case MSG_FUND_DATA:
                OnApplyFundData(readBytes);
                break;
            case MSG_YUEKA_DATA:
                OnApplyYueKa(readBytes);
                break;
            case MSG_GOODS_YUEKA_DATA:
                OnApplyGoodsYueKa(readBytes);
                break;
            case MSG_FUND_LEVEL_CLAIMED:
                OnClaimFundLevel(readBytes);
                break;
            default:
                Debug.Log("Not found msgid " + msgId);
                break;
        }
    }

    public void BuyFund(byte activityType)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(activityType);
        NetMsg.SendMsg(MSG_BUY_FUND, buffer);
    }

    /// <summary>
    /// Wire: byte activity type, byte bought, byte vip level, Int32 price, byte level count, then
    /// per level Int16 id, byte level, byte taken, byte claimable, byte reward count and rewards
    /// (byte type, UInt16 id, Int32 count).
    /// </summary>
    public void OnApplyFundData(ByteBuffer readBytes)
    {
        FundData data = new FundData();
        byte b;
        readBytes.ReadByte(out data.activityType);
        readBytes.ReadByte(out b);
        data.isPay = b == 1;
        readBytes.ReadByte(out data.vipLevel);
        readBytes.ReadInt32(out data.money);
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            RewardDataGroup group = new RewardDataGroup();
            readBytes.ReadInt16(out group.id);
            readBytes.ReadByte(out group.level);
            readBytes.ReadByte(out b);
            group.isGet = b == 1;
            readBytes.ReadByte(out b);
            group.IsCanClaim = b == 1;
            byte rewardCount;
            readBytes.ReadByte(out rewardCount);
            for (int j = 0; j < rewardCount; j++)
            {
                group.rewardList.Add(ReadReward(readBytes));
            }
            group.fundData = data;
            data.rewardDataGroupList.Add(group);
        }
        fundController.OnApplyFundData(data);
    }

    public void ClaimFundLevel(byte activityType, short groupId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(activityType);
        buffer.WriteInt16(groupId);
        NetMsg.SendMsg(MSG_CLAIM_FUND_LEVEL, buffer);
    }

    public void OnClaimFundLevel(ByteBuffer readBytes)
    {
        byte activityType;
        short groupId;
        readBytes.ReadByte(out activityType);
        readBytes.ReadInt16(out groupId);
        MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        fundController.OnApplyFundLevelClaimed((ActivityType)activityType, groupId);
    }

    /// <summary>
    /// Takes today's diamonds of a card: 6 the month card, 100 the week card.
    /// </summary>
    public void GetYueKa(byte rechargeType)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(rechargeType);
        NetMsg.SendMsg(MSG_GET_YUEKA, buffer);
    }

    /// <summary>
    /// Wire: byte recharge type, Int16 days left, byte taken today, Int32 the month card's price (the page
    /// shows it instead of its own texts; 0 keeps them).
    /// </summary>
    public void OnApplyYueKa(ByteBuffer readBytes)
    {
        byte rechargeType;
        short day;
        byte got;
        int money;
        readBytes.ReadByte(out rechargeType);
        readBytes.ReadInt16(out day);
        readBytes.ReadByte(out got);
        readBytes.ReadInt32(out money);
        fundController.OnApplyYueKa(rechargeType, day, got == 1, money);
    }

    public void ApplyClaimGoodsYueKa(ActivityType type)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte((byte)type);
        NetMsg.SendMsg(MSG_CLAIM_GOODS_YUEKA, buffer);
    }

    /// <summary>
    /// Wire: byte activity type, Int16 days left, byte taken today, byte vip rank, float price,
    /// byte reward count and rewards.
    /// </summary>
    public void OnApplyGoodsYueKa(ByteBuffer readBytes)
    {
        GoodsCardData data = new GoodsCardData();
        byte activityType;
        byte got;
        readBytes.ReadByte(out activityType);
        readBytes.ReadInt16(out data.goodsYueKaDay);
        readBytes.ReadByte(out got);
        data.isGetGoodsYueKaToday = got == 1;
        readBytes.ReadByte(out data.vipRank);
        readBytes.ReadFloat(out data.goodsYueKaPrice);
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            data.goodsYuekaRewardList.Add(ReadReward(readBytes));
        }
        fundController.OnApplyGoodsCard((ActivityType)activityType, data);
    }

    private static RewardData ReadReward(ByteBuffer readBytes)
    {
        RewardData reward = new RewardData();
        readBytes.ReadByte(out reward.rewardType);
        readBytes.ReadUInt16(out reward.rewardId);
        readBytes.ReadInt32(out reward.rewardCount);
        return reward;
    }

    private FundController fundController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Fund) as FundController; }
    }
}
