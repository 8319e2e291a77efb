/*
 * Handles the client side of the limited-time activity messages. Each public Apply or Buy method
 * packs its arguments into a ByteBuffer, or sends no payload, and passes it to NetMsg.SendMsg.
 * ProcessMessage sends each matching response id to an On handler. The handler reads fields in a
 * fixed wire order and stores the results on the player's limit-activity controller, the spring
 * manager or the activity panel, then usually refreshes the current panel. Any id this class does
 * not recognise goes to FundAction. Read order must match the server's write order exactly,
 * because reading one field too many or too few shifts every field after it.
 */
using System;
using System.Collections.Generic;
using GameClientNet;
using Util;

/// <summary>
/// Lazily created singleton. The constructor is public, so other instances can be made, but
/// GetInstance always hands back the same stored one.
/// </summary>
public class LimitActivityAction : IAction
{
    private static LimitActivityAction instance = null;
    public LimitActivityAction()
    {
    }

    public static LimitActivityAction GetInstance()
    {
        if(instance == null)
        {
            instance = new LimitActivityAction();
        }

        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        // Each case passes the whole buffer to one handler, and that handler is the only code that
        // reads from it.
        switch (msgId)
        {
            case MsgType.MT_RESP_LIMIT_ACTIVITY_LIST:
            {
                OnApplyLimitActivityList(readBytes);
            } break;

            case MsgType.MT_RESP_CLAIM_ACTIVITY_REWARD:
            {
                OnApplyClaimActivityReward(readBytes);
            } break;

            case MsgType.MT_RESP_LIMIT_SHOP_LIST:
            {
                 OnApplyLimitShip(readBytes);
            }
                break;

            case MsgType.MT_RESP_BUY_LIMIT_GOODS:
            {
                 OnBuyLimitShopGoods(readBytes);
            }
                break;

            case MsgType.MT_RESP_PURCHASE_LOTTERY_INFO:
                {
                    OnApplyPurchaseLottery(readBytes);
                }
                break;

            case MsgType.MT_RESP_PURCHASE_LOTTERY_GET_REWARD:
                {
                    OnPurchaseLotteryGetReward(readBytes);
                }
                break;

            case MsgType.MT_RESP_VIP_DATE_GIFT_INFO:
                {
                    OnApplyVipDayGift(readBytes);
                }
                break;

            case MsgType.MT_RESP_VIP_WEEK_GIFT_INFO:
                {
                    OnApplyVipWeekGift(readBytes);
                }
                break;

            case MsgType.MT_RESP_BUY_VIP_DATE_GIFT:
                {
                    OnApplyBuyVipDayGift(readBytes);
                }
                break;

            case MsgType.MT_RESP_BUY_VIP_WEEK_GIFT:
                {
                    OnApplyBuyVipWeekGift(readBytes);
                }
                break;

            case MsgType.MT_RESP_APPLY_DISCOUNT:
                {
                    OnApplyDiscount(readBytes);
                }
                break;

            case MsgType.MT_RESP_SCORE_SHOP_DATA:
                {
                    OnApplyScoreShop(readBytes);
                }
                break;

            case MsgType.MT_RESP_BUY_SCORE_SKOP_GOODS:
                {
                    BugScoreShopGoods(readBytes);
                }
                break;

            case MsgType.MT_RESP_RECHARGE_REBATE:
                {
                    OnApplyRechargeRebate(readBytes);
                }
                break;

            case MsgType.MT_RESP_LIMIT_BUY_DATA:
                {
                    OnApplyLimitBuyData(readBytes);
                }
                break;

            case MsgType.MT_RESP_NEXT_LIMIT_BUY_START_TIME:
                {
                    OnApplyNextLimitBuyStartTime(readBytes);
                }
                break;

            case MsgType.MT_RESP_BUY_LIMIT:
                {
                    OnBuyLimit(readBytes);
                }
                break;

            case MsgType.MT_RESP_REFRUSH_SPRING_FESTIVAL:
                {
                    OnApplyRefreshSpringFestival(readBytes);
                }
                break;

            case MsgType.MT_RESP_EXCHANGE_SPRING_ITEM:
                {
                    OnApplyExChangeSpringItem(readBytes);
                }
                break;

            case MsgType.MT_RESP_LIMIT_ACTIVITY_REDPOINT:
                {
                    OnApplyLimitActivityRedPoint(readBytes);
                }
                break;
            
            case MsgType.MT_RESP_TIRO_REDPOINT:
                {
                    OnApplyTiroRedPoint(readBytes);
                }
                break;
            
            case MsgType.MT_RESP_TIRO_DATA:
                {
                    OnApplyTiroData(readBytes);
                }
                break;
            
            case MsgType.MT_RESP_GET_TIRO_DIM:
                {
                    OnGetTiroDim(readBytes);
                }
                break;
            
            default:
            {
                // Ids not listed above are forwarded to FundAction's ProcessMessage, so this
                // switch is the first link in a chain of handlers.
                FundAction.GetInstance().ProcessMessage(msgId, readBytes);
            }
                break;
        }
    }

    /// <summary>
    /// Looked up again on every access instead of cached, so it always reflects the current player;
    /// the as cast gives null if the registered handler is of another type.
    /// </summary>
    private LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(Hand.HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }

    private ChongZhiController chongZhiController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(Hand.HandlerType.ChongZhi) as ChongZhiController; }
    }

    /// <summary>
    /// Used only when a limited-shop purchase succeeds, to credit the bought reward.
    /// </summary>
    private ActivityController activityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(Hand.HandlerType.ACTIVITY) as ActivityController; }
    }


    //-----------------------------------限时活动开始---------------------------------
    //请求活动列表
    public void ApplyLimitActivityList()
    {
        NetMsg.SendMsg( MsgType.MT_REQ_LIMIT_ACTIVITY_LIST, null );
    }

    /// <summary>
    /// Layout: a byte count of activities. Each activity then has a type byte, a ushort id, start
    /// and end strings, a day byte, an int32 price, an int32 finish count, canClaim and claimed
    /// bytes, a byte reward count with rewards (type, id, int32 count, name), and a trailing int32
    /// of seconds left. A byte count of one-byte gift ids follows. Because all counts are bytes,
    /// each list holds at most 255 entries.
    /// </summary>
    public void OnApplyLimitActivityList(ByteBuffer readBytes)
    {
        List<LimitActivityData> activityList = new List<LimitActivityData>();
        byte count = 0;
        readBytes.ReadByte(out count);
        for(int i = 0;i < count;i++)
        {
            LimitActivityData data = new LimitActivityData();
            readBytes.ReadByte(out data.activityType);
            readBytes.ReadUInt16(out data.activityId);
            readBytes.ReadStringByInt16(out data.startTime);
            readBytes.ReadStringByInt16(out data.endTime);
            readBytes.ReadByte(out data.day);
            readBytes.ReadInt32(out data.giftBagPrice);
            readBytes.ReadInt32(out data.finishNum);
            readBytes.ReadByte(out data.canClaim);
            readBytes.ReadByte(out data.claimed);
            byte rewardCount = 0;
            readBytes.ReadByte(out rewardCount);
            for(int j = 0;j < rewardCount;j++)
            {
                RewardData rewardData = new RewardData();
                readBytes.ReadByte(out rewardData.rewardType);
                readBytes.ReadUInt16(out rewardData.rewardId);
                readBytes.ReadInt32(out rewardData.rewardCount);
                readBytes.ReadStringByInt16(out rewardData.name);
                data.AddRewardData(rewardData);
            }

            // Only type 30 has title and context strings on the wire. This check must run before
            // the seconds-left field is read, or that int32 would be taken from the string bytes.
            if(data.activityType == 30)
            {
                readBytes.ReadStringByInt16(out data.title);
                readBytes.ReadStringByInt16(out data.context);
            }

            Int32 leftSecond = 0;
            readBytes.ReadInt32(out leftSecond);
            // The remaining seconds are turned into a TimeManager entry, and leftTime keeps
            // whatever AddTimeByDouble returns.
            data.leftTime = TimeManager.GetInstance().AddTimeByDouble(leftSecond);

            activityList.Add(data);
        }

        List<int> giftIDList = new List<int>(); ;
        // count is reused here for the gift id list that follows all the activities.
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            int id = 0;
            byte c;

            readBytes.ReadByte(out c);
            // Gift ids travel as single bytes and are widened to int, so they range from 0 to 255.
            id = (int)c;

            giftIDList.Add(id);
        }

        limitActivityController.OnApplyLimitActivityList(activityList, giftIDList);
    }


    //请求领取领奖
    public void ApplyClaimActivityReward(UInt16 activityId)
    {
        ByteBuffer writer = new ByteBuffer();

        // The request payload is just the activity id as a ushort.
        writer.WriteUInt16(activityId);

        NetMsg.SendMsg( MsgType.MT_REQ_CLAIM_ACTIVITY_REWARD, writer );
    }

    public void OnApplyClaimActivityReward(ByteBuffer readBytes)
    {
        UInt16 activityId = 0;
        // The response echoes the claimed activity id, and the controller applies the claim by
        // that id.
        readBytes.ReadUInt16(out activityId);
         
        limitActivityController.OnApplyClaimActivityReward(activityId);
    }

    //------------------------------限时商船------------------------------

    public void ApplyLimitShip()
    {
        NetMsg.SendMsg(MsgType.MT_REQ_LIMIT_SHOP_LIST, null);
    }

    /// <summary>
    /// Rebuilds the shop list from scratch. Each entry has a type byte, a ushort id, an int32 goods
    /// count, an int32 original price, an int32 price and an int16 purchase limit. The type byte is
    /// cast straight to RewardType.
    /// </summary>
    public void OnApplyLimitShip(ByteBuffer buffer)
    {
        limitActivityController.limitShopManager.goodsList.Clear();

        byte count;
        buffer.ReadByte(out count);

        for (int i = 0; i < count; i++)
        {
            byte type;
            buffer.ReadByte(out type);

            UInt16 id;
            buffer.ReadUInt16(out id);

            int goodsCount;
            buffer.ReadInt32(out goodsCount);

            int orgPrice;
            buffer.ReadInt32(out orgPrice);

            int price;
            buffer.ReadInt32(out price);

            short limitCount;
            buffer.ReadInt16(out limitCount);

            LimitShopGoodsData data = new LimitShopGoodsData();
            data.id = id;
            data.type = (RewardType)type;
            data.goodsCount = goodsCount;
            data.orgPrice = orgPrice;
            data.price = price;
            data.limitCount = limitCount;

            limitActivityController.limitShopManager.goodsList.Add(data);
        }

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void BuyLimitShopGoods(UInt16 id)
    {
        ByteBuffer writer = new ByteBuffer();

        writer.WriteUInt16(id);

        NetMsg.SendMsg(MsgType.MT_REQ_BUY_LIMIT_GOODS, writer);
    }

    public void OnBuyLimitShopGoods(ByteBuffer buffer)
    {
        UInt16 id;
        buffer.ReadUInt16(out id);

        // Finds the entry by id in the list built by OnApplyLimitShip, so the shop list must have
        // been loaded before a purchase reply arrives.
        LimitShopGoodsData data = limitActivityController.limitShopManager.GetLimitShopGoodData(id);

        short limitCount;
        buffer.ReadInt16(out limitCount);
        // The server sends the new remaining limit, which replaces the old one instead of being
        // subtracted from it.
        data.limitCount = limitCount;

        // The reward comes from the stored goods entry, not from the response.
        activityController.AddTurnReward(data.rewardData);

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //------------------------------天蓬战船------------------------------

    public void ApplyTiroData()
    {
        NetMsg.SendMsg(MsgType.MT_REQ_TIRO_DATA, null);
    }

    public void OnApplyTiroData(ByteBuffer buffer)
    {
        
        TiroData data = new TiroData();
        byte type;
        // The first byte is stored in isOpen and the second in isCanGet. Keep this mapping if the
        // wire order changes.
        buffer.ReadByte(out type);
        byte isOpen;
        buffer.ReadByte(out isOpen);
        data.isCanGet = isOpen;
        data.isOpen = type;
        // Next come an int32 dim, a byte limitCount, an int32 totilDim and a byte tiroLimitTime,
        // in that order.
        buffer.ReadInt32(out data.dim);
        buffer.ReadByte(out data.limitCount);
        buffer.ReadInt32(out data.totilDim);
        buffer.ReadByte(out data.tiroLimitTime);
        // Replaces the controller's whole tiroData object, which OnGetTiroDim later updates in
        // place.
        limitActivityController.tiroData = data;

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void GetTiroDim()
    {
        NetMsg.SendMsg(MsgType.MT_REQ_GET_TIRO_DIM, null);
    }

    public void OnGetTiroDim(ByteBuffer buffer)
    {
        TiroData data = limitActivityController.tiroData;
        if (data != null)
        {
            // The tip shows the dim stored from the previous data response, so it must be built
            // before the reads below overwrite data.dim. If no tiroData exists yet, the buffer is
            // not read at all.
            TipManager.GetInstance().ShowPropertyTextItem(Config.ConfigString[628]+"+"+data.dim);
            MusicManager.instance.Play(AudioConfig.UI_Award_BT);
            byte isOpen;
            buffer.ReadByte(out isOpen);
            data.isCanGet = isOpen;
            buffer.ReadInt32(out data.dim);
            buffer.ReadByte(out data.limitCount);
        }

        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    //------------------------------夺宝奇兵------------------------------

    public void ApplyPurchaseLottery()
    {
        NetMsg.SendMsg(MsgType.MT_REQ_PURCHASE_LOTTERY_INFO, null);
    }

    /// <summary>
    /// Rebuilds the grade list. Each grade has an int32 money amount, a byte count of slots (pos
    /// byte, reward type byte, ushort id, int32 count), then lastCount and lastGetCount bytes.
    /// </summary>
    public void OnApplyPurchaseLottery(ByteBuffer buffer)
    {
        limitActivityController.purchaseLotteryManager.gradeList.Clear();
        byte gradeCount;
        buffer.ReadByte(out gradeCount);

        for(int i = 0; i < gradeCount; i++)
        {
            PurchaseLotteryGrade grade = new PurchaseLotteryGrade();
            buffer.ReadInt32(out grade.money);
            byte dataCount;
            buffer.ReadByte(out dataCount);
            grade.purchaseLotteryDataList.Clear();
            for(int j = 0; j < dataCount;j++)
            {
                PurchaseLotteryData data = new PurchaseLotteryData();
                buffer.ReadByte(out data.pos);
                buffer.ReadByte(out data.rewardData.rewardType);
                buffer.ReadUInt16(out data.rewardData.rewardId);
                buffer.ReadInt32(out data.rewardData.rewardCount);

                grade.purchaseLotteryDataList.Add(data);
            }

            //得到购买次数
            buffer.ReadByte(out grade.lastCount);

            //得到领取过的reward索引
            buffer.ReadByte(out grade.lastGetCount);
            

            limitActivityController.purchaseLotteryManager.gradeList.Add(grade);
        }

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void PurchaseLotteryGetReward(int grade)
    {
        ByteBuffer writer = new ByteBuffer();

        // The value is sent as one int32. The reply starts with the grade's money amount, which is
        // the key the reply handler passes to GetGrade.
        writer.WriteInt32(grade);

        NetMsg.SendMsg(MsgType.MT_REQ_PURCHASE_LOTTERY_GET_REWARD, writer);
    }

    public void OnPurchaseLotteryGetReward(ByteBuffer buffer)
    {
        int moeny;
        buffer.ReadInt32(out moeny);

        // The grade is found by its money amount, so a reply only updates grades already loaded by
        // OnApplyPurchaseLottery.
        PurchaseLotteryGrade grade = limitActivityController.purchaseLotteryManager.GetGrade(moeny);
        byte lastGetCount;
        // The returned reward index is not stored on the grade. It is passed only to the panel
        // group below.
        buffer.ReadByte(out lastGetCount);
        //得到购买次数
        buffer.ReadByte(out grade.lastCount);

        // Assumes the limited activity panel exists; the as cast gives null if its
        // purchase-lottery group is of another type.
        PurchaseLotteryActivityItemGroup group = LimitActivityPanel.GetInstance().GetActivityItemGroup(ActivityType.PURCHASE_LOTTERY) as PurchaseLotteryActivityItemGroup;
        group.OnGetReward(moeny, lastGetCount);

        PanelManager.GetInstance().RefrushCurrentPanel();
    }


    //------------------------------VIP日，周礼包------------------------------

    //请求VIP日礼包
    public void ApplyVipDayGift()
    {
        NetMsg.SendMsg(MsgType.MT_REQ_VIP_DATE_GIFT_INFO, null);
    }

    public void OnApplyVipDayGift(ByteBuffer readBytes)
    {
        // Day and week gifts share the one list in limitVipDateGiftManager, and both responses
        // clear it, so whichever response arrived last decides the list.
        LimitVipDateGiftManager manager = limitActivityController.limitVipDateGiftManager;

        manager.GetLimitVipDateGiftDataList().Clear();
        
        byte count = 0;
        readBytes.ReadByte(out count);
        
        for (int i = 0; i < count; i++)
        {
            LimitVipDateGiftData data = new LimitVipDateGiftData();

            // Each entry has a VIP level byte, a state byte, int32 original and current prices,
            // and a byte count of rewards (type, ushort id, int32 count). Unlike the activity
            // list, rewards here carry no name.
            readBytes.ReadByte(out data.vipLv);

            readBytes.ReadByte(out data.state);
            readBytes.ReadInt32(out data.originalPrice);
            readBytes.ReadInt32(out data.currentPrice);

            byte rewardCount = 0;
            readBytes.ReadByte(out rewardCount);

            for (int j = 0; j < rewardCount; j++)
            {
                RewardData rewardData = new RewardData();

                readBytes.ReadByte(out rewardData.rewardType);

                readBytes.ReadUInt16(out rewardData.rewardId);

                readBytes.ReadInt32(out rewardData.rewardCount);

                data.AddRewardData(rewardData);
            }

            manager.AddLimitVipDateGiftData(data);
        }

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //请求VIP周礼包 
    public void ApplyVipWeekGift()
    {
        NetMsg.SendMsg(MsgType.MT_REQ_VIP_WEEK_GIFT_INFO, null);
    }

    /// <summary>
    /// Same layout and target list as the day gift response.
    /// </summary>
    public void OnApplyVipWeekGift(ByteBuffer readBytes)
    {
        LimitVipDateGiftManager manager = limitActivityController.limitVipDateGiftManager;

        manager.GetLimitVipDateGiftDataList().Clear();
        
        byte count = 0;
        readBytes.ReadByte(out count);
        
        for (int i = 0; i < count; i++)
        {
            LimitVipDateGiftData data = new LimitVipDateGiftData();

            readBytes.ReadByte(out data.vipLv);

            readBytes.ReadByte(out data.state);
            readBytes.ReadInt32(out data.originalPrice);
            readBytes.ReadInt32(out data.currentPrice);

            byte rewardCount = 0;
            readBytes.ReadByte(out rewardCount);
            for (int j = 0; j < rewardCount; j++)
            {
                RewardData rewardData = new RewardData();

                readBytes.ReadByte(out rewardData.rewardType);

                readBytes.ReadUInt16(out rewardData.rewardId);

                readBytes.ReadInt32(out rewardData.rewardCount);

                data.AddRewardData(rewardData);
            }

            manager.AddLimitVipDateGiftData(data);
        } 

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //请求购买VIP日礼包
    public void ApplyBuyVipDayGift(byte vipLv)
    {
        ByteBuffer writer = new ByteBuffer();

        writer.WriteByte(vipLv);

        NetMsg.SendMsg(MsgType.MT_REQ_BUY_VIP_DATE_GIFT, writer);
    }

    public void OnApplyBuyVipDayGift(ByteBuffer readBytes)
    {
        byte vipLv;
        readBytes.ReadByte(out vipLv);
        byte state;
        readBytes.ReadByte(out state);

        // The state is set on the entry matching this VIP level in the shared list, whether it
        // came from the day or the week response.
        limitActivityController.limitVipDateGiftManager.SetVipDataState(vipLv, state);

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //请求购买VIP周礼包
    public void ApplyBuyVipWeekGift(byte vipLv)
    {
        ByteBuffer writer = new ByteBuffer();

        writer.WriteByte(vipLv);

        NetMsg.SendMsg(MsgType.MT_REQ_BUY_VIP_WEEK_GIFT, writer);
    }

    public void OnApplyBuyVipWeekGift(ByteBuffer readBytes)
    {
        byte vipLv;
        readBytes.ReadByte(out vipLv);

        byte state;
        readBytes.ReadByte(out state); 

        limitActivityController.limitVipDateGiftManager.SetVipDataState(vipLv, state);

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //-------------------限时特惠,至尊特惠,巅峰特惠,终身豪礼--------------------
    //请求折扣
    public void ApplyDiscount(ActivityType type)
    {
        // The activity type goes out as one byte, so only ActivityType values up to 255 can be
        // requested.
        byte activityType = (byte)type;

        ByteBuffer writer = new ByteBuffer();

        writer.WriteByte(activityType);

        NetMsg.SendMsg(MsgType.MT_REQ_APPLY_DISCOUNT, writer);
    }

    public void OnApplyDiscount(ByteBuffer readBytes)
    {
        byte activityType;
        readBytes.ReadByte(out activityType);

        int discount;
        readBytes.ReadInt32(out discount);

        // Insert or overwrite by type. For example, replies for type 57 with 80 and then 70 leave
        // 70 in the dictionary.
        if (!limitActivityController.discountDic.ContainsKey((ActivityType)activityType))
        {
            limitActivityController.discountDic.Add((ActivityType)activityType, discount);
        }
        else
        {
            limitActivityController.discountDic[(ActivityType)activityType] = discount;
        }
       
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //-------------------------- 积分商城------------------

    public void ApplyScoreShop()
    {
        NetMsg.SendMsg(MsgType.MT_REQ_SCORE_SHOP_DATA, null);
    }

    public void OnApplyScoreShop(ByteBuffer readBytes)
    {
        ScoreShop shop = limitActivityController.scoreShop;

        // Two lists follow. First come voucher sources as way and count bytes, then goods as a
        // reward (type, ushort id, int32 count), int32 original and current voucher costs, and an
        // int16 limit. Goods carry no id on the wire.
        byte voucherGetCount;
        readBytes.ReadByte(out voucherGetCount);

        shop.voucherGetWayList.Clear();

        for(int i = 0;i < voucherGetCount;i++)
        {
            byte way;
            readBytes.ReadByte(out way);

            byte count;
            readBytes.ReadByte(out count);

            VoucherGetWayData data = new VoucherGetWayData();
            data.way = (VoucherGetWay)way;
            data.count = count;

            shop.voucherGetWayList.Add(data);
        }

        byte goodsCount;
        readBytes.ReadByte(out goodsCount);

        shop.goodsList.Clear();
        for (int i = 0;i < goodsCount;i++)
        {
            ScoreShopGoods goods = new ScoreShopGoods();

            goods.rewardData = new RewardData();
            readBytes.ReadByte(out goods.rewardData.rewardType);
            readBytes.ReadUInt16(out goods.rewardData.rewardId);
            readBytes.ReadInt32(out goods.rewardData.rewardCount);

            readBytes.ReadInt32(out goods.orgNeedVoucher);
            readBytes.ReadInt32(out goods.needVoucher);
            readBytes.ReadInt16(out goods.limitCount);

            shop.goodsList.Add(goods);
        }

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// The ushort overload sends the purchase request, and the ByteBuffer overload below is the one
    /// ProcessMessage calls with the reply.
    /// </summary>
    public void BugScoreShopGoods(UInt16 id)
    {
        ByteBuffer writer = new ByteBuffer();

        writer.WriteUInt16(id);

        NetMsg.SendMsg(MsgType.MT_REQ_BUY_SCORE_SKOP_GOODS, writer);
    }

    public void BugScoreShopGoods(ByteBuffer readBytes)
    {
        UInt16 id;
        readBytes.ReadUInt16(out id);

        ScoreShopGoods goods = limitActivityController.GetScoreShopGoods(id);
        // If no goods match the id, the limit field is not read, but the sound and panel refresh
        // still happen.
        if (goods != null)
        {
            readBytes.ReadInt16(out goods.limitCount);
        }

        MusicManager.instance.Play(AudioConfig.UI_Award_BT);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }


    //---------------------返利活动----------------------
    //请求返利信息
    public void ApplyRechargeRebate()
    {
        NetMsg.SendMsg(MsgType.MT_REQ_RECHARGE_REBATE, null);
    }

    public void OnApplyRechargeRebate(ByteBuffer readBytes)
    {
        byte percent;
        readBytes.ReadByte(out percent);

        int maxDiamond;
        readBytes.ReadInt32(out maxDiamond);

        int curRebateDiam;
        readBytes.ReadInt32(out curRebateDiam);

        // The existing rechargeRebateData object is updated field by field rather than replaced.
        limitActivityController.rechargeRebateData.percent = percent;
        limitActivityController.rechargeRebateData.maxDiamond = maxDiamond;
        limitActivityController.rechargeRebateData.curRebateDiam = curRebateDiam;

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //---------------------限时购----------------------
    //请求限时购信息
    public void ApplyLimitBuyData()
    {
        NetMsg.SendMsg(MsgType.MT_REQ_LIMIT_BUY_DATA, null);
    }

    public void OnApplyLimitBuyData(ByteBuffer readBytes)
    {
        // Each old entry's timer is removed from TimeManager before the list is cleared, so
        // earlier countdowns do not stay registered after a refresh.
        for (int i = 0; i < limitActivityController.limitBuyDataList.Count; i++)
        {
            if (limitActivityController.limitBuyDataList[i] != null)
            {
                TimeManager.GetInstance().RemoveTime(limitActivityController.limitBuyDataList[i].time);
            }
        }

        limitActivityController.limitBuyDataList.Clear();

        byte count = 0;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            LimitBuyData limitBuyData = new LimitBuyData();
            
            // Each entry has an int32 id, a name string, an int16 value, an int32 of seconds
            // turned into a timer, a recharge type byte, and a byte count of rewards (type, ushort
            // id, int32 count).
            readBytes.ReadInt32(out limitBuyData.id);

            readBytes.ReadStringByInt16(out limitBuyData.name);

            readBytes.ReadInt16(out limitBuyData.proVaule);

            int time = 0;
            readBytes.ReadInt32(out time);
            limitBuyData.time = TimeManager.GetInstance().AddTime(time);

            readBytes.ReadByte(out limitBuyData.rechargeType);

            byte rewardCount = 0;
            readBytes.ReadByte(out rewardCount);
            limitBuyData.rewardList.Clear();

            for (int j = 0; j < rewardCount;j++)
            {
                RewardData data = new RewardData();

                readBytes.ReadByte(out data.rewardType);
                readBytes.ReadUInt16(out data.rewardId);
                readBytes.ReadInt32(out data.rewardCount);

                limitBuyData.rewardList.Add(data);
            }

            limitActivityController.limitBuyDataList.Add(limitBuyData);
        }

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //请求下一场限时购开始时间
    public void ApplyNextLimitBuyStartTime()
    {
        NetMsg.SendMsg(MsgType.MT_REQ_NEXT_LIMIT_BUY_START_TIME, null);
    }

    public void OnApplyNextLimitBuyStartTime(ByteBuffer readBytes)
    {
        int startTime = 0;
        readBytes.ReadInt32(out startTime);
        // The single int32 is handed to the controller unchanged.
        limitActivityController.SetApplyNextLimitBuyStartTime(startTime);
    }



    //限时礼包红点
    public void ApplyLimitActivityRedPoint()
    {
        NetMsg.SendMsg(MsgType.MT_REQ_LIMIT_ACTIVITY_REDPOINT, null);
    }

    public void OnApplyLimitActivityRedPoint(ByteBuffer readBytes)
    {
        byte level;
        readBytes.ReadByte(out level);
        // Only the value 1 turns the red point on; 0, 2 or any other byte turns it off.
        limitActivityController.isLimitActivityRedPoint = level == 1 ? true : false;	            

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

     //天蓬战船红点
    public void ApplyTiroRedPoint()
    {
        NetMsg.SendMsg(MsgType.MT_REQ_TIRO_REDPOINT, null);
    }

    public void OnApplyTiroRedPoint(ByteBuffer readBytes)
    {
        byte level;
        readBytes.ReadByte(out level);
        // Same rule as the limited activity red point: only 1 means shown.
        limitActivityController.isTiroRedPoint = level == 1 ? true : false;	            

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //请求充值
    public void BuyLimit(LimitBuyData data)
    {
        // Sends nothing through NetMsg and starts a recharge purchase instead. The id is passed as
        // its decimal string, so id 1203 becomes "1203".
        ChongZhiController.InitiatePurchase(data.rechargeType, data.id.ToString());
    }

    public void OnBuyLimit(ByteBuffer readBytes)
    {
        byte count = 0;
        readBytes.ReadByte(out count);
        List<RewardData> rewardList = new List<RewardData>();
        for (int i = 0; i < count;i++)
        {
            RewardData data = new RewardData();
            readBytes.ReadByte(out data.rewardType);
            readBytes.ReadUInt16(out data.rewardId);
            readBytes.ReadInt32(out data.rewardCount);
            rewardList.Add(data);
        }
        // Shows the granted rewards, then asks for the limit-buy data again, so the list and panel
        // refresh only when that later response arrives.
        TipManager.GetInstance().ShowAddItem(rewardList);
        ApplyLimitBuyData();
    }



    //----------------------------------------春节活动---------------------------------------
    //请求春节活动信息
    public void ApplyRefreshSpringFestival()
    {
        NetMsg.SendMsg(MsgType.MT_REQ_REFRUSH_SPRING_FESTIVAL, null);
    }

    public void OnApplyRefreshSpringFestival(ByteBuffer readBytes)
    {
        SpringManager springManager = SpringManager.Instance;
        List<SpringItemData> list = SpringManager.Instance.GetSpringItemDataList();
        list.Clear();
        // The row count is read straight into the manager. When it is 0 the festival type and rows
        // are absent from the wire, the list stays empty and only the panel refresh runs.
        readBytes.ReadByte(out springManager.row);       
        if (springManager.row != 0)
        {
            //春节活动类型
            readBytes.ReadByte(out springManager.festivalType);
            // The panel is told the festival type before any rows are read.
            LimitActivityPanel.GetInstance().IsFestival(springManager.festivalType);
            for (int i = 0; i < springManager.row; i++)
            {
                SpringItemData data = new SpringItemData();
                //兑换项ID
                readBytes.ReadInt32(out data.rowID);
                readBytes.ReadByte(out data.rowItemCount);

                for (int j = 0; j < data.rowItemCount; j++)
                {
                    RewardData rewardData = new RewardData();
                    //兑换项描述
                    readBytes.ReadByte(out rewardData.rewardType);
                    readBytes.ReadUInt16(out rewardData.rewardId);
                    short tempCount;
                    // Cost items send their count as int16 and widen it to int, unlike the int32
                    // counts elsewhere in this class.
                    readBytes.ReadInt16(out tempCount);
                    rewardData.rewardCount = tempCount;

                    data.GetRewardDataList().Add(rewardData);
                }
                //兑换类型
                readBytes.ReadByte(out data.rewardData.rewardType);
                //兑换项物品Id               
                readBytes.ReadUInt16(out data.rewardData.rewardId);
                //兑换项物品工数量
                readBytes.ReadInt32(out data.rewardData.rewardCount);
                //剩余可兑换次数
                readBytes.ReadInt16(out data.canExchangeCount);
                list.Add(data);
            }
        }

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //请求兑换
    public void ApplyExChangeSpringItem(SpringItemData data)
    {
        ByteBuffer writer = new ByteBuffer();

        writer.WriteInt32(data.rowID);

        NetMsg.SendMsg(MsgType.MT_REQ_EXCHANGE_SPRING_ITEM, writer);
    }

    public void OnApplyExChangeSpringItem(ByteBuffer readBytes)
    {
        List<SpringItemData> list = SpringManager.Instance.GetSpringItemDataList();
        int rowID;
        readBytes.ReadInt32(out rowID);      
        // A rowID of 0 means the exchange failed. Tip 31001 is shown and nothing more is read from
        // the buffer.
        if (rowID == 0)
        {
            TipManager.GetInstance().ShowTip(31001, null, null, null,null);
        }
        else
        {
            short currentExChangeCount;
            List<RewardData> rewardList = new List<RewardData>();

            RewardData rewardData = new RewardData();
            // The remaining count comes before the reward fields and is applied to every row with
            // this rowID.
            readBytes.ReadInt16(out currentExChangeCount);

            foreach (SpringItemData temp in list)
            {
                if (temp.rowID == rowID)
                {
                    temp.canExchangeCount = currentExChangeCount;
                }
            }
            //兑换类型
            readBytes.ReadByte(out rewardData.rewardType);
            //兑换项物品Id               
            readBytes.ReadUInt16(out rewardData.rewardId);
            //兑换项物品工数量
            readBytes.ReadInt32(out rewardData.rewardCount);

            rewardList.Add(rewardData);
        
            // Only the single received reward is shown; the row's cost items are not part of this
            // reply.
            TipManager.GetInstance().ShowAddItem(rewardList);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();     
    }
}
