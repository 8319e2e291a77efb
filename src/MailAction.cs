/*
 * Sends mail requests to the server and parses mail replies into MailInfo objects for
 * MailController. ProcessMessage routes each incoming message id to one parser. Each parser reads
 * fields from the ByteBuffer in a fixed order, so any change in the wire layout must be mirrored
 * here field for field. Requests carry only a mail id or nothing. Results reach the UI through
 * MailController and, for claimed awards, through MailPanel directly.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;
using GameClientNet;
public class MailAction : IAction
{
	private static MailAction instance;
    /// <summary>
    /// Lazily created single shared instance; no other construction path exists in this class.
    /// </summary>
    public static MailAction GetInstance()
    {
        if (instance == null)
        {
            instance = new MailAction();
        }
        return instance;
    }
    MailController mailController
    {
        get
        {
            return (MailController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MAIL);
        }
    }
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 3002:
                OnApplyMail(readBytes);
                break;
            case 3004:
                OnReadMail(readBytes);
                break;
            case 3008:
                OnGetMailAward(readBytes);
                break;
            case 3010:
                OnNewMail(readBytes);
                break;
            case 3012:
                OnApplyDeleteMail(readBytes);
                break;
            default:
                // Any id not listed throws, so a new mail message needs a case here.
                throw new System.Exception("Not Find Receive Function,ID = " + msgId);
        }
    }
    #region 消息发送和响应

    #region ApplyMail

    public void ApplyMail()
    {
        NetMsg.SendMsg(3001, null);
    }

    /// <summary>
    /// Layout per mail: type byte, id int32, read flag byte, time int64, then a title string with a
    /// 16-bit length. Only summary fields are read, so isHaveAll stays false and opening the mail
    /// later asks for the full body.
    /// </summary>
    void OnApplyMail(ByteBuffer readBytes)
    {
        List<MailInfo> MailInfoList = new List<MailInfo>();
        byte count; readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            MailInfo mail = new MailInfo();
            readBytes.ReadByte(out mail.type);
            readBytes.ReadInt32(out mail.MailID);
            readBytes.ReadByte(out mail.ReadType);
            readBytes.ReadInt64(out mail.lTime);
            string _title = string.Empty;
            readBytes.ReadStringByInt16(out _title);
            mail.mailTitle.SetTip(_title);
            MailInfoList.Add(mail);
        }

        // The controller replaces its whole list with this one.
        mailController.OnApplyMail(MailInfoList);
    }

    #endregion

    #region ReadMail

    public void ReadMail(int id)
    {
        ByteBuffer bytes = new ByteBuffer();
        bytes.WriteInt32(id);
        NetMsg.SendMsg(3003, bytes);
    }

    public void OnReadMail(ByteBuffer readBytes)
    {
        MailInfo mail = new MailInfo();
        readBytes.ReadByte(out mail.type);
        readBytes.ReadInt32(out mail.MailID);
        readBytes.ReadByte(out mail.ReadType);
        readBytes.ReadInt64(out mail.lTime);
        string title = string.Empty;
        string text = string.Empty;
        readBytes.ReadStringByInt16(out title);
        readBytes.ReadStringByInt16(out text);
        mail.mailTitle.SetTip(title);
        mail.mailText.SetTip(text);
        // Marks the body and attachments as loaded, so MailPanel reopens this mail from memory
        // instead of sending ReadMail again.
        mail.isHaveAll = true;
        // Type 0 mails carry no attachment block; every other type does.
        if (mail.type != 0)
        {
            byte count;
            readBytes.ReadByte(out count);
            for (int i = 0; i < count; i++)
            {
                short itemType;
                readBytes.ReadInt16(out itemType);
                int num;readBytes.ReadInt32(out num);
                // Codes below 100 are currency types cast straight to the enum; 100 and above are
                // prop ids built through the factory. Example: code 3 with 500 becomes a currency
                // amount, while code 1203 with 500 becomes a prop stack of 500.
                if (itemType < 100)
                {
                    Currency tempC = new Currency();
                    tempC.type = (Currency.CURRENCY_TYPE)itemType;
                    tempC.restAmount = num;
                    mail.currencyList.Add(tempC);
                }
                else
                {
                    BackpackData temp = BackpackDataFactory.CreatProp(itemType);
                    temp.num = num;
                    mail.itemList.Add(temp);
                }
            }
            readBytes.ReadByte(out mail.isGetAward);
            // Only type 2, the Attack type in MailChannel, carries the battle fields, which are
            // read after the award flag.
            if (mail.type == 2)
            {
                readBytes.ReadByte(out mail.result);
                readBytes.ReadInt32(out mail.AtkID);
                readBytes.ReadStringByInt16(out mail.AtkName);
                readBytes.ReadInt32(out mail.atkFightPower);
                readBytes.ReadInt32(out mail.exploit);
            }
        }
        mailController.OnReadMail(mail);
    }

    #endregion

    #region GetMailAward
    public void GetMailAward(int id)
    {
        ByteBuffer bytes = new ByteBuffer();
        bytes.WriteInt32(id);
        NetMsg.SendMsg(3007, bytes);
    }

    public void OnGetMailAward(ByteBuffer readBytes)
    {
        int mailId;
        readBytes.ReadInt32(out mailId);
        // A reply for a mail no longer in the list is ignored.
        MailInfo mail = mailController.GetMail(mailId);
        if (mail != null)
        {
            mail.isGetAward = 1;
            mailController.RemoveMail(mail);
            MailPanel mailPanel = (MailPanel)PanelManager.GetInstance().GetPanel(Config.MailPanel);
            if (mailPanel != null)
            {
                // Clearing CheckMail before RetuenMailList makes the panel's Refresh take the list
                // branch.
                mailController.CheckMail = null;
                mailPanel.RetuenMailList();
            }
        }
    }
    #endregion

    #region ApplyNewMail

    public void OnNewMail(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        // Only the count is stored; MailController.newMail reports true while it is above zero.
        mailController.OnApplyNewMail(count);
    }
    #endregion

    #region 删除

    public void ApplyDeleteMail(int mailId)
    {
        ByteBuffer bytes = new ByteBuffer();
        bytes.WriteInt32(mailId);
        NetMsg.SendMsg(3011, bytes);
    }

    public void OnApplyDeleteMail(ByteBuffer readBytes)
    {
        int mailId = 0;
        readBytes.ReadInt32(out mailId);
        mailController.OnApplyDeleteMail(mailId);
    }

    public void ApplyGetRewardAll()
    {
        // Sends the claim-all request with no body.
        NetMsg.SendMsg(3013, null);
    }

    #endregion

    #endregion
}
