/*
 * Debug test panel plus timer utilities. TestBtn holds text inputs whose values its public methods
 * parse to drive game controllers directly: adding items and ships, editing and running guides,
 * faking wins and reward popups, and sending hand-built network messages. ADDTime counts up, while
 * MyTime and MyTimeByDouble count down and fire a callback at zero. TimeManager owns lists of
 * these timers and advances them in FixedUpdate. On resume it subtracts the wall-clock gap
 * recorded between SetLastTime and ReStartAllTime, and it also offers static formatters that turn
 * second counts into clock-style and day-style strings.
 */
using System;
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System.Linq;
/// <summary>
/// Most methods parse UIInput text as int, short, byte or ushort. An empty or non-numeric field
/// throws FormatException, and an out-of-range value throws OverflowException, before anything is
/// sent.
/// </summary>
public class TestBtn : MonoBehaviour
{

    public GameObject obj;
    public UIInput btn2Id;
    public UIInput btn2Num;
    public UIInput btn3Id;
    public UIInput btn31Id;
    public UIInput btn6Id;
    public UIInput btn7Id;
    public UIInput btn9Id;
    public UIInput btn91Id;
    public UIInput btn10Id;
    public UIInput btn11Id;

    public UIInput btn12Id;

    public UIInput awardType;
    public UIInput awardTypeValue;

    public UIInput goods;
    public UIInput title;
    public UIInput context;
    public UIInput day;

    public UIInput IdText;
    public UIInput GuideText;
    public UIInput Guide2Text;
    public UIInput guideText2;
    public UIInput guideTex3;

    public UIInput MsgText;
    public UIInput moneyIndexInput;

    public UILabel testlabel;

    public UIInput numId;

    public UIInput GetId;
    public UIInput InputNum;

    public GameObject Btn_Hide, Btn_Show;
    
    /// <summary>
    /// Set in Start, so it stays null until this component's first Start has run, and a later
    /// instance overwrites it.
    /// </summary>
    public static TestBtn instance;
    private bool Ishow = false;


    void Start()
    {
        instance = this;
    }

    /// <summary>
    /// Page number that TestFight uses to pick a block of five warship ids.
    /// </summary>
    public int index = 0;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
        }
    }
    public void Show()
    {
        obj.SetActive(true);
    }
    public void Hide()
    {
        obj.SetActive(false);
    }
    public void Btn1()
    {
        GuideController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        // Marks every guide as finished at once through the guide controller.
        controller.FinishAll();

    }
    public void Btn2()
    {
        // Both values are parsed before AddItem is called, so a count above 255 throws and no item
        // is added.
        BackpackAction.GetInstance().AddItem(short.Parse(btn2Id.value), byte.Parse(btn2Num.value));
    }


    public void Btn3()
    {
        // btn3Id holds the ship id and btn31Id the repeat count; a count of zero or below sends
        // nothing.
        int warshipId = int.Parse(btn3Id.value);
        int count = int.Parse(btn31Id.value);

        // Each pass sends an add-ship message followed by a suit-ship message with the same id and
        // a byte 3. The id is cast to short, so values above 32767 wrap.
        for (int i = 0; i < count; i++)
        {
            byte level = 0;
            level = 10;
            Util.ByteBuffer buffer = new Util.ByteBuffer();
            buffer.WriteInt16((short)warshipId);
            GameClientNet.NetMsg.SendMsg((int)NetworkProtocal.Client_AddShip, buffer);

            Util.ByteBuffer sendbuffer = new Util.ByteBuffer();
            sendbuffer.WriteInt16((short)warshipId);
            sendbuffer.WriteByte(3);
            GameClientNet.NetMsg.SendMsg((int)NetworkProtocal.Client_SuitShip, sendbuffer);

        }

    }

    public void Btn6()
    {
        int warshipId = int.Parse(btn6Id.value);



        // Builds a buffer holding only the id as a 16-bit value and resets it before handing it to
        // NewGuanka; Btn7 does the same for NewScene.
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        buffer.WriteInt16((short)warshipId);
        buffer.Reset();
        GuankaAction.GetInstance().NewGuanka(buffer);
    }
    public void Btn7()
    {
        int warshipId = int.Parse(btn7Id.value);



        Util.ByteBuffer buffer = new Util.ByteBuffer();
        buffer.WriteInt16((short)warshipId);
        buffer.Reset();
        GuankaAction.GetInstance().NewScene(buffer);
    }


    public void Btn4()
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        // Sends three strings in this order: a fixed string, the current player's id as text, and
        // another fixed string.
        buffer.WriteStringByInt16("123");
        buffer.WriteStringByInt16(GameManager.GetInstance().GetPlayer().id.ToString());
        buffer.WriteStringByInt16("88");
        GameClientNet.NetMsg.SendMsg((int)NetworkProtocal.Client_SetHead, buffer);
    }


    public void Btn10()
    {
        int id = int.Parse(btn10Id.value);
        MilitaryRankController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController;
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        buffer.WriteInt32(id);
        controller.ApplyFight(id);
    }

    public void ADDShip()
    {
        WarshipController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        // Adds the typed warship through the local controller, then gives its unit collection its
        // default units.
        AbsWarship warship = controller.AddWarship(int.Parse(IdText.value));
        warship.GetUnitCollection().InitDefaultUnit();
    }

    public void LvUp()
    {
        StartCoroutine(LvUpAllShip());
    }

    /// <summary>
    /// Runs as a coroutine on this component, so it stops if this GameObject is disabled or
    /// destroyed. For each ship it requests a main gun level-up, waits 0.5 seconds, then finishes
    /// that level-up, so four ships take about two seconds.
    /// </summary>
    public IEnumerator LvUpAllShip()
    {
        WarshipController warshipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        List<AbsWarship> warshipList = warshipController.GetWarshipList(true);
        for (int i = 0; i < warshipList.Count; i++)
        {
            ShipHouseAction.GetInstance().ApplyLevelUp(warshipList[i].id, UnitType.MAINGUN, 0);
            yield return new WaitForSeconds(0.5f);
            ShipHouseAction.GetInstance().FinishLevelUp(warshipList[i].id, UnitType.MAINGUN, 1);
        }
    }

    public void Btn8()
    {




        // Two batches of 150 ids each, 8001 to 8150 and 8501 to 8650. Each id gets an add-ship and
        // a suit-ship message, 600 messages in all.
        for (int i = 0; i < 150; i++)
        {
            int shipId = 8001 + i;
            // 加船
            Util.ByteBuffer buffer = new Util.ByteBuffer();
            buffer.WriteInt16((short)shipId);
            GameClientNet.NetMsg.SendMsg((int)NetworkProtocal.Client_AddShip, buffer);

            Util.ByteBuffer buffer2 = new Util.ByteBuffer();
            buffer2.WriteInt16((short)shipId);
            buffer2.WriteByte(3);
            GameClientNet.NetMsg.SendMsg((int)NetworkProtocal.Client_SuitShip, buffer2);
        }

        for (int i = 0; i < 150; i++)
        {
            int shipId = 8501 + i;
            // 加船
            Util.ByteBuffer buffer = new Util.ByteBuffer();
            buffer.WriteInt16((short)shipId);
            GameClientNet.NetMsg.SendMsg((int)NetworkProtocal.Client_AddShip, buffer);

            Util.ByteBuffer buffer2 = new Util.ByteBuffer();
            buffer2.WriteInt16((short)shipId);
            buffer2.WriteByte(3);
            GameClientNet.NetMsg.SendMsg((int)NetworkProtocal.Client_SuitShip, buffer2);
        }


    }


    public void Btn9()
    {

        // btn91Id gives the repeat count and btn9Id the officer id, which is parsed again on each
        // pass. Each message carries the id as a 16-bit value followed by an Int32 zero.
        int count = int.Parse(btn91Id.value);

        for (int i = 0; i < count; i++)
        {
            int id = int.Parse(btn9Id.value);
            Util.ByteBuffer buffer = new Util.ByteBuffer();
            buffer.WriteInt16((short)id);
            buffer.WriteInt32(0);
            GameClientNet.NetMsg.SendMsg((int)NetworkProtocal.Client_OfficerAvatar, buffer);
        }

    }


    public void ChangeGuide()
    {
        // ChangeGuide and FinishOneGuide each edit one element of the guide data through
        // FillBitElementHelper, passing false here and true there. Each stores the result on the
        // controller and then sends the whole updated data through GuideAction.
        GuideController controller = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
        int change = int.Parse(GuideText.value);

        controller.SetGuideData(FillBitElementHelper.SetInt32Element(controller.GetGuideData(), change, false));
        GuideAction.GetInstance().SendGuidStep(controller.GetGuideData());
    }


    public void AddGuide()
    {
        GuideController controller = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
        // Enables guiding and appends the guide of the typed GuideType to Temp_GuideList.
        // StartGuide runs only the first entry, so it throws on an empty list unless AddGuide has
        // been called first.
        controller.CanGuide = true;
        var guideobj = controller.GetGuideFromType((GuideType)(int.Parse(guideText2.value)));

        controller.Temp_GuideList.Add(guideobj);
    }

    public void StartGuide()
    {
        GuideController controller = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
        controller.DoGuide(controller.Temp_GuideList[0].GetGuideType());

    }

    public void FinishOneGuide()
    {
        GuideController controller = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
        int change = int.Parse(Guide2Text.value);

        controller.SetGuideData(FillBitElementHelper.SetInt32Element(controller.GetGuideData(), change, true));
        GuideAction.GetInstance().SendGuidStep(controller.GetGuideData());
    }


    public void ToStep()
    {
        GuideController controller = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);

        // The step coroutine is started on GameManager, so it keeps running even if this test
        // panel is disabled.
        GameManager.GetInstance().StartCoroutine(controller.DoStep(int.Parse(guideTex3.value)));
    }

    public void OpenBox()
    {
        BackpackAction.GetInstance().AddItem(2072, 10);
    }

    public void NeedMoney()
    {
        int moneyIndex = int.Parse(moneyIndexInput.value);

        // The parsed index is cast to byte, so 256 becomes 0 and 300 becomes 44.
        ChongZhiController.BuyMoneySelf((byte)moneyIndex);
    }

    public void Roll()
    {
        ChatAction.GetInstance().ApplyRollMsg(MsgText.value);
    }



    public void Btn11()
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        // The message is a byte 1 followed by an unsigned 16-bit value, so a negative typed id
        // throws OverflowException before sending.
        buffer.WriteByte(1);
        buffer.WriteUInt16(ushort.Parse(btn11Id.value)); // 阵营ID
        GameClientNet.NetMsg.SendMsg((int)NetworkProtocal.Client_EnterCityBattle, buffer);
    }

    public void Btn12()
    {
        string path = btn12Id.value;
        // The download test coroutine runs on ResManager with the typed path as given.
        ResManager.GetInstance().StartCoroutine(ResManager.GetInstance().VersionDownTest(path));
    }


    public void Bao1()
    {

        Util.ByteBuffer bufferManger = new Util.ByteBuffer();





        bufferManger.WriteInt16(2);
        bufferManger.WriteInt16((short)NetworkProtocal.Client_AddShip); // 命令
        bufferManger.WriteByte(0); // isBoss
        bufferManger.WriteUInt16(8001); // 船编号
        bufferManger.WriteInt16(3);
        bufferManger.WriteInt16((short)NetworkProtocal.Client_SuitShip);
        bufferManger.WriteByte(0);
        bufferManger.WriteInt16(8001);
        bufferManger.WriteByte(3);

    }
    public void Bao2()
    {

        Util.ByteBuffer bufferManger = new Util.ByteBuffer();





        bufferManger.WriteInt16(2);
        bufferManger.WriteInt16((short)NetworkProtocal.Client_AddShip); // 命令
        bufferManger.WriteByte(0); // isBoss
        bufferManger.WriteUInt16(8001); // 船编号
        Util.ByteBuffer bufferManger2 = new Util.ByteBuffer();
        bufferManger.WriteInt16(3);
        bufferManger.WriteInt16((short)NetworkProtocal.Client_SuitShip);
        bufferManger2.WriteByte(0);
        bufferManger2.WriteInt16(8001);
        bufferManger2.WriteByte(3);

    }

    public void SetPos()
    {
        // Casts the current panel directly, so this throws InvalidCastException when the current
        // panel is not a WarCenterPanel. The panel is then repositioned to its own index.
        WarCenterPanel panel = (WarCenterPanel)PanelManager.GetInstance().GetCurrentPanel();
        panel.SetPosByIndex(panel.index);
    }

    public void TongCiGuanka()
    {

        GuankaController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        BattleController battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        // IsWin is set before GuankaEnd so the win flag is already in place when the end request
        // for the current map is made.
        battleController.IsWin = true;
        GuankaAction.GetInstance().GuankaEnd((short)controller.CurrentMapInfo.id, 3, 0);
    }


    public void Catch()
    {
        WarshipController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        // Looks up the warship with id 10210 and shows the catch tip for it.
        AbsWarship ws = controller.GetWarship(10210);
        TipManager.GetInstance().ShowAddCatchShipTip(ws);
    }

    public void CatchCap()
    {
        // Builds a captain reward by hand: it creates officer 6611 and adds it to the player's
        // officer list before the tip shows. It then hides this panel.
        RewardData rd = new RewardData();
        rd.rewardType = (byte)RewardType.CAPTAIN;
        OfficerHandler controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        Officer captain = controller.NewOfficer(10, 6611);
        rd.rewardId = 6611;
        rd.SetOfficer(captain);
        controller.GetOfficerList().Add(captain);
        TipManager.GetInstance().ShowCatchCapOrSailor(rd);
        gameObject.SetActive(false);
    }

    public void CatchSailor()
    {
        RewardData rd = new RewardData();
        rd.rewardType = (byte)RewardType.SAILOR;
        // Sailor reward with fixed ids, shown through the same catch tip as CatchCap.
        SailorData man = new SailorData();
        man.id = 1234;
        man.infoId = 8002;
        rd.SetSailor(man);
        rd.rewardId = 8002;
        TipManager.GetInstance().ShowCatchCapOrSailor(rd);
        gameObject.SetActive(false);
    }

    public void ChampionOpenBox()
    {
        ChampionGameController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController;
        // The reward list is cleared and refilled before the report panel is shown. It gets two
        // currencies of 10000 each and four props, the last three of the same kind.
        controller.rewardList.Clear();

        Currency jinbi = new Currency();
        jinbi.type = Currency.CURRENCY_TYPE.COLORMETAL;
        jinbi.restAmount = 10000;
        Currency zuanshi = new Currency();
        zuanshi.type = Currency.CURRENCY_TYPE.DIAMOND;
        zuanshi.restAmount = 10000;
        BackpackData ibox = BackpackDataFactory.CreatProp(2060);

        BackpackData boX = BackpackDataFactory.CreatProp(2058);
        BackpackData boX1 = BackpackDataFactory.CreatProp(2058);
        BackpackData boX2 = BackpackDataFactory.CreatProp(2058);

        controller.rewardList.Add(jinbi);
        controller.rewardList.Add(zuanshi);
        controller.rewardList.Add(ibox);

        controller.rewardList.Add(boX);
        controller.rewardList.Add(boX1);
        controller.rewardList.Add(boX2);

        PanelManager.GetInstance().ShowPanel(Config.ChampionGameReport2Panel, false, false);
    }


    public void WinForGuildGuank()
    {
        GuildGuankaController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController;
        BattleController battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        battleController.IsWin = true;
        // Every enemy ship's RestHp is set to zero in the controller's own list. That list is then
        // sent with the current stage id as the battle result.
        List<GuildGuankaShip> list = controller.EnemyShipList;
        for (int i = 0; i < list.Count; i++)
        {
            list[i].RestHp = 0;
        }
        GuildGuankaAction.GetInstance().ApplyEndBattle((short)controller.curGuankaData.id, list);
    }

    public void SetGuildGuankaPos()
    {
        GuildGuankaController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController;
        int id = int.Parse(numId.value);
        // Resets the State of the entry at the typed index to 0, then repositions the guild stage
        // panel.
        controller.GuankaList[id].State = 0;
        GuildGuankaPanel.GetInstance().SetPos();
    }

    public void TestFight()
    {
        short[] myIds = { 1, 2, 3, 4, 5 };
        int k = 0;
        List<int> nolimitWarship = WarshipPool.GetTable();
        // Fills five slots from positions index*5 to index*5+4 of WarshipPool's table, and slots
        // past the end repeat the last entry. With index 2 and 12 entries, ids come from positions
        // 10 and 11, and the last three slots repeat position 11.
        for (int i = index * 5; i < index * 5 + 5; i++)
        {
            if (i < nolimitWarship.Count)
            {
                myIds[k] = (short)nolimitWarship[i];
            }
            else
            {
                myIds[k] = (short)nolimitWarship[nolimitWarship.Count - 1];
            }
            k++;
        }
        FightDemoManger.GetInstance().MyShipIDs = myIds;
        // The same id array is assigned to both sides, so the two fleets match. Both sides use
        // captain 6002 in all five slots.
        FightDemoManger.GetInstance().EnemyShipIDs = myIds;
        FightDemoManger.GetInstance().MyCaptainIDs = new short[] { 6002, 6002, 6002, 6002, 6002 };
        FightDemoManger.GetInstance().EnemyCaptainIDs = new short[] { 6002, 6002, 6002, 6002, 6002 };
    }

    public void Vectory()
    {
        BattleController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        ShipHouseController shipHouseController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        // Only arena and military rank battles are ended as wins; any other battle mode does
        // nothing.
        if (controller.battleMode == BattleMode.ArenaFight)
        {
            ArenaController arenaController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
            arenaController.ApplyEndChallenge(true);
        }
        else if (controller.battleMode == BattleMode.MilitaryRank)
        {
            MilitaryRankController militaryController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController;
            militaryController.ApplyEndFight(true, false);
        }
    }
    public void GetNumID()
    {
        int num = int.Parse(numId.value);
        // Converts the typed number with FriendController.GetID, shows the result in GetId and
        // logs it.
        int Friend = FriendController.GetID(num);
        GetId.value = Friend.ToString();
        Debug.LogError("RealId-------" + Friend);
    }
    public void ReSetGuilder()
    {
        int num = int.Parse(numId.value);
        GuildAction.GetInstance().SetGuilder(num);
    }

    public void SaoDang()
    {
        BattleShipFactoryPanel panel = (BattleShipFactoryPanel)PanelManager.GetInstance().GetPanel(Config.BattleShipFactoryPanel);
        ShipFactoryController shipFactory = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController;
        List<FactoryFightResult> resultlist = new List<FactoryFightResult>();
        // Fakes two sweep results with FightTimes 1 and 2, each holding three rewards of id 2202.
        // They are stored on the ship factory controller before StartSaoDang is called on the
        // panel.
        for (int i = 0; i < 2; i++)
        {
            FactoryFightResult result = new FactoryFightResult();
            result.FightTimes = i + 1;
            for (int j = 0; j < 3; j++)
            {
                RewardData reward = new RewardData();
                reward.rewardId = 2202;
                result.AddReward(reward);
            }
            resultlist.Add(result);
        }
        shipFactory.ResultList = resultlist;
        panel.StartSaoDang();
    }

    public void AddBox()
    {
        List<RewardData> rewardList = new List<RewardData>();
        // Five identical rewards with type 1 and id 1, shown together in one add-item tip.
        for (int i = 0; i < 5; i++)
        {
            RewardData reward = new RewardData();
            reward.rewardType = 1;
            reward.rewardId = 1;
            rewardList.Add(reward);
        }
        TipManager.GetInstance().ShowAddItem(rewardList);
    }

    public void JoinToGuild()
    {
        string name = "asgggg";
        TipInfo info = TipPool.GetTipInfo(1644);
        // Replaces the wildcard in tip 1644 with a fixed name and shows the result as a floating
        // tip. The description is written back into the TipInfo that the pool returned.
        info.description = TipInfo.ReplaceWildcard(info.description, name);
        TipManager.GetInstance().ShowFloatTip(info.description);
    }
    public void GetFirst()
    {
        ActivityAction.GetInstance().GetRurchaseFristReward();
    }
    public void FbShare()
    {
        // Only the Facebook channel shares here; other channels do nothing.
        if (AccountControl.Channel == ChannelType.Android_FaceBook)
        {
            FaceBookSdk.ShareApp("battle ship", "Let's Fight together!");
        }
        else if (AccountControl.Channel == ChannelType.Android_VK)
        {
        }
    }

    public void FbInvite()
    {
        // Calls the Facebook invite directly, with no channel check.
        FaceBookSdk.Invite();
    }

    public void VkShare()
    {
    }


}

#region 辅助类

/// <summary>
/// Counts up without limit by the frame delta on each UpdateTime call. TimeManager makes that call
/// from FixedUpdate while the counter is in its list.
/// </summary>
public class ADDTime
{
    public float currentTime;//当前时间

    /// <summary>
    /// 更新方法
    /// </summary>
    public void UpdateTime()
    {
        currentTime += Time.deltaTime;
    }
 
}
public class MyTime
{
    /// <summary>
    /// 计时完成委托
    /// </summary>
    public delegate void OnFinish();

    public OnFinish onFinish;//完成回调
    public float currentTime;//当前时间
    public bool Stop;//停止计时
    /// <summary>
    /// Read only by TimeManager.SetTimeDiff; when false, the timer is not reduced by the time spent
    /// paused.
    /// </summary>
    public bool NeedMinus = true;
    /// <summary>
    /// 更新方法
    /// </summary>
    public virtual void UpdateTime()
    {
        // Counts down only while time is left and Stop is false. When the value crosses zero it is
        // clamped to 0, so onFinish fires once; for example, 0.05 left with a 0.02 step fires on
        // the third call.
        if (currentTime > 0 && !Stop)
        {
            currentTime -= Time.deltaTime;
            if (currentTime <= 0)
            {
                currentTime = 0;
                if (onFinish != null) { onFinish(); }
            }
        }
    }
}

/// <summary>
/// Counts down currentTimeByDouble instead of the float currentTime, with the same clamp-and-fire
/// rule.
/// </summary>
public class MyTimeByDouble:MyTime
{
    public double currentTimeByDouble;//当前时间
    /// <summary>
    /// 更新方法
    /// </summary>
    public override void UpdateTime()
    {
        if (currentTimeByDouble > 0 && !Stop)
        {
            currentTimeByDouble -= Time.deltaTime;
            if (currentTimeByDouble <= 0)
            {
                currentTimeByDouble = 0;
                if (onFinish != null) { onFinish(); }
            }
        }
    }
}

#endregion


/// <summary>
/// 时间管理器
/// </summary>
public class TimeManager : MonoBehaviour
{

    /// <summary>
    /// Holds both MyTime and MyTimeByDouble timers; the virtual UpdateTime makes each one run its
    /// own countdown.
    /// </summary>
    private List<MyTime> timeList = new List<MyTime>();//时间列表

    private List<MyTimeByDouble> timeListByDouble = new List<MyTimeByDouble>();//时间列表

    private List<ADDTime> AddtimeList = new List<ADDTime>();//一直计时列表

    /// <summary>
    /// Set in Start, so GetInstance returns null until then.
    /// </summary>
    private static TimeManager instance;

    public bool IsRecord = false;


    public static TimeManager GetInstance()
    {
        return instance;
    }

    void Start()
    {
        instance = this;
    }


    /// <summary>
    /// Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step, so timers advance by
    /// fixed ticks. Disabling the component through StopAllTime stops these calls.
    /// </summary>
    void FixedUpdate()//固定时间更新
    {
        foreach (MyTime entry in timeList)
        {
            entry.UpdateTime();
        }

        foreach (ADDTime entry in AddtimeList)
        {
            entry.UpdateTime();
        }
    }

    public MyTime AddTime(float time)//添加计时器,返回计时器
    {
        MyTime myTime = new MyTime();
        myTime.currentTime = time;
        timeList.Add(myTime);
        return myTime;
    }

    public MyTimeByDouble AddTimeByDouble(double time)//添加计时器,返回计时器
    {
        MyTimeByDouble myTimeByDouble = new MyTimeByDouble();
        myTimeByDouble.currentTimeByDouble = time;
        // Double timers go into the same list as float timers, so RemoveTime removes them too and
        // SetTimeDiff adjusts them.
        timeList.Add(myTimeByDouble);
        return myTimeByDouble;
    }

    public void RemoveTime(MyTime time)//删除计时器
    {
        timeList.Remove(time);
    }

    public ADDTime PushTime(float time)//添加计时器,返回计时器
    {
        ADDTime myTime = new ADDTime();
        myTime.currentTime = time;
        AddtimeList.Add(myTime);
        return myTime;
    }

    public void RemoveAddTime(ADDTime time)//删除计时器
    {
        AddtimeList.Remove(time);
    }

    public static string TimeToStringHourAndMin(int time)
    {
        string str = string.Empty;
        int hour = time / 3600;
        int min = (time % 3600) / 60;
        // Hours and minutes below 10 get a leading zero, so 3725 seconds gives hour 1 and minute
        // 2, "01:02". Hours above 99 print all their digits, and seconds are dropped.
        str = (hour > 9 ? hour.ToString() : "0" + hour) + ":" + (min > 9 ? min.ToString() : "0" + min);
        return str;
    }

    public static string TimeToString(int time)
    {
        string str = string.Empty;
        int hour = time / 3600;
        int min = (time % 3600) / 60;
        // Seconds are what is left after hours and minutes, so 3725 seconds gives "01:02:05".
        int sec = (time % 3600) % 60;
        str = (hour > 9 ? hour.ToString() : "0" + hour) + ":" + (min > 9 ? min.ToString() : "0" + min) + ":" + (sec > 9 ? sec.ToString() : "0" + sec); ;
        return str;
    }

    public static string TimeToDayString(int time, bool isdtime = true)
    {
        string str = string.Empty;
        // Days are whole 86400-second blocks, and under one day the HH:MM:SS form is returned
        // instead. For 90061 seconds (day 1, hour 1, minute 1, second 1), isdtime false gives "1d
        // 01:01:01". With isdtime true, the configured unit strings follow day, hour and minute,
        // and seconds are left out.
        int day = time / 3600 / 24;
        if (day == 0) {
            return TimeToString(time);
        }
        int hour = time / 3600 % 24;
        int min = (time % 3600) / 60;
        int sec = (time % 3600) % 60;
        if (isdtime)
        {
            str = day + Config.ConfigString[617] + hour + Config.ConfigString[618] + min + Config.ConfigString[619];
        }
        else {
            str = day + "d " + hour.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00"); 
        }
        return str; 
    }
    public static string TimeToChinese(int time)
    {
        string str = string.Empty;
        int hour = time / 3600;
        int min = (time % 3600) / 60;
        int sec = (time % 3600) % 60;
        // Same split as TimeToString, but with unit text after hours, minutes and seconds instead
        // of colons.
        str = (hour > 9 ? hour.ToString() : "0" + hour) + "小时" + (min > 9 ? min.ToString() : "0" + min) + "分" + (sec > 9 ? sec.ToString() : "0" + sec) + "秒";
        return str;
    }

    public static string TimeToHoursForChinese(int time)
    {
        string str = string.Empty;
        float realTime = (float)time;
        // Whole hours print without decimals and others with one decimal in the current culture's
        // format. For example, 7200 gives "2" and 5400 gives "1.5", each followed by config string
        // 627.
        if (time % 3600 == 0)
        {
            realTime = realTime / 3600;

            str = ((int)realTime).ToString() + Config.ConfigString[627];
        }
        else
        {
            realTime = realTime / 3600;
            str = realTime.ToString("0.0") + Config.ConfigString[627];
        }
        return str;
    }

    public static string TimeToStringMin(int time)
    {
        string str = string.Empty;
        // Hours are dropped, so 3725 seconds gives "02:05".
        int min = (time % 3600) / 60;
        int sec = (time % 3600) % 60;
        str = (min > 9 ? min.ToString() : "0" + min) + ":" + (sec > 9 ? sec.ToString() : "0" + sec);
        return str;
    }

    public static string ToStringDateAndTime(long tTime)
    {
        // Takes milliseconds since the Unix epoch and drops the sub-second part by integer
        // division. It then shifts the result by a fixed eight hours and cuts the four-digit year
        // to its last two digits, giving "yy-MM-dd HH:mm:ss".
        TimeSpan ttime = TimeSpan.FromSeconds(tTime / 1000);
        TimeSpan time8 = TimeSpan.FromHours(8);
        DateTime star = new DateTime(1970, 1, 1, 0, 0, 0);
        DateTime endtime = star.Add(ttime);
        endtime = endtime.Add(time8);
        string date = endtime.Year.ToString("D2").Substring(2) + "-" + endtime.Month.ToString("D2") + "-" + endtime.Day.ToString("D2") + " " + endtime.Hour.ToString("D2") + ":" + endtime.Minute.ToString("D2") + ":" + endtime.Second.ToString("D2") + "";
        return date;
    }

    public static string ToStringTime(int time)
    {
        string str = string.Empty;
        int hour = time / 3600;
        int min = (time % 3600) / 60;
        int sec = (time % 3600) % 60;
        str = (hour > 9 ? hour.ToString() : "0" + hour) + ":" + (min > 9 ? min.ToString() : "0" + min) + ":" + (sec > 9 ? sec.ToString() : "0" + sec);
        return str;
    }

    public static string GetNowDateFromDevice()
    {
        string date = string.Empty;
        // Uses local device time. The "yyy" pattern prints the full year for four-digit years,
        // followed by month, day, hour, minute and second with no separators.
        date = System.DateTime.Now.ToString("yyyMMddHHmmss");
        return date;
    }

    public DateTime LastTime;
    /// <summary>
    /// NowTime is set only in SetTimeDiff, so GetTimespanTime measures from the last SetLastTime
    /// call to the latest SetTimeDiff call.
    /// </summary>
    private DateTime NowTime;
    public float GetTimespanTime()
    {
        TimeSpan ts = NowTime - LastTime;
        return (float)ts.TotalSeconds;
    }


    public void ReStartAllTime()
    {
        // Resume path: call SetLastTime when pausing and ReStartAllTime when resuming. The gap is
        // applied to the countdowns before the component is enabled again and IsRecord is cleared.
        // ADDTime counters are left unchanged.
        SetTimeDiff();
        gameObject.GetComponent<TimeManager>().enabled = true;
        IsRecord = false;
    }

    public void StopAllTime()
    {
        gameObject.GetComponent<TimeManager>().enabled = false;
    }

    public void SetLastTime()
    {
        LastTime = System.DateTime.Now;
        IsRecord = true;
    }


    public void SetTimeDiff()
    {
        NowTime = System.DateTime.Now;
        float diffTime = GetTimespanTime();
        foreach(MyTime entry in timeList)
        {
            if(entry is MyTimeByDouble)
            {
                MyTimeByDouble temp = (MyTimeByDouble)entry;
                // Only countdowns with NeedMinus set and time left are reduced. One that reaches
                // zero is clamped and its onFinish fires here; for example, 30 seconds left and a
                // 45-second gap fires at once.
                if(temp.NeedMinus && temp.currentTimeByDouble>0)
                {
                    temp.currentTimeByDouble = temp.currentTimeByDouble - diffTime;
                    if (temp.currentTimeByDouble <= 0)
                    {
                        temp.currentTimeByDouble = 0;
                        if (temp.onFinish != null) { temp.onFinish(); }
                    }
                }
            }
            else
            {
                if(entry.NeedMinus && entry.currentTime>0)
                {
                    entry.currentTime = entry.currentTime - diffTime;
                    if (entry.currentTime <= 0)
                    {
                        entry.currentTime = 0;
                        if (entry.onFinish != null) { entry.onFinish(); }
                    }
                }
            }
        }
    }
}
