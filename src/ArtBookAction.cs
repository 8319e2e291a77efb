/*
 * Encodes art-book requests to the server and decodes its replies into calls on the player's
 * ArtBook handler. ProcessMessage routes each of the three reply ids to a reader. The reader pulls
 * fields from the ByteBuffer in a fixed order and hands the result to ArtBookController, which
 * updates lit state and calls RefrushCurrentPanel. Each outgoing request builds a fresh ByteBuffer
 * and sends it with the matching request id through NetMsg.
 */
using GameClientNet;
using System.Collections.Generic;
using UnityEngine;
using Util;

enum ArtBookMsgS2C : ushort
{
    ApplyLightArtBookListReturn = 7102,    //已点亮的图鉴ID
    ApplyLightArtBookReturn = 7104,
    ApplyAllLightArtBookListReturn = 7106, //查看战舰是否点亮  
    MAXID
}
enum ArtBookMsgC2S : ushort
{
    ApplyLightArtBookList = 7101, //激活图鉴
    ApplyLightArtBook = 7103,
    ApplyAllLightArtBookList = 7105, //激活图鉴 
    ApplyBuildShip = 7107,
}

public class ArtBookAction : IAction
{
    public static ArtBookAction instance;


    /// <summary>
    /// Creates the shared instance on the first call and returns that same instance on every later
    /// call.
    /// </summary>
    public static ArtBookAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ArtBookAction();
        }
        return instance;
    }

    /// <summary>
    /// Reply ids not listed here fall to the default case, and their buffer is left unread.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case (ushort)ArtBookMsgS2C.ApplyLightArtBookListReturn:
                OnApplyLightArtBookList(readBytes);
                break;
            case (ushort)ArtBookMsgS2C.ApplyLightArtBookReturn:
                OnApplyLightArtBook(readBytes);
                break;
            case (ushort)ArtBookMsgS2C.ApplyAllLightArtBookListReturn:
                OnApplyAllLightArtBookList(readBytes);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Resolved through GameManager on every access, so it follows the current player; the as-cast
    /// yields null if that handler is not an ArtBookController.
    /// </summary>
    private ArtBookController artBookController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ArtBook) as ArtBookController; }
    }

    /// <summary>
    /// 获取某类型图鉴列表
    /// </summary>
    /// <param name="bookTypeId"> 图鉴类型 </param>
    public void ApplyLightArtBookList(byte bookTypeId)
    {
        ByteBuffer byteBuffer = new ByteBuffer();
        byteBuffer.WriteByte(bookTypeId);
        NetMsg.SendMsg((ushort)ArtBookMsgC2S.ApplyLightArtBookList, byteBuffer);
    }
    
    /// <summary>
    /// 接收某类型图鉴列表
    /// </summary>
    public void OnApplyLightArtBookList(ByteBuffer readBytes)
    {
        // Reads a byte type, then a ushort count, then that many ushort ids, in this order; a
        // count of 2 reads two more ushorts.
        byte bookTypeId;
        ushort amount;
        List<ushort> idList = new List<ushort>();
        readBytes.ReadByte(out bookTypeId);
        readBytes.ReadUInt16(out amount);
        for (int i = 0; i < amount; ++i)
        {
            ushort infoId;
            readBytes.ReadUInt16(out infoId);
            idList.Add(infoId);
        }

        artBookController.OnApplyLightArtBookList(bookTypeId, idList);
    }

    /// <summary>
    /// 接收图鉴是否点亮
    /// </summary>
    public void OnApplyLightArtBook(ByteBuffer readBytes)
    {
        byte bookTypeId;
        readBytes.ReadByte(out bookTypeId);
        ushort artBookItemId;
        readBytes.ReadUInt16(out artBookItemId);
        artBookController.OnApplyLightArtBook(bookTypeId, artBookItemId);
    }

    /// <summary>
    /// 接收所有类型图鉴列表
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyAllLightArtBookList(ByteBuffer readBytes)
    {
        // The payload is a byte group count followed by groups laid out like the single-type
        // reply. Each group is forwarded separately, so the controller refreshes the panel once
        // per group.
        byte amount;
        readBytes.ReadByte(out amount);
        for (int j = 0; j < amount; j++)
        {
            byte bookTypeId;
            ushort itemAmount;
            List<ushort> idList = new List<ushort>();
            readBytes.ReadByte(out bookTypeId);
            readBytes.ReadUInt16(out itemAmount);
            for (int i = 0; i < itemAmount; ++i)
            {
                ushort infoId;
                readBytes.ReadUInt16(out infoId);
                idList.Add(infoId);
            }

            artBookController.OnApplyLightArtBookList(bookTypeId, idList);
        }
    }

    /// <summary>
    /// 图鉴直接造船
    /// </summary>
    /// <param name="id"> 战舰Id </param>
    /// <param name="UseDiamond"> 是否使用钻石 </param>
    public void ApplyBuildShip(short id, byte UseDiamond)
    {
        ByteBuffer byteBuffer = new ByteBuffer();
        // A constant leading byte of 1 precedes the ship id and the diamond flag.
        byteBuffer.WriteByte(1);
        byteBuffer.WriteInt16(id);
        byteBuffer.WriteByte(UseDiamond);
        NetMsg.SendMsg((ushort)ArtBookMsgC2S.ApplyBuildShip, byteBuffer);
    }
}
