/*
 * Encodes sailor requests and decodes their replies over the game network. Apply methods write
 * fields into a Util.ByteBuffer in a fixed order and send it under a message id. ProcessMessage's
 * switch passes incoming messages to the On handlers, which must read fields in exactly the order
 * of the message layout. The handlers then pass results to SailorController, and some also use the
 * warship, ship house or activity controllers. GetInstance hands out a single instance, created on
 * first use. SailorAutoUpgradeData holds one entry of an auto-upgrade reply.
 */
using System.Collections.Generic;
/// <summary>
/// 船员处理
/// </summary>
public class SailorAction : IAction
{
    private static SailorAction instance = null;
    public static SailorAction GetInstance()
    {
        if (instance == null)
            instance = new SailorAction();
        return instance;
    }

    /// <summary>
    /// Each request id sent in this class is one below the id of its handler here:
    /// ApplyUpgradeSailor sends 5403, and case 5404 runs OnApplyUpgradeSailor. Ids with no case are
    /// ignored.
    /// </summary>
    public void ProcessMessage(ushort msgId, Util.ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 5402:
                {
                    OnApplyAllSailorList(readBytes);
                }
                break;
            case 5404:
                {
                    OnApplyUpgradeSailor(readBytes);
                }
                break;

            case 5406:
                {
                    OnApplyResetUpgradeInfo(readBytes);
                }
                break;
            case 5410:
                {
                    OnApplyChangeSailor(readBytes);
                }
                break;
            case 5412:
                {
                    OnApplyDismissalSailor(readBytes);
                }
                break;
            case 5414:
                {
                    OnApplyRemoveSailor(readBytes);
                }
                break;
            case 5416:
                {
                    OnRemoveAllSailors(readBytes);
                }
                break;
            case 5418:
                {
                    OnChangeCaptain(readBytes);
                }
                break;
            case 5422:
                {
                    RewardSailor(readBytes);
                }
                break;
            case 5424:
                {
                    OnApplyUpgradeSailorLv(readBytes);
                }
                break;
            case 5426:
                {
                    //删除战利品船员成功
                    OnApplyRemoveSailorReward(readBytes);
                }
                break;
            case 5428:
                {
                    //自动升级战船船员成功
                    OnApplyAutoUpdateSailors(readBytes);
                }
                break;
            default:
                break;
        }
    }

    #region 船员
    /// <summary>
    /// 申请获取所有船员列表
    /// </summary>
    public void ApplyAllSailorList()
    {
    }

    /// <summary>
    /// 获取所有船员
    /// </summary>
    public void OnApplyAllSailorList(Util.ByteBuffer readBytes)
    {
        // Layout: u16 count, then for each sailor an i32 id, a u16 infoId, a byte level, six u16
        // totals (atk, hpVolume, hit, dodge, crit, resistCrit) and a byte currentLv. A count of 0
        // passes an empty list.
        ushort count;
        List<SailorData> sailorDataList = new List<SailorData>();
        readBytes.ReadUInt16(out count);
        for (int i = 0; i < count; i++)
        {
            SailorData sailor = new SailorData();
            readBytes.ReadInt32(out sailor.id);
            readBytes.ReadUInt16(out sailor.infoId);
            readBytes.ReadByte(out sailor.level);
            readBytes.ReadUInt16(out sailor.totalUpgradeProperty.atk);
            readBytes.ReadUInt16(out sailor.totalUpgradeProperty.hpVolume);
            readBytes.ReadUInt16(out sailor.totalUpgradeProperty.hit);
            readBytes.ReadUInt16(out sailor.totalUpgradeProperty.dodge);
            readBytes.ReadUInt16(out sailor.totalUpgradeProperty.crit);
            readBytes.ReadUInt16(out sailor.totalUpgradeProperty.resistCrit);
            readBytes.ReadByte(out sailor.currentLv);
            sailorDataList.Add(sailor);
        }
        sailorController.OnApplyAllSailorList(sailorDataList);
    }

    /// <summary>
    /// 设置战舰船员
    /// </summary>
    /// <param name="newSailorId">New sailor identifier.</param>
    public void ApplyChangeSailor(byte sailorType, byte positionIndex, int newSailorId, ushort warshipId)
    {
        // The first three fields (u16 warship id, byte sailor type, byte position) share the
        // layout that OnApplyChangeSailor reads back, followed here by the i32 sailor id.
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        
        buffer.WriteUInt16(warshipId);//船只ID
        buffer.WriteByte(sailorType);//SailorType
        buffer.WriteByte(positionIndex); //战位ID
        buffer.WriteInt32(newSailorId);
        GameClientNet.NetMsg.SendMsg(5409, buffer);
    }

    /// <summary>
    /// 设置战舰船员  反馈消息2
    /// </summary>
    /// <param name="readByte">Read byte.</param>
    public void OnApplyChangeSailor(Util.ByteBuffer readByte)
    {
        ushort warshipId;
        byte sailorType, positionIndex;
        int sailorId, unSailorId;

        readByte.ReadUInt16(out warshipId);
        readByte.ReadByte(out sailorType);
        readByte.ReadByte(out positionIndex);
        readByte.ReadInt32(out sailorId); //撤离的船员ID
        readByte.ReadInt32(out unSailorId); //上升的船员ID
        // Passes both ids in the order they were read, followed by the warship id last.
        sailorController.OnApplyChangeSailor(sailorType, positionIndex, sailorId, unSailorId, warshipId);
    }

    /// <summary>
    /// 申请升级船员
    /// </summary>
    public void ApplyUpgradeSailor(int upgradeSailorId)
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        buffer.WriteInt32(upgradeSailorId);
        GameClientNet.NetMsg.SendMsg(5403, buffer);
    }

    /// <summary>
    /// 申请升级船员回复
    /// </summary>
    public void OnApplyUpgradeSailor(Util.ByteBuffer readBytes)
    {
        // Reads straight into the SailorData object held by the controller, so the sailor is
        // updated in place; the id must already be known to the controller.
        int sailorId;
        readBytes.ReadInt32(out sailorId);
        SailorData sailor = sailorController.GetSailorData(sailorId);
        readBytes.ReadUInt16(out sailor.infoId);
        readBytes.ReadByte(out sailor.level);
        // upgradeProperty receives this reply's six values, which are then passed to
        // AddUpgradeProp.
        readBytes.ReadUInt16(out sailor.upgradeProperty.atk);
        readBytes.ReadUInt16(out sailor.upgradeProperty.hpVolume);
        readBytes.ReadUInt16(out sailor.upgradeProperty.hit);
        readBytes.ReadUInt16(out sailor.upgradeProperty.dodge);
        readBytes.ReadUInt16(out sailor.upgradeProperty.crit);
        readBytes.ReadUInt16(out sailor.upgradeProperty.resistCrit);
        sailor.AddUpgradeProp(sailor.upgradeProperty);
        // A shipId of 0 marks a free sailor, so fight properties are recomputed only for the ship
        // the sailor serves on.
        if (sailor.shipId != 0)
        {
            warshipController.GetWarship(sailor.shipId).ReSetFightProperty();
        }
        sailorController.OnApplyUpgradeSailor();
    }

    /// <summary>
    /// 申请重置船员升级记录
    /// </summary>
    public void ApplyResetUpgradeInfo(int resetSailorId)
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        buffer.WriteInt32(resetSailorId);
        GameClientNet.NetMsg.SendMsg(5405, buffer);
    }

    /// <summary>
    /// 申请重置船员升级记录回复
    /// </summary>
    public void OnApplyResetUpgradeInfo(Util.ByteBuffer readBytes)
    {
        int sailorId;
        readBytes.ReadInt32(out sailorId);

        byte upgradeNum;
        SailorData sailor = sailorController.GetSailorData(sailorId);
        readBytes.ReadByte(out upgradeNum);
        // Reads upgradeNum records of six u16 values each and stores record i under key i + 1. For
        // example, upgradeNum 3 fills keys 1, 2 and 3.
        for (int i = 0; i < upgradeNum; i++)
        {
            SailorProperty upgradelevelInfo = new SailorProperty();
            readBytes.ReadUInt16(out upgradelevelInfo.atk);
            readBytes.ReadUInt16(out upgradelevelInfo.hpVolume);
            readBytes.ReadUInt16(out upgradelevelInfo.hit);
            readBytes.ReadUInt16(out upgradelevelInfo.dodge);
            readBytes.ReadUInt16(out upgradelevelInfo.crit);
            readBytes.ReadUInt16(out upgradelevelInfo.resistCrit);
            sailor.SetUpgradePropTable((byte)(i + 1), upgradelevelInfo);
        }
        sailorController.OnApplyResetUpgradeInfo();
    }

    /// <summary>
    /// 申请重置船员升级
    /// </summary>
    /// <param name="resetLevelList"></param>
    public void ApplyResetUpgrade(int resetSailorId, List<int> resetLevelList)
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        buffer.WriteInt32(resetSailorId);
        // The count and each level are written as single bytes, so both must fit in 0 to 255.
        buffer.WriteByte((byte)resetLevelList.Count);
        for (int i = 0; i < resetLevelList.Count; i++)
        {
            buffer.WriteByte((byte)resetLevelList[i]);
        }
        GameClientNet.NetMsg.SendMsg(5407, buffer);


    }

    /// <summary>
    /// 申请解雇船员
    /// </summary>
    public void ApplyDismissalSailor(List<SailorData> sailorDataList)
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        // Layout: u16 count, then one i32 id for each sailor, in list order.
        buffer.WriteUInt16((ushort)sailorDataList.Count);
        for (int i = 0; i < sailorDataList.Count; i++)
        {
            buffer.WriteInt32(sailorDataList[i].id);
        }
        GameClientNet.NetMsg.SendMsg(5411, buffer);
    }

    /// <summary>
    /// 回复申请解雇船员
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyDismissalSailor(Util.ByteBuffer readBytes)
    {
        // The reply lists the dismissed ids, then two i32 values, which are passed on unchanged as
        // userDt and userStone.
        ushort sailorCount;
        int userDt, userStone;
        List<int> sailorDataList = new List<int>();
        readBytes.ReadUInt16(out sailorCount);
        for (int i = 0; i < sailorCount; i++)
        {
            int sailorId = 0;
            readBytes.ReadInt32(out sailorId);
            sailorDataList.Add(sailorId);
        }
        readBytes.ReadInt32(out userDt);
        readBytes.ReadInt32(out userStone);
        sailorController.OnApplyDismissalSailor(sailorDataList, userDt, userStone);
    }

    /// <summary>
    /// 请求撤离船员
    /// </summary>
    /// <param name="sailorType"></param>
    /// <param name="positionIndex"></param>
    /// <param name="warshipId"></param>
    public void ApplyRemoveSailor(byte sailorType, byte positionIndex, ushort warshipId)
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        buffer.WriteUInt16(warshipId);
        buffer.WriteByte(sailorType);//SailorType
        buffer.WriteByte(positionIndex); //战位ID
        GameClientNet.NetMsg.SendMsg(5413, buffer);
    }

    /// <summary>
    /// 回复船员撤离
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyRemoveSailor(Util.ByteBuffer readBytes)
    {
        // Reads the same three fields that ApplyRemoveSailor writes, in the same order.
        ushort warshipId;
        readBytes.ReadUInt16(out warshipId);
        byte sailorType;
        readBytes.ReadByte(out sailorType);
        byte positionId;
        readBytes.ReadByte(out positionId);
        sailorController.OnApplyRemoveSailor(warshipId, sailorType, positionId);
    }

    public void OnRemoveAllSailors(Util.ByteBuffer readBytes)
    {
        // The reply carries only the warship id; SailorController handles clearing that ship's
        // sailors.
        ushort warshipId;
        readBytes.ReadUInt16(out warshipId);
        sailorController.OnRemoveAllSailors(warshipId);
    }

    /// <summary>
    /// 船员指挥官更换反馈
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnChangeCaptain(Util.ByteBuffer readBytes)
    {
        // Builds two temporary cabins, gunners first and then seamen. Each is read from a byte
        // count followed by pairs of a byte position and an i32 sailor id. Each position state and
        // its sailor are added together, so the two lists stay index-aligned.
        WarshipCabin warship1 = new WarshipCabin();
        WarshipCabin warship2 = new WarshipCabin();
        warship1.cabinType = SailorType.GUNNER;
        warship2.cabinType = SailorType.SEAMAN;

        ushort warshipId;
        readBytes.ReadUInt16(out warshipId);
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            byte pos;
            int id;
            readBytes.ReadByte(out pos);
            readBytes.ReadInt32(out id);

            SailorData sailor = sailorController.GetSailorData(id);
            warship1.AddPositionState(pos);
            warship1.AddSailor(sailor);
        }
        byte count2;
        readBytes.ReadByte(out count2);
        for (int i2 = 0; i2 < count2; i2++)
        {
            byte pos;
            int id;
            readBytes.ReadByte(out pos);
            readBytes.ReadInt32(out id);
            SailorData sailor = sailorController.GetSailorData(id);
            warship2.AddPositionState(pos);
            warship2.AddSailor(sailor);
        }
        sailorController.OnChangeCaptain(warshipId, warship1, warship2);
    }

    /// <summary>
    /// 原版升级船员等级
    /// </summary>
    public void ApplyUpgradeSailorLv(int sailorId, byte isDim)
    {
        // The isDim byte is sent unchanged after the sailor id.
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        buffer.WriteInt32(sailorId);
        buffer.WriteByte(isDim);

        GameClientNet.NetMsg.SendMsg(5423, buffer);
    }
    public void OnApplyUpgradeSailorLv(Util.ByteBuffer buffer)
    {
        int sailorId;
        buffer.ReadInt32(out sailorId);

        ushort infoId;
        buffer.ReadUInt16(out infoId);
        byte level;
        buffer.ReadByte(out level);

        // Passes true as the last argument; the auto-upgrade path in OnApplyAutoUpdateSailors
        // passes false for the same call.
        sailorController.OnApplyUpgradeSailorLv(sailorId, infoId, level, true);
    }

    public void RewardSailor(Util.ByteBuffer readBytes)
    {
        // Cast directly to ActivityController, unlike the as-casts used by this class's
        // properties.
        ActivityController activityController = (ActivityController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY);

        int sailorId;
        readBytes.ReadInt32(out sailorId);

        ushort sailorInfoId;
        readBytes.ReadUInt16(out sailorInfoId);

        // The new sailor gets only its id and infoId from this message before being added to the
        // controller.
        SailorData sailor = new SailorData();
        sailor.id = sailorId;
        sailor.infoId = sailorInfoId;
        sailorController.AddNewSailor(sailor);
        // The tip is skipped while the activity's IsPlayTurn is set, but Reward_Sailor is stored
        // either way.
        if (!activityController.IsPlayTurn)
        {
            TipManager.GetInstance().ShowAddSailorTip(sailor);
        }
        activityController.Reward_Sailor = sailor;
		//美服Crew call up 活动数据统计
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America && sailor.sailorInfo.quality >= 4) 
        {
            // Only for America-area accounts: quality 4 reports under the crewcardA tag and
            // quality 5 under crewcardS, which also adds tinyTypeId. Higher qualities pass the
            // outer check but match neither branch.
            if (sailor.sailorInfo.quality == 4)
            {
                DraviTraGameSDK.submitExtendData("crewcardA", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, sailor.infoId, 0, sailor.currentLv, 0, 0);
            }
            if (sailor.sailorInfo.quality == 5) 
            {
                DraviTraGameSDK.submitExtendData("crewcardS", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, sailor.infoId, 0, sailor.currentLv, sailor.sailorInfo.tinyTypeId, 0);
            }
        }
    }

	/// <summary>
	/// 请求移除战利品中的船员
	/// </summary>
    public void ApplyRemoveSailorReward(List<SailorData> removeSailorList)
	{
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        // Counts non-null entries first, because the count is written before the ids. Nulls are
        // then skipped, so the count matches the ids written.
        int validCount = 0;
        foreach (SailorData temp in removeSailorList)
        {
            if (temp != null)
                validCount++;
        }
        buffer.WriteUInt16((ushort)validCount);
        foreach (SailorData temp in removeSailorList)
        {
            if (temp != null)
            {
                buffer.WriteInt32(temp.id);
            }
        }
        GameClientNet.NetMsg.SendMsg(5425, buffer);
	}

    /// <summary>
    /// 自动升级战船船员
    /// </summary>
    public void ApplyAutoUpdateSailors(int shipId) 
    {
        // The ship id goes out as an i32 here, whereas the cabin requests above write warship ids
        // as u16.
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        buffer.WriteInt32(shipId);
        GameClientNet.NetMsg.SendMsg(5427, buffer);
    }

    /// <summary>
    /// 自动升级战船船员反馈
    /// </summary>
    public void OnApplyAutoUpdateSailors(Util.ByteBuffer readBytes) 
    {
        // Cleared first, so the list holds only this reply's entries. Each entry is i32 sailorId,
        // u16 infoId, bytes oldLv, currentLv and criticalNum, i32 upgradeCost, then byte
        // positionId.
        shipHouseController.sailorAutoUpgradeDataList.Clear();;
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            SailorAutoUpgradeData data = new SailorAutoUpgradeData();
            readBytes.ReadInt32(out data.sailorId);
            readBytes.ReadUInt16(out data.sailorInfoId);
            readBytes.ReadByte(out data.oldLv);
            readBytes.ReadByte(out data.currentLv);
            readBytes.ReadByte(out data.criticalNum);
            readBytes.ReadInt32(out data.upgradeCost);
            readBytes.ReadByte(out data.positionId);
            // Each sailor's level is updated in the controller before the entry is stored for
            // display.
            sailorController.OnApplyUpgradeSailorLv(data.sailorId,data.sailorInfoId,data.currentLv,false);
            shipHouseController.sailorAutoUpgradeDataList.Add(data);
        }
        // If the ship house panel is not available, the list is still filled and no display is
        // triggered.
        ShipHousePanel panel = PanelManager.GetInstance().GetPanel(Config.ShipHouse) as ShipHousePanel;
        //通知界面更新等级和经验
        if (panel != null)
        {
            panel.ShowAutoUpgradeSailorDetail();
        }
    }

    /// <summary>
    /// 请求移除战利品中的船员的反馈
    /// </summary>
	public void OnApplyRemoveSailorReward(Util.ByteBuffer readBytes)
	{
		// The reply is a single i32 sailor id.
		int sailorId = 0;
		readBytes.ReadInt32 (out sailorId);

		sailorController.OnApplyRemoveSailorReward (sailorId);
	}
    #endregion

    /// <summary>
    /// These properties look up their handlers from the player on each access, as in the UI
    /// classes.
    /// </summary>
    private SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }
    private WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }
    private GuideController guideController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        }
    }
    private ShipHouseController shipHouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }
}
/// <summary>
/// One sailor's result from an auto-upgrade reply, with fields in the order
/// OnApplyAutoUpdateSailors reads them.
/// </summary>
public class SailorAutoUpgradeData
{
    public int sailorId;
    public ushort sailorInfoId;
    public byte oldLv;
    public byte currentLv;
    public byte criticalNum;
    public int upgradeCost;
    public byte positionId;

    /// <summary>
    /// Looks the sailor up in the controller on each access, rather than storing a reference.
    /// </summary>
    public SailorData sailor { get { return sailorController.GetSailorData(sailorId); } }

    private SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }
}
