/*
 * Handles the backpack side of the client's network protocol. ProcessMessage routes incoming
 * message ids to the On* handlers, which read fields from the ByteBuffer in a fixed order and
 * update controllers taken from the current player. The request methods write fields in a set
 * order and send them through NetMsg.SendMsg under their own ids. OnSpeedUpCard parses a
 * '$'-separated parameters string returned with the response to choose which countdown to
 * overwrite: blueprint, building, unit or research. It finishes that task once the countdown
 * reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Util;
using GameClientNet;

public class BackpackAction : IAction {

    /// <summary>
    /// Created by the first GetInstance call and reused by every later call.
    /// </summary>
    private static BackpackAction instance;

    private static Dictionary<string, int> akm;

    public BackpackAction() {

    }

    public static BackpackAction GetInstance()
    {
        if (instance == null)
        {
            instance = new BackpackAction();
        }
        return instance;
    }

    /// <summary>
    /// Looked up again on each access, so it always uses whatever player GameManager holds at that
    /// moment. The explicit cast throws InvalidCastException if the handler is not a
    /// BackpackController.
    /// </summary>
    private BackpackController backpackControler
    {
        get
        {
            Player p = GameManager.GetInstance().GetPlayer();
            return (BackpackController)p.GetHandler(HandlerType.Backpack);
        }
    }
    /// <summary>
    /// Ids not listed here fall to default and are ignored without reading the buffer.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 1702:
                OnApplyBackpack(readBytes);
                break;
            case 1704:
                OnUseItem(readBytes);
                break;
            case 1706:
                OnSellItem(readBytes);
                break;

            case 1708:
                OnComposeItem(readBytes);
                break;
            case 1712:
                OnSpeedUpCard(readBytes);
                break;
            case 1714:
                OnApplyBatchUseProp(readBytes);
                break;
            default:
                break;
        }
    }

    public void ApplyBackpack()
    {
    }

    public void OnApplyBackpack(ByteBuffer readBytes)
    {
        // Cleared first so the list holds only the server's snapshot rather than merging into
        // stale entries.
        backpackControler.DataList.Clear();
        ushort length;
        // The layout is a ushort entry count followed by that many (ushort type, ushort count)
        // pairs, so a count of 2 reads 2 + 2×4 = 10 bytes.
        readBytes.ReadUInt16(out length);
        for (int j = 0; j < length; j++)
        {
            ushort type;
            readBytes.ReadUInt16(out type);
            ushort count;
            readBytes.ReadUInt16(out count);

            BackpackData data = BackpackDataFactory.CreatProp(type);
            // Both fields have already been read when an unknown type is skipped, so the buffer
            // position stays aligned for the next pair.
            if (data != null)
            {
                data.id = type;
                data.num = count;
                backpackControler.DataList.Add(data);
            }
            else
            {
                Debug.LogError("Not Find Item = " + type);
            }
        }
    }

    public void UseItem(int id,int targetId=0)
    {
        ByteBuffer bb = new ByteBuffer();
        // The id is narrowed to 16 bits, so values above short.MaxValue wrap. targetId defaults to
        // 0 when the caller gives none.
        bb.WriteInt16((short)id);
        bb.WriteInt32(targetId);
        NetMsg.SendMsg(1703, bb);
    }
    public void ComposeItem(int id,byte isDim)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt16((short)id);
        bb.WriteByte(isDim);
        NetMsg.SendMsg(1707, bb);
    }
    public void OnComposeItem(ByteBuffer readBytes)
    {
        short id;
        readBytes.ReadInt16(out id);
        BackpackData backpackData = backpackControler.GetData(id);
        Debug.Log(backpackData.id);
    }
    public void OnUseItem(ByteBuffer readBytes)
    {
        short id;
        readBytes.ReadInt16(out id);
        // Each use response removes one item of the given id from the local backpack data.
        backpackControler.UseData(id, 1);
        PanelManager.GetInstance().RefrushCurrentPanel();
        // TipPay may have no live instance, so its item view is refreshed only when one exists.
        if (TipPay.GetInstance() != null)
        {
            TipPay.GetInstance().RefreshItem();
        }
    }
    public void SellItem(int id, int num)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt16((short)id);
        // Both id and num are narrowed to 16 bits before sending.
        bb.WriteInt16((short)num);
        NetMsg.SendMsg(1705, bb);
    }
    public void OnSellItem(ByteBuffer readBytes)
    {
        short id;
        readBytes.ReadInt16(out id);
        short count;
        readBytes.ReadInt16(out count);
        // The local count is reduced only when this response arrives, not when SellItem sends the
        // request.
        backpackControler.Sell(id, count);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 添加道具消息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="count"></param>
    public void AddItem(short id, byte count)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt16(id);
        buffer.WriteByte(count);
        NetMsg.SendMsg(1709,buffer);
    }

    /// <summary>
    /// 缩短时间卡使用请求
    /// </summary>
    /// <param name="id">当前卡片id</param>
    /// <param name="num">当前卡片的数量</param>
    /// <param name="parameters">参数</param>
    public void UseSpeedUpCard(int id, int num,string parameters) {
        ByteBuffer bf = new ByteBuffer();
        bf.WriteInt16((short)id); 
        bf.WriteInt16((short)num);
        // The same parameters string comes back in the response, where OnSpeedUpCard splits it to
        // find the target.
        bf.WriteStringByInt16(parameters);
        NetMsg.SendMsg(1711, bf);
    }

    /// <summary>
    /// 缩短时间卡使用响应
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnSpeedUpCard(ByteBuffer readBytes) {
        short id;
        readBytes.ReadInt16(out id);
        short numr;
        readBytes.ReadInt16(out numr);
        string parameters;
        readBytes.ReadStringByInt16(out parameters);
        int time;
        // The countdown value read here overwrites the matching timer's currentTime.
        readBytes.ReadInt32(out time);
        // The first part picks the target kind. For example, "2$15-3" splits into ["2", "15-3"]
        // and then into building id 15 and level 3, while "3$7-2-40" gives warship 7, unit type 2
        // and 40.
        string[] arr = parameters.Split('$');
        // A string without '$' matches no case and only the tip refresh below runs.
        if (arr.Length > 1)
        {
            switch (arr[0])
            {
                case "1":
                    // Every blueprint shares the controller's single Timecount. The parsed id
                    // selects which blueprint ship gets SendFinish when time runs out.
                    int id3 = int.Parse(arr[1]);
                    if (shipBluePrintsController.Timecount != null)
                    {
                        shipBluePrintsController.Timecount.currentTime = time;
                        // A remaining time of zero or less means the card covered the whole wait,
                        // so completion is requested and the tip is closed.
                        if (shipBluePrintsController.Timecount.currentTime <= 0)
                        {
                           shipBluePrintsController.GetBluePrintShip(id3).SendFinish();
                           if (TimeToDimTip.GetInstance() != null)
                           {
                               TimeToDimTip.GetInstance().OnClick();
                           }
                        }
                    }
                    break;

                case "2":
                    string[] arr1 = arr[1].Split('-');
                    if (arr1.Length > 1) {
                        int id2 = int.Parse(arr1[0]);
                        int level = int.Parse(arr1[1]);
                        // The building is looked up by the first number. Its timer is touched only
                        // if one is running.
                        Construction cd = buildingController.GetBuildingFromID(id2);
                        if (cd.time != null)
                        {
                            cd.time.currentTime = time;
                            if (cd.time.currentTime <= 0)
                            {
                                cd.SendFinishLevelUp();
                                if (TimeToDimTip.GetInstance() != null)
                                {
                                    TimeToDimTip.GetInstance().OnClick();
                                }
                            }
                        }
                    }
                    break;

                case "3":
                    string[] arr2 = arr[1].Split('-');
                    if (arr2.Length > 2) {
                        int warShipId = int.Parse(arr2[0]);
                        byte unitType = byte.Parse(arr2[1]);
                        int unitId = int.Parse(arr2[2]);
                        AbsWarship aw = warshipController.GetWarship(warShipId);
                        // The unit is taken from the warship's collection by the parsed type, with
                        // 1 as the second argument.
                        UnitDecorator unit= aw.GetUnitCollection().GetUnit((UnitType)unitType,1);
                        if (unit.GetLevelUpTime() != null)
                        {
                            unit.GetLevelUpTime().currentTime = time;
                            if (unit.GetLevelUpTime().currentTime <= 0) {
                                unit.SendFinishLevelUp();
                                if (TimeToDimTip.GetInstance() != null)
                                {
                                    TimeToDimTip.GetInstance().OnClick();
                                }
                            }
                        }
                    }
                    break;

                case "4":
                    string[] arr4 = arr[1].Split('-');
                    if (arr4.Length > 1) {
                        byte type = byte.Parse(arr4[0]);
                        int id4 = int.Parse(arr4[1]);
                        // The research project is found by type alone.
                        ProjectData pj = instituteController.GetProjectDataByType(type);
                        if (pj.surplusSecond != null)
                        {
                            pj.surplusSecond.currentTime = time;
                            if (pj.surplusSecond.currentTime <= 0)
                            {
                                pj.ApplyCompleteResearch();
                                if (TimeToDimTip.GetInstance() != null)
                                {
                                    TimeToDimTip.GetInstance().OnClick();
                                }
                            }
                        }
                    }
                    break;
            }
        }
        // Runs after any case, or when none matched, so the tip shows the new time even if nothing
        // finished.
        if (TimeToDimTip.GetInstance() != null)
        {
            TimeToDimTip.GetInstance().Refresh();
        }
    }

    /// <summary>
    /// These lookups use 'as', so a handler of another type yields null instead of throwing.
    /// </summary>
    private ShipBluePrintsController shipBluePrintsController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController;
        }
    }
    private ConstructionController buildingController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController; }
    }

    private WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    private InstituteController instituteController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController; }
    }

    /// <summary>
    /// 合并消耗道具
    /// </summary>
    /// <param name="num">数量</param>
    /// <param name="id">id</param>
    /// <param name="targetId">目标id</param>
    public void ApplyBatchUseProp(ushort num, ushort id,int targetId) {
        // The field order is num, id, targetId, unlike UseItem, which writes the id first.
        ByteBuffer bf = new ByteBuffer();
        bf.WriteUInt16(num);
        bf.WriteUInt16(id);
        bf.WriteInt32(targetId);
        NetMsg.SendMsg(1713, bf);
    }

    /// <summary>
    /// 合并消耗响应
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyBatchUseProp(ByteBuffer readBytes) {
        ushort num;
        readBytes.ReadUInt16(out num);
        ushort id;
        readBytes.ReadUInt16(out id);
        // Removes num items at once, where OnUseItem removes only one.
        backpackControler.UseData(id, num);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
