/*
 * Handles the client side of the activity-reward feature. ProcessMessage routes incoming messages
 * 8202, 8204 and 8206 to handlers that parse the byte buffer and write the results into the
 * ActiveRrewardController fetched from the current player. ApplyActiveRreward and
 * ApplyBoxActiveRreward send requests 8201 and 8203. The full-list handler rebuilds both the task
 * list and the box list and stores the total activity value, the box handler updates matching
 * boxes in place, and the red-dot handler only stores a flag. The first two handlers refresh the
 * current panel after writing, so the UI reads the controller state they just replaced.
 */
using UnityEngine;

public class ActiveRrewardAction : IAction
{
    /// <summary>
    /// Looked up from the player on every access instead of being cached, so it follows whichever
    /// player GameManager currently holds; the explicit cast throws if the registered handler is of
    /// another type.
    /// </summary>
    public static ActiveRrewardController activerrewardController
    {
        get
        {
            return (ActiveRrewardController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ActiveRreward);
        }
    }

    public void ProcessMessage(ushort msgId, Util.ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 8202:
                OnApplyActiveRreward(readBytes);
                break;

            case 8204:
                OnApplyBoxActiveRreward(readBytes);
                break;

            case 8206:
                OnApplyActiveIsShowPoint(readBytes);
                break;
            // Unknown ids are logged and their buffer is left unread.
            default:
                Debug.LogError("未定义的消息");
                break;
        }
    }

    private static ActiveRrewardAction instance;

    /// <summary>
    /// Created on the first call and the same object is returned afterwards.
    /// </summary>
    public static ActiveRrewardAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ActiveRrewardAction();
        }
        return instance;
    }

    public void ApplyActiveRreward()
    {
        // The request has no body.
        GameClientNet.NetMsg.SendMsg(8201, null);
    }

    /// <summary>
    /// Reads, in order: a ushort task count; then per task a ushort id, a finish byte, an int32
    /// current value and a level byte (8 bytes each); then a byte box count; then per box a byte
    /// id, an int32 required value and a claimed byte (6 bytes each); then an int32 total. For
    /// example, 2 tasks and 3 boxes make 2 + 16 + 1 + 18 + 4 = 41 bytes.
    /// </summary>
    public void OnApplyActiveRreward(Util.ByteBuffer curbyte)
    {
        ushort activeid = 0;
        curbyte.ReadUInt16(out activeid);

       // Function states are read once before the loop and used by the filter inside it.
       FunctionShieldState tongShangstate = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.TongShang);
       FunctionShieldState chongbangstate = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ChimpionGame);
       FunctionShieldState resourceGuankastate = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ResourceGuanka_Captain);
       FunctionShieldState jungongrankstate = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.MilitaryRank);

        // Both lists are cleared and rebuilt, so this message replaces earlier data instead of
        // merging with it.
        activerrewardController.activeDateAllList.Clear();
        for (int i = 0; i < activeid; i++)
        {
            ActiveRrewardDateInfo activerrewardinfo = new ActiveRrewardDateInfo();
            ushort infoid = 0;
            curbyte.ReadUInt16(out infoid);
            activerrewardinfo.InfoId = infoid;

            byte isfinish = 0;
            curbyte.ReadByte(out isfinish);
            activerrewardinfo.IsFinish = isfinish;

            int nowValues = 0;
            curbyte.ReadInt32(out nowValues);
            activerrewardinfo.NowValues = nowValues;

            byte isLevelOk = 0;
            curbyte.ReadByte(out isLevelOk);
            activerrewardinfo.isLevelOk = isLevelOk;

            //临时控制
            if ((infoid == 17 && tongShangstate != FunctionShieldState.Open) || (infoid == 11 && chongbangstate != FunctionShieldState.Open) ||
                (infoid == 4 && resourceGuankastate != FunctionShieldState.Open) || (infoid == 3 && jungongrankstate != FunctionShieldState.Open))
            {
                // Every field of the entry is read before this check, so a skipped task (id 17,
                // 11, 4 or 3 while its function is not Open) still consumes its 8 bytes and the
                // next entry stays aligned.
                continue;
            }
            activerrewardController.activeDateAllList.Add(activerrewardinfo);
            // Order comes from ActiveRrewardDateInfo's own comparison; sorting inside the loop
            // leaves the list ordered after each add.
            activerrewardController.activeDateAllList.Sort();

        }

        byte activeLength = 0;
        curbyte.ReadByte(out activeLength);
        // The box count is a single byte, so at most 255 boxes can arrive.
        activerrewardController.activeboxList.Clear();
        for (int i = 0; i < activeLength; i++)
        {
            ActiveRrewardBoxInfo activerrewardBoxinfo = new ActiveRrewardBoxInfo();

            byte id = 0;
            curbyte.ReadByte(out id);
            activerrewardBoxinfo.id = id;

            int needLivenessValue = 0;
            curbyte.ReadInt32(out needLivenessValue);
            activerrewardBoxinfo.needLivenessValue = needLivenessValue;


            byte isGetRreward = 0;
            curbyte.ReadByte(out isGetRreward);
            activerrewardBoxinfo.isGetRreward = isGetRreward;

           activerrewardController.activeboxList.Add(activerrewardBoxinfo);
        
        }

        // The total is read last, after both lists; box claimability and the box items compare
        // against this value.
        int curallactiveValue = 0;
        curbyte.ReadInt32(out curallactiveValue);
        activerrewardController.curAllActiveValue = curallactiveValue;

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// The body is the single box id byte.
    /// </summary>
    public void ApplyBoxActiveRreward(byte id)
    {
        Util.ByteBuffer buff = new Util.ByteBuffer();
        buff.WriteByte(id);
        GameClientNet.NetMsg.SendMsg(8203, buff);
    }

    /// <summary>
    /// Reads a box id byte and a claimed byte. Every box with that id gets the new flag, clears the
    /// controller's red-dot flag and shows its configured reward items. An id that matches no box
    /// changes nothing, but the panel is still refreshed.
    /// </summary>
    public void OnApplyBoxActiveRreward(Util.ByteBuffer curbyte)
    {
        byte curId = 0;
        curbyte.ReadByte(out curId);
        byte curGetReward = 0;
        curbyte.ReadByte(out curGetReward);

        for (int i = 0; i < activerrewardController.activeboxList.Count; i++)
        {
            if (curId == activerrewardController.activeboxList[i].id)
            {
                activerrewardController.activeboxList[i].isGetRreward = curGetReward;
                activerrewardController.isShowPoint = 0;
                TipManager.GetInstance().ShowAddItem(activerrewardController.activeboxList[i].curactiverrewardBoxDateinfo.rewardData);
            }
        }

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Only stores the flag; unlike the other two handlers it does not refresh the current panel.
    /// </summary>
    public void OnApplyActiveIsShowPoint(Util.ByteBuffer curbyte)
    {
        byte curIsshowpoint = 0;
        curbyte.ReadByte(out curIsshowpoint);

        activerrewardController.isShowPoint = curIsshowpoint;
    }

}
