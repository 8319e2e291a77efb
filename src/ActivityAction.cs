/*
 * Client-side network layer for activity features such as sign-in rewards, boxes, slots,
 * turntables, level and rank rewards, first purchase, monthly check-in and captain recruiting.
 * Each Apply method builds an optional ByteBuffer body and sends it with NetMsg.SendMsg.
 * ProcessMessage routes each incoming reply by message id to an OnApply parser. The parser reads
 * fields in a fixed wire order and then either hands the results to ActivityController or writes
 * them into its fields and refreshes the current panel. Some parsers rely on state left by earlier
 * replies: the turntable reward table, the first-purchase data and the captain record must already
 * be filled before the matching follow-up replies arrive.
 */
using GameClientNet;
using System.Collections.Generic;
using UnityEngine;
using Util;

public class ActivityAction : IAction
{
    /// <summary>
    /// Shared instance returned by GetInstance, created on first use; the public constructor does
    /// not register itself here, so instances made with new are separate from this one.
    /// </summary>
    private static ActivityAction instance;

    public ActivityAction()
    {
    }

    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call.
    /// </summary>
    public static ActivityAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ActivityAction();
        }
        return instance;
    }

    /// <summary>
    /// Dispatches one server reply to its parser by message id. The parser receives the unread
    /// buffer and must consume fields in exactly the order the server wrote them, because the
    /// buffer has no field markers. Requests and replies pair up by name, for example Msg_5633 sent
    /// by ApplyActivityList and Msg_5634 parsed by OnApplyActivityList. An id with no case only
    /// logs the id and leaves the buffer unread.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case MsgUas2c.Msg_5634:
                OnApplyActivityList(readBytes);
                break;
            case MsgUas2c.Msg_5622:
                OnApplySevenDayRewardList(readBytes);
                break;
            case MsgUas2c.Msg_5602:
                OnApplyDrinkingTime(readBytes);
                break;
            case MsgUas2c.Msg_5632:
                OnApplyOpenBox(readBytes);
                break;
            case MsgUas2c.Msg_5612:
                OnApplyCanAwardMedal(readBytes);
                break;
            case MsgUas2c.Msg_5614:
                OnApplyAwardMedal(readBytes);
                break;
            case MsgUas2c.Msg_5652:
                OnApplySlotsInfo(readBytes);
                break;
            case MsgUas2c.Msg_5654:
                OnApplyBingo(readBytes);
                break;
            case MsgUas2c.Msg_5662:
                OnApplyOpenActivityList(readBytes);
                break;
            case MsgUas2c.Msg_5664:
                OnApplyNewReward(readBytes);
                break;
            case MsgUas2c.Msg_5702:
                OnApplyTurn(readBytes);
                break;
            case MsgUas2c.Msg_5704:
                OnApplyStartTurn(readBytes);
                break;
            case MsgUas2c.Msg_5706:
                OnApplyTurnTen(readBytes);
                break;
            case MsgUas2c.Msg_5708:
                OnApplyPlayerLvUpReward(readBytes);
                break;
            case MsgUas2c.Msg_5710:
                OnApplyGuanKaStarReward(readBytes);
                break;
            case MsgUas2c.Msg_5712:
                OnApplyArenaRankReward(readBytes);
                break;
            case MsgUas2c.Msg_5714:
                OnApplyClaimPlayerLvReward(readBytes);
                break;
            case MsgUas2c.Msg_5716:
                OnApplyClaimGuanQiaStarReward(readBytes);
                break;
            case MsgUas2c.Msg_5718:
                OnApplyClaimArenaRankReward(readBytes);
                break;
            case MsgUas2c.Msg_5720:
                OnApplyRurchaseFristData(readBytes);
                break;
            case MsgUas2c.Msg_5722:
                OnGetRurchaseFristReward(readBytes);
                break;
            case MsgUas2c.Msg_5802:
                OnApplyMonthInfo(readBytes);
                break;
            case MsgUas2c.Msg_5804:
                OnApplyCheck(readBytes);
                break;
            case MsgUas2c.Msg_5724:
                OnApplyVIPExp(readBytes);
                break;
            case MsgUas2c.Msg_5728:
                OnApplyBuildLvUpReward(readBytes);
                break;
            case MsgUas2c.Msg_5730:
                OnApplyClaimBuildLvReward(readBytes);
                break;
            case MsgUas2c.Msg_5744:
                onApplyRegression_Seven_DayData(readBytes);
                break;
            case MsgUas2c.Msg_5742:
                OnApplyRegressionPlayerState(readBytes);
                break;
            case MsgUas2c.Msg_5902:
                OnApplyCaptainRecordData(readBytes);
                break;
            case MsgUas2c.Msg_5906:
                OnApplyRecruitCaptain(readBytes);
                break;
            default:
                Debug.Log("Not found msgid " + msgId);
                break;
        }
    }

    // ====== protocol entry ===========================================================
    /// <summary>
    /// 请求活动列表
    /// </summary>
    public void ApplyActivityList()
    {
        // Sends the request with no body; the answer is handled later in ProcessMessage, not
        // returned here.
        NetMsg.SendMsg(MsgUas2c.Msg_5633);
    }

    /// <summary>
    /// 接收活动列表
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyActivityList(ByteBuffer readBytes)
    {
        // Layout: a count byte, then for each activity a title string and a content string, both
        // read with ReadStringByInt16, and a one-byte index. A count of 0 passes an empty list to
        // the controller.
        byte count;
        var activityInfos = new List<ActivityInfo>();
        readBytes.ReadByte(out count);
        for (var i = 0; i < count; i++)
        {
            var info = new ActivityInfo();

            readBytes.ReadStringByInt16(out info.title);
            readBytes.ReadStringByInt16(out info.context);
            readBytes.ReadByte(out info.index);

            activityInfos.Add(info);
        }
        activityController.OnApplyActivityList(activityInfos);
    }

    /// <summary>
    /// 请求7天签到列表
    /// </summary>
    public void ApplySevenDayRewardList()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5621);
    }

    /// <summary>
    /// 接收7天签到列表
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplySevenDayRewardList(ByteBuffer readBytes)
    {
        // Each day entry is a gotReward byte and a reward count byte, then that many rewards of
        // ushort id, int32 count and byte type. After those come a buy flag byte, one buy reward
        // in the same id/count/type layout and an int16 buyDim.
        byte count;
        var sevenDayRewardDataList = new List<SevenDayRewardData>();
        readBytes.ReadByte(out count);
        for (var i = 0; i < count; i++)
        {
            var data = new SevenDayRewardData();
            readBytes.ReadByte(out data.gotReward);
            byte rewardCount;
            readBytes.ReadByte(out rewardCount);
            for (byte j = 0; j < rewardCount; j++)
            {
                var rewardData = new RewardData();
                readBytes.ReadUInt16(out rewardData.rewardId);
                readBytes.ReadInt32(out rewardData.rewardCount);
                readBytes.ReadByte(out rewardData.rewardType);
                data.rewardList.Add(rewardData);
            }
            // Day numbers come from the entry's position, not from the wire. With count 7 the
            // entries get days 1 to 7, so the server must send them in day order.
            data.day = i + 1;
            byte buy = 0;
            readBytes.ReadByte(out buy);
            data.buyReward = buy;
            RewardData buyReward = new RewardData();
            readBytes.ReadUInt16(out buyReward.rewardId);
            readBytes.ReadInt32(out buyReward.rewardCount);
            readBytes.ReadByte(out buyReward.rewardType);
            data.buyRewardData = buyReward;
            readBytes.ReadInt16(out data.buyDim);
            sevenDayRewardDataList.Add(data);
        }
        activityController.OnApplySevenDayRewardList(sevenDayRewardDataList);
    }

    /// <summary>
    /// 请求领取每日签到
    /// </summary>
    /// <param name="day"></param>
    public void ApplyClaimReward(byte day)
    {
        // The body is just the day byte; the reply is not handled in ProcessMessage.
        var sendBuffer = new ByteBuffer();
        sendBuffer.WriteByte(day);
        NetMsg.SendMsg(MsgUas2c.Msg_5623, sendBuffer);
    }

    public void BuyReward(byte day)
    {
        var sendBuffer = new ByteBuffer();
        // Same one-byte day body as ApplyClaimReward, sent under Msg_5625 instead.
        sendBuffer.WriteByte(day);
        NetMsg.SendMsg(MsgUas2c.Msg_5625, sendBuffer);
    }

    /// <summary>
    /// 请求回归玩家状态
    /// </summary>
    public void ApplyRegressionPlayerState()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5741);
    }

    public void OnApplyRegressionPlayerState(ByteBuffer buffer)
    {
        byte state;
        buffer.ReadByte(out state);
        // The raw state byte is stored unchanged; no value is interpreted here.
        activityController.isRefressionPlayer = state;
    }

    /// <summary> 
    /// 领取珍宝列表奖励
    /// </summary>
    /// <param name="day"></param>
    public void OnApplyRegressionReward(byte day)
    {
        // Despite its On prefix this method sends rather than parses: it writes the day byte and
        // sends Msg_5745.
        var sendBuffer = new ByteBuffer();
        sendBuffer.WriteByte(day);
        NetMsg.SendMsg(MsgUas2c.Msg_5745, sendBuffer);
    }

    /// <summary>
    /// 请求珍宝摸大列表
    /// </summary>
    public void ApplyRegression_SEVEN_DAYData()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5743);
    }

    /// <summary>
    /// 接收摸大列表
    /// </summary>
    /// <param name="readBytes"></param>
    public void onApplyRegression_Seven_DayData(ByteBuffer readBytes)
    {
        // Uses the same per-day reward layout as OnApplySevenDayRewardList but without the buy
        // flag, buy reward and buyDim fields. The two parsers therefore cannot read each other's
        // replies.
        byte count;
        var regresionRewardDataInfoList = new List<RegressionRewardDataInfo>();
        readBytes.ReadByte(out count);
        for (var i = 0; i < count; i++)
        {
            var data = new RegressionRewardDataInfo();
            readBytes.ReadByte(out data.gotReward);
            byte rewardCount;
            readBytes.ReadByte(out rewardCount);
            for (byte j = 0; j < rewardCount; j++)
            {
                var rewardData = new RewardData();
                readBytes.ReadUInt16(out rewardData.rewardId);
                readBytes.ReadInt32(out rewardData.rewardCount);
                readBytes.ReadByte(out rewardData.rewardType);
                data.rewardList.Add(rewardData);
            }
            // As with the seven-day list, days are numbered 1, 2, 3 and so on from the entry's
            // position.
            data.day = i + 1;
            regresionRewardDataInfoList.Add(data);
        }
        activityController.getApplyRegressionRewardList(regresionRewardDataInfoList);
    }

    /// <summary>
    /// 请求体力开启时间
    /// </summary>
    public void ApplyDrinkingTime()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5601);
    }

    /// <summary>
    /// 接收体力开启时间
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyDrinkingTime(ByteBuffer readBytes)
    {
        // Reads four bytes in order: begin hour, begin minute, end hour, end minute. They are
        // passed on with no range check, so a value such as 25 reaches the controller as sent.
        byte beginHours;
        readBytes.ReadByte(out beginHours);
        byte beginMinutes;
        readBytes.ReadByte(out beginMinutes);
        byte endHours;
        readBytes.ReadByte(out endHours);
        byte endMinutes;
        readBytes.ReadByte(out endMinutes);

        activityController.OnApplyDrinkingTime(beginHours, beginMinutes, endHours, endMinutes);
    }

    /// <summary>
    /// 请求招募
    /// </summary>
    public void ApplyDrinking()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5603);
    }

    public void ApplyOpenBox(byte openCount, byte boxType)
    {
        var sendByteBuffer = new ByteBuffer();
        // The box type is written before the open count, the reverse of the parameter order; the
        // server reads the bytes in this order.
        sendByteBuffer.WriteByte(boxType);
        sendByteBuffer.WriteByte(openCount);

        NetMsg.SendMsg(MsgUas2c.Msg_5631, sendByteBuffer);
    }

    public void OnApplyOpenBox(ByteBuffer readBytes)
    {
        // Rewards are keyed by the box's position in the reply, 0 to boxCount - 1. The keys are
        // therefore unique and Add cannot collide.
        var rewardDic = new Dictionary<ushort, List<RewardData>>();
        byte boxCount = 0;

        byte myBoxType;
        // The box type comes first in the reply and has to be consumed before the box count can be
        // read.
        readBytes.ReadByte(out myBoxType);
        readBytes.ReadByte(out boxCount);
        for (var i = 0; i < boxCount; i++)
        {
            var rewardDataList = new List<RewardData>();
            byte boxRewardCount;
            readBytes.ReadByte(out boxRewardCount);
            for (var j = 0; j < boxRewardCount; j++)
            {
                var rewardData = new RewardData();
                // The reply has no type field, so every reward here is marked as an item. Its
                // count arrives as one byte widened to int, so each box reward count lies in 0 to
                // 255.
                rewardData.rewardType = (byte)RewardType.ITEM;
                readBytes.ReadUInt16(out rewardData.rewardId);
                byte rewardCount;
                readBytes.ReadByte(out rewardCount);
                rewardData.rewardCount = rewardCount;
                rewardDataList.Add(rewardData);
            }
            rewardDic.Add((ushort)i, rewardDataList);
        }

        activityController.OnApplyOpenBox(rewardDic);
    }

    /// <summary>
    /// 查询会有奖励的同心勋章
    /// </summary>
    public void ApplyCanAwardMedal()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5611);
    }

    /// <summary>
    /// 响应查询会有奖励的同心勋章
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyCanAwardMedal(ByteBuffer readBytes)
    {
        var hasReward = false;

        byte haveBytes;
        readBytes.ReadByte(out haveBytes);
        // Only a byte equal to 1 gives true; 0 and every other value give false.
        if (haveBytes == 1)
        {
            hasReward = true;
        }
        else
        {
            hasReward = false;
        }
        activityController.OnApplyCanAwardMedal(hasReward);
    }

    /// <summary>
    /// 领取同心勋章
    /// </summary>
    /// <param name="awardMedalId"></param>
    public void ApplyAwardMedal(byte awardMedalId)
    {
        var sendByteBuffer = new ByteBuffer();
        sendByteBuffer.WriteByte(awardMedalId);

        NetMsg.SendMsg(MsgUas2c.Msg_5613, sendByteBuffer);
    }

    /// <summary>
    /// 响应领取同心勋章
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyAwardMedal(ByteBuffer readBytes)
    {
        byte awardMedalId;
        readBytes.ReadByte(out awardMedalId);
        // An unknown medal id gives no info, so nothing is shown. A known id plays the award sound
        // and shows a tip built from ConfigString[167], a plus sign and the medal's awardPrestige.
        // This reply does not reach the controller.
        var awardMedalsInfo = AwardMedalsPool.GetAwardMedalsInfo(awardMedalId);
        if (awardMedalsInfo != null)
        {
            //  声望 + x
            MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
            TipManager.GetInstance().ShowPropertyTextItem(Config.ConfigString[167] + "+" + awardMedalsInfo.awardPrestige);
        }
    }

    /// <summary>
    /// 请求老虎机信息
    /// </summary>
    public void ApplySlotsInfo()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5651);
    }

    /// <summary>
    /// 返回老虎机信息
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplySlotsInfo(ByteBuffer readBytes)
    {
        // Layout: a done byte, an int32 gold amount and three ushort reward ids, read in this
        // order and forwarded unchanged.
        byte doneData = 0;
        readBytes.ReadByte(out doneData);
        int gold = 0;
        readBytes.ReadInt32(out gold);
        ushort rewardID1;
        ushort rewardID2;
        ushort rewardID3;
        readBytes.ReadUInt16(out rewardID1);
        readBytes.ReadUInt16(out rewardID2);
        readBytes.ReadUInt16(out rewardID3);

        activityController.OnApplySlotsInfo(doneData, gold, rewardID1, rewardID2, rewardID3);
    }

    public void ApplyBingo()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5653);
    }

    public void OnApplyBingo(ByteBuffer readBytes)
    {
        // Same fields as the slots reply, preceded by a ushort grid id. Reading the grid id in any
        // other position would shift every later field.
        ushort gridId;
        byte doneData = 0;
        int gold = 0;
        readBytes.ReadUInt16(out gridId);
        readBytes.ReadByte(out doneData);
        readBytes.ReadInt32(out gold);
        ushort rewardID1;
        ushort rewardID2;
        ushort rewardID3;
        readBytes.ReadUInt16(out rewardID1);
        readBytes.ReadUInt16(out rewardID2);
        readBytes.ReadUInt16(out rewardID3);

        activityController.OnApplyBingo(gridId, doneData, gold, rewardID1, rewardID2, rewardID3);
    }

    /// <summary>
    /// 获取开启的活动列表
    /// </summary>
    public void ApplyOpenActivityList()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5661);
    }

    /// <summary>
    /// 接收开启的活动列表
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyOpenActivityList(ByteBuffer readBytes)
    {
        List<byte> CommonList = new List<byte>();
        List<byte> GrowUpList = new List<byte>();
        byte count = 0;
        readBytes.ReadByte(out count);
        // Duplicate ids are kept as sent; each id lands in exactly one of the two lists.
        for (int i = 0; i < count; i++)
        {
            byte id = 0;
            readBytes.ReadByte(out id);
            // Ids 21, 22, 24, 31 and 56 go to the grow-up list and all others to the common list.
            // For example, a reply of 3, 22, 56 gives common [3] and grow-up [22, 56]. Both
            // controller calls run even when a list is empty.
            if (id == 21 ||
                id == 22 ||
                id == 24 ||
                id == 56 ||
                id == 31)
            {
                GrowUpList.Add(id);
            }
            else
            {
                CommonList.Add(id);
            }
        }
        activityController.OnApplyOpenActivityList(CommonList);
        activityController.OnApplyOpenGrowUpActivityList(GrowUpList);
    }

    /// <summary>
    /// 主动刷新活动倒计时
    /// </summary>
    public void ApplyNewReward()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5663);
    }

    /// <summary>
    /// 刷新活动倒计时
    /// </summary>
    /// <param name="readbytes"></param>
    public void OnApplyNewReward(ByteBuffer readbytes)
    {
        byte reward = 0;
        // The byte is forwarded without interpretation.
        readbytes.ReadByte(out reward);
        activityController.OnApplyNewReward(reward);
    }

    /// <summary>
    /// 请求周转盘信息
    /// </summary>
    public void ApplyTurn()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5701);
    }

    /// <summary>
    /// 收到周转盘信息
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyTurn(ByteBuffer readBytes)
    {
        // The table is cleared before parsing, so a closed turntable (id 0) leaves it empty
        // instead of keeping positions from an earlier reply.
        activityController.TurnReward_Dic.Clear();
        int id = 0;
        readBytes.ReadInt32(out id);
        // An id of 0 ends the reply: nothing more is read and the turntable is marked closed. Any
        // other id is kept in Turn_Id and is followed by a reward count byte, the rewards, an
        // int32 time and a free-count byte.
        if (id != 0)
        {
            byte reward;
            readBytes.ReadByte(out reward);
            activityController.Turn_Id = id;
            for (int i = 0; i < reward; i++)
            {
                byte pos;
                // Each entry is a position byte, a type byte, an int32 reward id and an int32
                // count. The id is cast to ushort, which keeps only its low 16 bits, so 70000
                // becomes 4464.
                readBytes.ReadByte(out pos);
                byte rewardType;
                readBytes.ReadByte(out rewardType);
                int rewardID;
                readBytes.ReadInt32(out rewardID);
                int rewardCount;
                readBytes.ReadInt32(out rewardCount);
                RewardData data = new RewardData();
                data.rewardType = rewardType;
                data.rewardId = (ushort)rewardID;
                data.rewardCount = rewardCount;
                activityController.TurnReward_Dic.Add(pos, data);
                // Position 13's count is also copied into Turn_SuperReward; both spin replies
                // later overwrite this entry's count and Turn_SuperReward together.
                if (pos == 13)
                {
                    activityController.Turn_SuperReward = rewardCount;
                }
            }
            int time;
            readBytes.ReadInt32(out time);
            // The int32 time is handed to the countdown through currentTimeByDouble.
            activityController.Turn_Time.currentTimeByDouble = time;

            byte freeCount;
            readBytes.ReadByte(out freeCount);
            activityController.Turn_FreeCount = freeCount;
            activityController.isTurnTableClosed = false;
        }
        else
        {
            activityController.isTurnTableClosed = true;
        }


        // The panel is refreshed whether the turntable turned out open or closed.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 请求进行 单次周转
    /// </summary>
    public void ApplyStartTurn()
    {
        ByteBuffer buffer = new ByteBuffer();
        // Sends the id kept by the last open OnApplyTurn reply; if none has arrived, whatever
        // Turn_Id currently holds is sent.
        buffer.WriteInt32(activityController.Turn_Id);
        NetMsg.SendMsg(MsgUas2c.Msg_5703, buffer);
    }

    /// <summary>
    /// 改变转盘状态
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyStartTurn(ByteBuffer readBytes)
    {
        int id;
        // Layout: int32 turntable id, landing position byte, int32 new super reward amount. The id
        // is read to reach the later fields and is not compared with Turn_Id.
        readBytes.ReadInt32(out id);
        byte pos;
        readBytes.ReadByte(out pos);
        int reward;
        readBytes.ReadInt32(out reward);

        activityController.Turn_Pos = pos;
        activityController.Turn_SuperReward = reward;
        // Indexing position 13 here and pos below relies on OnApplyTurn having already filled
        // TurnReward_Dic with those positions.
        activityController.TurnReward_Dic[13].rewardCount = reward;
        // Free spins are counted down locally and never below zero; a spin with none left keeps
        // the count at 0.
        if (activityController.Turn_FreeCount > 0)
        {
            activityController.Turn_FreeCount--;
        }
        // The refresh runs before Turn_Reward is set and StartTurn starts, so the panel already
        // shows the new super reward and free count when the spin begins.
        PanelManager.GetInstance().RefrushCurrentPanel();
        activityController.Turn_Reward = activityController.TurnReward_Dic[pos];
        activityController.StartTurn();
    }

    /// <summary>
    /// 请求 十次周途
    /// </summary>
    public void ApplyTurnTen(int id)
    {
        ByteBuffer buffer = new ByteBuffer();
        // Unlike ApplyStartTurn, the caller supplies the turntable id instead of it being read
        // from Turn_Id.
        buffer.WriteInt32(id);
        NetMsg.SendMsg(MsgUas2c.Msg_5705, buffer);
    }

    /// <summary>
    /// 改变转盘状态 十次
    /// </summary>
    /// <param name="buffer"></param>
    public void OnApplyTurnTen(ByteBuffer buffer)
    {
        // The ten-spin result list is rebuilt each time. Each landing position becomes the
        // RewardData stored for it in TurnReward_Dic, so a position hit twice adds the same object
        // twice.
        activityController.Ten_Reward.Clear();
        int id;
        buffer.ReadInt32(out id);
        byte count;
        buffer.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            byte pos;
            buffer.ReadByte(out pos);
            activityController.Ten_Reward.Add(activityController.TurnReward_Dic[pos]);
        }
        int gold;
        // The gold int32 sits between the positions and the super reward and must be consumed
        // before superReward can be read.
        buffer.ReadInt32(out gold);
        int superReward;
        buffer.ReadInt32(out superReward);

        // The superReward value goes into both Turn_SuperReward and the count at position 13, as
        // in the single-spin reply, where one value fills both.
        activityController.Turn_SuperReward = superReward;
        activityController.TurnReward_Dic[13].rewardCount = superReward;
        PanelManager.GetInstance().RefrushCurrentPanel();
        // OnTurnForTen runs after the refresh, once Ten_Reward and the super reward values are in
        // place.
        activityController.OnTurnForTen();

    }

    public void ApplyRurchaseFristData()
    {
        UnityEngine.Debug.Log("ApplyRurchaseFristData");
        NetMsg.SendMsg(MsgUas2c.Msg_5719);
    }

    public void OnApplyRurchaseFristData(ByteBuffer readBytes)
    {
        // A new RurchaseFrishData replaces the old one on every reply, so rewards from an earlier
        // reply do not pile up in rewardList.
        activityController.rurchaseFristData = new RurchaseFrishData();
        readBytes.ReadInt16(out activityController.rurchaseFristData.dim);
        byte isGet;
        readBytes.ReadByte(out isGet);
        // Status byte: 1 sets isGet true and isFinish false; 2 sets both true; 0 or any other
        // value sets both false.
        if (isGet == 1)
        {
            activityController.rurchaseFristData.isGet = true;
            activityController.rurchaseFristData.isFinish = false;
        }
        else if (isGet == 2)
        {
            activityController.rurchaseFristData.isGet = true;
            activityController.rurchaseFristData.isFinish = true;
        }
        else
        {
            activityController.rurchaseFristData.isFinish = false;
            activityController.rurchaseFristData.isGet = false;
        }
        byte count = 0;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            RewardData rewardData = new RewardData();
            // Each reward is a ushort id, an int32 count and a byte type, the same layout as the
            // other reward lists.
            readBytes.ReadUInt16(out rewardData.rewardId);
            readBytes.ReadInt32(out rewardData.rewardCount);
            byte rewardType;
            readBytes.ReadByte(out rewardType);
            rewardData.rewardType = rewardType;
            activityController.rurchaseFristData.rewardList.Add(rewardData);
        }

        PanelManager.GetInstance().RefrushCurrentPanel();
    }



    public void GetRurchaseFristReward()
    {
        UnityEngine.Debug.Log("GetRurchaseFristReward");
        NetMsg.SendMsg(MsgUas2c.Msg_5721);
    }

    public void OnGetRurchaseFristReward(ByteBuffer readBytes)
    {
        // The reply body is not read. Receiving the reply marks the offer as got and finished and
        // removes FirstIAPReward from the open activity list. This relies on rurchaseFristData
        // having been set by an earlier OnApplyRurchaseFristData.
        activityController.rurchaseFristData.isGet = true;
        activityController.rurchaseFristData.isFinish = true;
        activityController.GetOpenActivityList().Remove((byte)ActivityType.FirstIAPReward);
        MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyPlayerLvUpReward()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5707);
    }

    public void OnApplyPlayerLvUpReward(ByteBuffer readBytes)
    {
        // Each entry is a ushort id, a byte rewardLv, a ushort price, a byte gotReward, a reward
        // count byte and that many id/count/type rewards. Entries are created as PlayerLvData but
        // collected in an ActivityRewardData list.
        List<ActivityRewardData> listData = new List<ActivityRewardData>();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            PlayerLvData data = new PlayerLvData();
            readBytes.ReadUInt16(out data.id);
            readBytes.ReadByte(out data.rewardLv);
            readBytes.ReadUInt16(out data.price);
            readBytes.ReadByte(out data.gotReward);
            byte rewardSize;
            readBytes.ReadByte(out rewardSize);
            for (int j = 0; j < rewardSize; j++)
            {
                RewardData rewardData = new RewardData();
                readBytes.ReadUInt16(out rewardData.rewardId);
                readBytes.ReadInt32(out rewardData.rewardCount);
                readBytes.ReadByte(out rewardData.rewardType);
                data.AddReward(rewardData);
            }
            listData.Add(data);
        }
        activityController.OnApplyPlayerLvUpReward(listData);
    }

    public void ApplyBuildLvUpReward()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5727);
    }

    public void OnApplyBuildLvUpReward(ByteBuffer readBytes)
    {
        // Same entry layout as the player level rewards, built as BuildLvData.
        List<ActivityRewardData> listData = new List<ActivityRewardData>();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            BuildLvData data = new BuildLvData();
            readBytes.ReadUInt16(out data.id);
            readBytes.ReadByte(out data.rewardLv);
            readBytes.ReadUInt16(out data.price);
            readBytes.ReadByte(out data.gotReward);
            byte rewardSize;
            readBytes.ReadByte(out rewardSize);
            for (int j = 0; j < rewardSize; j++)
            {
                RewardData rewardData = new RewardData();
                readBytes.ReadUInt16(out rewardData.rewardId);
                readBytes.ReadInt32(out rewardData.rewardCount);
                readBytes.ReadByte(out rewardData.rewardType);
                data.AddReward(rewardData);
            }
            listData.Add(data);
        }
        activityController.OnApplyBuildLvUpReward(listData);
    }
    //请求领取建筑奖励
    public void ApplyClaimBuildLvReward(ushort id)
    {
        ByteBuffer sendBuffer = new ByteBuffer();
        // The body is the ushort reward id; the Msg_5730 reply carries a single ushort id, which
        // OnApplyClaimBuildLvReward forwards.
        sendBuffer.WriteUInt16(id);
        NetMsg.SendMsg(MsgUas2c.Msg_5729, sendBuffer);
    }

    public void OnApplyClaimBuildLvReward(ByteBuffer readBytes)
    {
        ushort id;
        readBytes.ReadUInt16(out id);
        activityController.OnApplyClaimBuildLvReward(id);
    }

    public void ApplyGuanKaStarReward()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5709);
    }

    /// <summary>
    /// 接收关卡星级奖励
    /// </summary>
    public void OnApplyGuanKaStarReward(ByteBuffer readBytes)
    {
        // Like the level rewards, except the threshold is a ushort rewardStar and an int32 star
        // total follows the whole list.
        List<ActivityRewardData> listData = new List<ActivityRewardData>();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            GuanQiaStarsData data = new GuanQiaStarsData();
            readBytes.ReadUInt16(out data.id);
            readBytes.ReadUInt16(out data.rewardStar);
            readBytes.ReadUInt16(out data.price);
            readBytes.ReadByte(out data.gotReward);
            byte rewardSize;
            readBytes.ReadByte(out rewardSize);
            for (int j = 0; j < rewardSize; j++)
            {
                RewardData rewardData = new RewardData();
                readBytes.ReadUInt16(out rewardData.rewardId);
                readBytes.ReadInt32(out rewardData.rewardCount);
                readBytes.ReadByte(out rewardData.rewardType);
                data.AddReward(rewardData);
            }
            listData.Add(data);
        }
        int guanQiaStar;
        readBytes.ReadInt32(out guanQiaStar);
        activityController.OnApplyGuanKaStarReward(listData, guanQiaStar);
    }

    public void ApplyArenaRankReward()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5711);
    }
    /// <summary>
    /// 接收竞技排名奖励
    /// </summary>
    public void OnApplyArenaRankReward(ByteBuffer readBytes)
    {
        // Same shape as the star rewards, with a ushort rewardRank per entry and a trailing int32
        // current rank after the list.
        List<ActivityRewardData> listData = new List<ActivityRewardData>();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            ArenaRankData data = new ArenaRankData();
            readBytes.ReadUInt16(out data.id);
            readBytes.ReadUInt16(out data.rewardRank);
            readBytes.ReadUInt16(out data.price);
            readBytes.ReadByte(out data.gotReward);
            byte rewardSize;
            readBytes.ReadByte(out rewardSize);
            for (int j = 0; j < rewardSize; j++)
            {
                RewardData rewardData = new RewardData();
                readBytes.ReadUInt16(out rewardData.rewardId);
                readBytes.ReadInt32(out rewardData.rewardCount);
                readBytes.ReadByte(out rewardData.rewardType);
                data.AddReward(rewardData);
            }
            listData.Add(data);
        }
        int rank;
        readBytes.ReadInt32(out rank);
        activityController.OnApplyArenaRankReward(listData, rank);
    }

    /// <summary>
    /// 请求领取主城等级奖励
    /// </summary>
    public void ApplyClaimPlayerLvReward(ushort id)
    {
        ByteBuffer sendBuffer = new ByteBuffer();
        // The claim requests for level, star and rank rewards all send one ushort id under their
        // own message id.
        sendBuffer.WriteUInt16(id);
        NetMsg.SendMsg(MsgUas2c.Msg_5713, sendBuffer);
    }

    public void OnApplyClaimPlayerLvReward(ByteBuffer readBytes)
    {
        ushort id;
        readBytes.ReadUInt16(out id);
        activityController.OnApplyClaimPlayerLvReward(id);
    }

    /// <summary>
    /// 请求领取关卡星级奖励
    /// </summary>
    public void ApplyClaimGuanQiaStarReward(ushort id)
    {
        ByteBuffer sendBuffer = new ByteBuffer();
        sendBuffer.WriteUInt16(id);
        NetMsg.SendMsg(MsgUas2c.Msg_5715, sendBuffer);
    }

    public void OnApplyClaimGuanQiaStarReward(ByteBuffer readBytes)
    {
        ushort id;
        readBytes.ReadUInt16(out id);
        activityController.OnApplyClaimGuanQiaStarReward(id);
    }

    //请求领取竞技等级奖励
    public void ApplyClaimArenaRankReward(ushort id)
    {
        ByteBuffer sendBuffer = new ByteBuffer();
        sendBuffer.WriteUInt16(id);
        NetMsg.SendMsg(MsgUas2c.Msg_5717, sendBuffer);
    }

    public void OnApplyClaimArenaRankReward(ByteBuffer readBytes)
    {
        ushort id;
        readBytes.ReadUInt16(out id);
        activityController.OnApplyClaimArenaRankReward(id);
    }

    //请求月签到信息
    public void ApplyMonthInfo()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5801);
    }

    public void OnApplyMonthInfo(ByteBuffer readBytes)
    {
        // MonthId and MonthCheckCount are read straight into the controller's fields.
        readBytes.ReadByte(out activityController.MonthId);
        readBytes.ReadByte(out activityController.MonthCheckCount);
        byte isCheck;
        readBytes.ReadByte(out isCheck);
        // A byte of 1 leaves IsMonthChecked false; 0 and every other value set it true.
        if (isCheck == 1)
        {
            activityController.IsMonthChecked = false;
        }
        else
        {
            activityController.IsMonthChecked = true;
        }
        // isHaveMonthData is set only after all three fields have been read.
        activityController.isHaveMonthData = true;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //发起签到请求
    public void ApplyCheck()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5803);
    }

    public void OnApplyCheck(ByteBuffer readBytes)
    {
        byte isSucess;
        readBytes.ReadByte(out isSucess);
        // Only a reply byte of 1 counts. The local check count goes up by one and the day is
        // marked checked without asking the server for fresh month data. Any other value changes
        // nothing, but the panel is still refreshed.
        if (isSucess == 1)
        {
            activityController.MonthCheckCount++;
            activityController.IsMonthChecked = true;
            MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyVIPExp()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5723);
    }

    public void OnApplyVIPExp(ByteBuffer readBytes)
    {
        VipExpData vipExpData = new VipExpData();
        // Layout: ushort dayExp, int32 currentReciveExp, int32 maxReciveExp, byte currentVip, byte
        // claimSign.
        readBytes.ReadUInt16(out vipExpData.dayExp);
        readBytes.ReadInt32(out vipExpData.currentReciveExp);
        readBytes.ReadInt32(out vipExpData.maxReciveExp);
        readBytes.ReadByte(out vipExpData.currentVip);
        readBytes.ReadByte(out vipExpData.claimSign);
        activityController.OnApplyVIPExp(vipExpData);
    }

    public void ApplyClaimVipExp()
    {
        // Sends no body; the reply is not handled in ProcessMessage.
        NetMsg.SendMsg(MsgUas2c.Msg_5725);
    }

    public void ApplyCaptainRecordData()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5901);
    }

    public void OnApplyCaptainRecordData(ByteBuffer readBytes)
    {
        CaptainRecordData captainRecordData = new CaptainRecordData();
        // Eight fixed fields are read in order, then a count byte and that many int32 officer ids.
        // The int32 refresh time is also pushed into the captain refresh countdown.
        readBytes.ReadInt32(out captainRecordData.refreshTime);
        readBytes.ReadUInt16(out captainRecordData.refreshPrice);
        readBytes.ReadByte(out captainRecordData.minPiece);
        readBytes.ReadByte(out captainRecordData.maxPiece);
        readBytes.ReadInt32(out captainRecordData.goldRecruitPrice);
        readBytes.ReadUInt16(out captainRecordData.diamondRecruitPrice);
        readBytes.ReadUInt16(out captainRecordData.diamondRecruitPrice_Ten);
        readBytes.ReadByte(out captainRecordData.goldRecruitNum);
        byte count = 0;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            int guanZhiId = 0;
            readBytes.ReadInt32(out guanZhiId);
            captainRecordData.AddOfficer(guanZhiId);
        }

        // The new record replaces any previous one; OnApplyRecruitCaptain later writes
        // goldRecruitNum into this object.
        activityController.captainRecordData = captainRecordData;
        activityController.captainRefreshTime.currentTimeByDouble = captainRecordData.refreshTime;

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 手动 刷新 将领招募 武将位
    /// </summary>
    public void ApplyRefreshCaptainRecord()
    {
        NetMsg.SendMsg(MsgUas2c.Msg_5903);
    }

    /// <summary>
    /// 请求 招募将领
    /// </summary>
    /// <param name="type">0 单次招募 1.金币招募 2.钻石招募</param>
    public void ApplyRecruitCaptain(byte type)
    {
        ByteBuffer byteBuffer = new ByteBuffer();
        // Types 1 and 2 are sent as they are, while 0 and every other value are sent as 0, so the
        // body is always one byte from 0 to 2.
        if (type == 1)
        {
            byteBuffer.WriteByte(1);
        }
        else if (type == 2)
        {
            byteBuffer.WriteByte(2);
        }
        else
        {
            byteBuffer.WriteByte(0);
        }
        NetMsg.SendMsg(MsgUas2c.Msg_5905, byteBuffer);
    }

    public void OnApplyRecruitCaptain(ByteBuffer readBytes)
    {
        List<CaptainPieceData> datas = new List<CaptainPieceData>();
        byte count = 0;
        readBytes.ReadByte(out count);

        // A count of exactly 1 takes the single-recruit path: one piece, a tip if it has a
        // positive count, then a trailing goldRecruitNum byte. Any other count, including 0, takes
        // the batch path, which reads count pieces and no trailing byte.
        if (count == 1)
        {
            CaptainPieceData captainPieceData = new CaptainPieceData();

            readBytes.ReadUInt16(out captainPieceData.pieceID);
            readBytes.ReadByte(out captainPieceData.pieceCount);

            if (captainPieceData.pieceCount > 0)
            {
                BackpackInfo info = ItemPool.GetBackPackInfo(captainPieceData.pieceID);
                TipManager.GetInstance().ShowAddCaptainPieceTip(null, info, captainPieceData.pieceCount);
            }

            // This trailing byte is written into the existing captainRecordData, which relies on
            // OnApplyCaptainRecordData having run first.
            readBytes.ReadByte(out activityController.captainRecordData.goldRecruitNum);
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
        else
        {
            // Pieces with a count of 0 are dropped, so a reply of three pieces with counts 2, 0, 1
            // shows two results. A count of 0 shows an empty result.
            List<CaptainPieceData> datas2 = new List<CaptainPieceData>();
            for (int i = 0; i < count; i++)
            {
                CaptainPieceData captainPieceData = new CaptainPieceData();

                readBytes.ReadUInt16(out captainPieceData.pieceID);
                readBytes.ReadByte(out captainPieceData.pieceCount);

                if (captainPieceData.pieceCount > 0)
                {
                    datas2.Add(captainPieceData);
                }
            }

            // The batch result is shown only if a SchoolPanel instance exists; otherwise the
            // parsed pieces are not kept anywhere.
            if (SchoolPanel.GetInstance() != null)
            {
                SchoolPanel.GetInstance().captainRecordItemGroup.ShowResult(datas2);
            }
        }
    }

    /// <summary>
    /// The controller is looked up through the player's handlers on every access rather than
    /// cached. The as cast yields null if the ACTIVITY handler is not an ActivityController.
    /// </summary>
    private ActivityController activityController
    {
        get { return (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController); }
    }
    private BackpackController backpackController
    {
        get { return (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController); }
    }
}
