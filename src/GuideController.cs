/*
 * Per-player handler that owns the guide completion mask (guideData, one bit per GuideType value)
 * and the list of guide objects still to run. InitGuide builds guideList from the mask the server
 * sends. FinishGuide, FinishGuideOnServer and FinishGuideOnClient set bits locally, send the mask
 * through GuideAction, or both. Level and building triggers push guides onto Temp_GuideList and
 * raise CanGuide. The guide classes read and write guidestep, guidePanel, CurGuide and CanGuide
 * directly. ListeningActionForGuide advances the current guide when an awaited message id arrives.
 */
using System.Collections;
using System.Collections.Generic;
using GameClientNet;
using UnityEngine;

public class GuideController : IHandler
{
    private Player player;
    /// <summary>
    /// Raised by GuideAction after InitGuide finishes; IsEnd reports it.
    /// </summary>
    public bool initfinish = false;
    /// <summary>
    /// Id of the step being shown. AbsGuide.DoStep writes it before Judge runs, and the guide Judge
    /// methods branch on it.
    /// </summary>
    public int guidestep = 0;
    /// <summary>
    /// Created once by the first step that names a panel, then reused by every guide.
    /// </summary>
    public GameObject guidePanel;
    public AbsGuide CurGuide;
    private string tipString;
    public bool CanOpenNewPackage;
    public bool NeedWaiting = false;
    /// <summary>
    /// While set, ListeningActionForGuide advances the current guide only on a message whose id
    /// equals MsgID, then clears this flag.
    /// </summary>
    public bool NeedWaitingMsg = false;
    public int MsgID = 0;
    public GameObject SendBtn;
    /// <summary>
    /// Raised whenever a guide is queued in Temp_GuideList or a queued guide finishes on the
    /// client. Guides that start from a trigger, such as Arena, lower it.
    /// </summary>
    public bool CanGuide;
    private bool inGuide;
    /// <summary>
    /// Completion mask: bit i set means the GuideType with value i is finished.
    /// </summary>
    private int guideData;

    public string TipString
    {
        get { return tipString; }
        set { tipString = value; }
    }

    public void StopGuideToWait()
    {
        NeedWaiting = true;
    }

    public void ContinueGuide()
    {
        NeedWaiting = false;
    }

    public List<AbsGuide> guideList = new List<AbsGuide>();
    /// <summary>
    /// Guides triggered by reaching an unlock level or opening a building, waiting their turn.
    /// </summary>
    public List<AbsGuide> Temp_GuideList = new List<AbsGuide>();
    public bool CanGuideSailor = true;
    public bool FollowPos =true;

    public HandlerType GetHanderType()
    {
        return HandlerType.GUIDE;
    }

    /// <summary>
    /// Outside demo mode, the guide list is filled when GuideAction receives the completion mask
    /// and calls InitGuide. Demo mode adds only a GuideForUseSkill guide.
    /// </summary>
    public void Init(Player oPlayer)
    {
        player = oPlayer;
        if (!GameManager.GetInstance().IsDemo)
        {
            ApplyGuideList();
        }
        else
        {
            GuideForUseSkill guide = new GuideForUseSkill();
            guideList.Add(guide);
        }
    }

    public bool IsEnd()
    {
        return initfinish;
    }

    public void ApplyGuideList()
    {
        GuideAction.GetInstance().ApplyGuideList();
    }

    public void ClosedGuide()
    {

    }

    /// <summary>
    /// The short is widened to int and sent as the whole mask value.
    /// </summary>
    public void SendGuidStep(short data)
    {//发送引导进度
        GuideAction.GetInstance().SendGuidStep(data);
    }

    /// <summary>
    /// Number of bits of the Int32 mask that InitGuide and GetGuideQueue examine.
    /// </summary>
    private static byte GUIDE_COUNT = 32;

    public bool OpenSchool = true;

     public bool OpenUnit = true;

    public void InitGuide(int data)
    {
        // For each clear bit i from 0 to 31, a guide object is created only if the queue table has
        // an entry for i and the switch has a case for it. Example: data 0b101 skips types 0 and 2
        // and examines type 1. guideList is appended to and never cleared, so this is meant to run
        // once per controller.
        guideData = data;
        Dictionary <int,GuideQueueInfo> Queueinfos = GuidePool.GetAllQueueTable();
        for (int i = 0; i < GUIDE_COUNT; i++)
        {
            bool isFinish = FillBitElementHelper.CheckInt32Element(data, i);
            if (isFinish == false)
            {
                AbsGuide guide = null;
                if(Queueinfos.ContainsKey(i))
                {
                switch ((GuideType)i)
                {
                    case GuideType.Guanka:
                        guide = new GuideForGuanka();
                        break;
                    case GuideType.Mission:
                        guide = new GuideForMission();
                        break;
                    case GuideType.Mine:
                        guide = new GuideForMine();
                        break;
                    case GuideType.CaptainSchool:
                        guide = new GuideForCaptain();
                        break;
                    case GuideType.FightAgain1:
                        guide = new GuideForFightAgain1();
                        break;
                    case GuideType.FightAgain2:
                        guide = new GuideForFightAgain2();
                        break;
                    case GuideType.FightAgain3:
                        guide = new GuideForFightAgain3();
                        break;
                    case GuideType.FightAgain4:
                        guide = new GuideForFightAgain4();
                        break;
                    case GuideType.BluePrints:
                        guide = new GuideForBluePrints();
                        break;
                    case GuideType.UseSkill2:
                        guide = new GuideForUseSkill2();
                        break;
                    case GuideType.Friend:
                        guide = new GuideForFriend();
                        break;
                    case GuideType.Guild:
                        guide = new GuideForGuild();
                        break;
                    case GuideType.Medal:
                        guide = new GuideForMedal();
                        break;
                    case GuideType.Shop:
                        guide = new GuideForShop();
                        break;
                    case GuideType.Mine_Steel:
                        guide = new GuideForMineSteel();
                        break;
                    case GuideType.CaptianSkill:
                        guide = new GuideForCaptainSkill();
                        break;
                    case GuideType.ClimbingTower:
                        guide = new GuideForClimingTower();
                        break;
                    case GuideType.Institute:
                        guide = new GuideForInstitute();
                        break;
                    case GuideType.Sailor:
                        guide = new GuideForSailor();
                        break;
                    case GuideType.ShipHouse:
                        guide = new GuideForShipHouse();
                        break;
                    case GuideType.Arena:
                        guide = new GuideForArena();
                        break;
                    case GuideType.WarshipReform:
                        guide = new GuideForWarshipReform();                       
                        break;
                    case GuideType.Factory:
                        guide = new GuideForFactory();
                        break;
                    case GuideType.FightAgain5:
                        guide = new GuideForFightAgain5();
                        break;
                    case GuideType.CaptainPromotion:
                        guide = new GuideForCaptainPromation();
                        break;
                    case GuideType.GeneralSoulShop:
                        guide = new GuideForSoulShop();
                        break;
                        case GuideType.MilitaryRank:
                        guide = new GuideForMilitaryRank();
                        break;
                        case GuideType.ResourceCaptain:
                        guide = new GuideForResourceCaptain();
                        break;
                        case GuideType.ResourceBuilding:
                        guide = new GuideForResourceBuilding();
                        break;
                        case GuideType.ResourceShip:
                        guide = new GuideForResourceShip();
                        break;
                        case GuideType.CaptainRank:
                        guide = new GuideForCaptainRank();
                        break;
                    default:
                        break;
                }
                }
                else
                {
                    // A clear bit with no queue entry is set so the type counts as finished. It is
                    // set only in the local mask and reaches the server with the next mask sent.
                    guideData = FillBitElementHelper.SetInt32Element(guideData, i, true);
                }

                if (guide != null)
                {
                    guideList.Add(guide);
                }
            }
        }

        // Sends a one-time SDK event in the America area once the map list holds more than 7
        // entries. A PlayerPrefs flag keyed by player id makes it fire once per player on a
        // device.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            int LastArena = PlayerPrefs.GetInt("DoGuideSendFB" + player.id);
            if (LastArena == 0&&guankaController.MapList.Count>7 )
            {
                DraviTraGameSDK.toSendFBEventsList(2, 0);
                PlayerPrefs.SetInt("DoGuideSendFB" + player.id, 1);
            }
        }

    }

    /// <summary>
    /// Starts every guide of this type that is in guideList. AbsGuide.DoGuide sets CurGuide again
    /// if the type matches.
    /// </summary>
    public void DoGuide(GuideType type)
    {
        foreach (var guide in guideList)
        {
            if (guide.GetGuideType() == type)
            {
                CurGuide = guide;
                guide.DoGuide(type);
            }
        }
    }

    /// <summary>
    /// Marks the type finished, removes the first matching guide and sends the full mask. The break
    /// is needed because removing from guideList inside foreach would make the next iteration
    /// throw.
    /// </summary>
    public void FinishGuide(GuideType type)
    {
        guideData = FillBitElementHelper.SetInt32Element(guideData, (int)type, true);
        foreach (var guide in guideList)
        {
            if (guide.GetGuideType() == type)
            {
                guideList.Remove(guide);
                break;
            }
        }
        GuideAction.GetInstance().SendGuidStep(guideData);
    }

    /// <summary>
    /// Sends a copy of the mask with this bit set but leaves guideData unchanged. IsFinishGuide
    /// therefore still reports false, and the guide keeps running locally until FinishGuideOnClient
    /// or FinishGuide sets the bit.
    /// </summary>
    public void FinishGuideOnServer(GuideType type)
    {
        int temp = guideData;
        temp = FillBitElementHelper.SetInt32Element(temp, (int)type, true);
        GuideAction.GetInstance().SendGuidStep(temp);
    }

    /// <summary>
    /// Local-only counterpart: drops the guide from guideList and sets its bit without sending
    /// anything. The server learns of it with the next mask sent.
    /// </summary>
    public void FinishGuideOnClient(GuideType type)
    { 
        for (int i = 0; i < guideList.Count; i++)
        {
            if (guideList[i].GetGuideType() == type)
            {
                guideList.Remove(guideList[i]);
            }
        }
        guideData = FillBitElementHelper.SetInt32Element(guideData, (int)type, true);
        
    }

    /// <summary>
    /// Sets every one of the 32 bits, empties guideList and sends the result.
    /// </summary>
    public void FinishAll()
    {
        for (int i = 0; i < 32; i++)
        {
            guideData = FillBitElementHelper.SetInt32Element(guideData, i, true);
        }
        guideList.Clear();
        GuideAction.GetInstance().SendGuidStep(guideData);
    }

    public bool IsFinishGuide(GuideType type)
    {
        return FillBitElementHelper.CheckInt32Element(guideData, (int)type);
    }

    /// <summary>
    /// Get next queue
    /// </summary>
    /// <returns></returns>
    public AbsGuide GetGuideQueue()
    {
        // CheckPlayer may first mark the early guides finished. The walk then starts at queue 0
        // and follows nextGuide past finished queues. It returns the guide object of the first
        // unfinished queue, or null when a finished queue has nextGuide 0. Example: if queue 0 is
        // finished with nextGuide 7 and queue 7 is unfinished, the result is the type-7 guide.
        CheckPlayer();
        Dictionary<int, bool> guidequeueisfinish = new Dictionary<int, bool>();
        for (int i = 0; i < GUIDE_COUNT; i++)
        {
            bool isFinished = FillBitElementHelper.CheckInt32Element(guideData, i);
            guidequeueisfinish.Add(i, isFinished);
        }
        bool hasfind = false;
        int curGuideType = 0;
        AbsGuide nextguide = null;
        while (!hasfind)
        {
            GuideQueueInfo guideInfo = GuidePool.GetQueueInfo(curGuideType);
            // Queue ids must lie in 0..31, the keys filled above.
            if (guidequeueisfinish[guideInfo.id])
            {//finished
                if (guideInfo.nextGuide != 0)
                {
                    curGuideType = guideInfo.nextGuide;
                }
                else
                {//there is no next guide
                    hasfind = true;
                    nextguide = null;
                }
            }
            else
            {
                hasfind = true;
                // May be null, with an error logged, if no guide object of that type is in
                // guideList.
                nextguide = GetGuideFromType((GuideType)guideInfo.id);
            }
        }
        return nextguide;
    }

    public AbsGuide GetGuideFromType(GuideType type)
    {
        for (int i = 0; i < guideList.Count; i++)
        {
            if (guideList[i].GetGuideType() == type)
            {
                return guideList[i];
            }
        }
        Debug.LogError("Guidelist can't find type with++" + type);
        return null;
    }


    public GuideType GetGuideType(int step)
    {
        // Step ids carry their guide in the hundreds: 3601 / 100 = 36 gives Arena, and 1802 gives
        // 18, CaptainSchool. The byte cast keeps only the low 8 bits of the quotient. Both 15 and
        // 39 map to CaptianSkill, and any unlisted prefix logs an error and returns Medal.
        byte type = (byte)(step / 100);
        switch (type)
        {
            case 10:
                return GuideType.Guanka;
            case 12:
                return GuideType.Mine;
            case 13:
                return GuideType.Mission;
            case 14:
                return GuideType.FightAgain1;
            case 15:
                return GuideType.CaptianSkill;
            case 16:
                return GuideType.FightAgain2;
            case 17:
                return GuideType.BluePrints;
            case 18:
                return GuideType.CaptainSchool;
            case 19:
                return GuideType.ShipHouse;
            case 20:
                return GuideType.Factory;
            case 21:
                return GuideType.GeneralSoulShop;
            case 22:
                return GuideType.CaptainPromotion;
            case 23:
                return GuideType.UseSkill2;
            case 24:
                return GuideType.MilitaryRank;
            case 25:
                return GuideType.ResourceShip;
            case 26:
                return GuideType.ResourceBuilding;
            case 27:
                return GuideType.ResourceCaptain;
            case 28:
                return GuideType.Medal;
            case 29:
                return GuideType.WarshipReform;
            case 30:
                return GuideType.UseSkill;
            case 32:
                return GuideType.Mine_Steel;
            case 33:
                return GuideType.CaptainRank;
            case 36:
                return GuideType.Arena;
            case 37:
                return GuideType.ClimbingTower;
            case 38:
                return GuideType.Institute;
            case 39:
                return GuideType.CaptianSkill;
            case 40:
                return GuideType.Sailor;
            case 41:
                return GuideType.Shop;
            case 42:
                return GuideType.Friend;
            case 43:
                return GuideType.Guild;
            case 52:
                return GuideType.FightAgain3;
            case 53:
                return GuideType.FightAgain4;
            case 54:
                return GuideType.FightAgain5;
            default:
                Debug.LogError("Can't find this step GuideType");
                return GuideType.Medal;
        }
    }

    public IEnumerator DoStep(int step)
    {
        GuideType type = GetGuideType(step);
        bool IsFind = false;
        // Each guide of the step's type runs the step in turn. The next one starts only after the
        // previous coroutine ends.
        for (int i = 0; i < guideList.Count; i++)
        {
            if (guideList[i].GetGuideType() == type)
            {
                IsFind = true;
                yield return GameManager.GetInstance().StartCoroutine(guideList[i].DoStep((ushort)step));
            }
        }
        if (!IsFind)
        {
            Debug.LogError("Can't find guide with step++" + step);
        }
    }

    public int GetGuideData()
    {
        return guideData;
    }
    public void SetGuideData(int t_data)
    {
        guideData = t_data;
    }
    public bool CheckPlayer()
    {
        // Triggers when the player is level 5 or higher or the map list holds more than 7 entries.
        // It then sets bits 0 and 3 through 12 and sends the mask. In the America and Russian
        // areas a PlayerPrefs flag keyed by player id limits this to once per player on a device.
        // Elsewhere it repeats on every call while the FightAgain5 bit is clear. Returns whether
        // the threshold was met, whether or not anything changed.
        GuankaController gController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        if (player.level >= 5|| gController.MapList.Count > 7)
        {
            if (AccountControl.GetInstance().GetAreaType() == AreaType.America || AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
            {
                int islearned = PlayerPrefs.GetInt("FirstGuideState" + player.id);
                if(islearned == 0)
                {
                    guideData = FillBitElementHelper.SetInt32Element(guideData, 0, true);
                    guideData = FillBitElementHelper.SetInt32Element(guideData, 7, true);
                    guideData = FillBitElementHelper.SetInt32Element(guideData, 4, true);
                    guideData = FillBitElementHelper.SetInt32Element(guideData, 8, true);
                    guideData = FillBitElementHelper.SetInt32Element(guideData, 6, true);
                    guideData = FillBitElementHelper.SetInt32Element(guideData, 5, true);
                    guideData = FillBitElementHelper.SetInt32Element(guideData, 10, true);
                    guideData = FillBitElementHelper.SetInt32Element(guideData, 9, true);
                    guideData = FillBitElementHelper.SetInt32Element(guideData, 11, true);
                    guideData = FillBitElementHelper.SetInt32Element(guideData, 12, true);
                    guideData = FillBitElementHelper.SetInt32Element(guideData, 3, true);
                    GuideAction.GetInstance().SendGuidStep(guideData);
                    PlayerPrefs.SetInt("FirstGuideState" + player.id, 1);
                }
            }
            else
            {
            if (!IsFinishGuide(GuideType.FightAgain5))
            {
                guideData = FillBitElementHelper.SetInt32Element(guideData, 0, true);
                guideData = FillBitElementHelper.SetInt32Element(guideData, 7, true);
                guideData = FillBitElementHelper.SetInt32Element(guideData, 4, true);
                guideData = FillBitElementHelper.SetInt32Element(guideData, 8, true);
                guideData = FillBitElementHelper.SetInt32Element(guideData, 6, true);
                guideData = FillBitElementHelper.SetInt32Element(guideData, 5, true);
                guideData = FillBitElementHelper.SetInt32Element(guideData, 10, true);
                guideData = FillBitElementHelper.SetInt32Element(guideData, 9, true);
                guideData = FillBitElementHelper.SetInt32Element(guideData, 11, true);
                guideData = FillBitElementHelper.SetInt32Element(guideData, 12, true);
                guideData = FillBitElementHelper.SetInt32Element(guideData, 3, true);
                GuideAction.GetInstance().SendGuidStep(guideData);
            }
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Reports the current guide to the server. The FightAgain guides are also finished locally
    /// right away, which removes them from guideList.
    /// </summary>
    public void FinishCurGuideOnServer()
    {
        if (CurGuide!=null)
        {
            FinishGuideOnServer(CurGuide.GetGuideType());
            if(CurGuide is GuideForFightAgain1 || CurGuide is GuideForFightAgain2
                || CurGuide is GuideForFightAgain3 || CurGuide is GuideForFightAgain4 || CurGuide is GuideForFightAgain5)
            {
                FinishGuideOnClient(CurGuide.GetGuideType());
            }
        }
    }

    /// <summary>
    /// Opening a GOLDMINE, FIGHTHOUSE, GRADUATESCHOOL or SHOP building queues the matching guide
    /// and raises CanGuide. Other building types change nothing.
    /// </summary>
    public void OpenBuildingDoGuide(int id)
    {
        ConstructionController buildController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;
        Construction construction = buildController.GetBuildingFromID(id);
        if (construction.getBuildingType() == BuildingType.GOLDMINE)
        {
            CanGuide = true;
            AbsGuide tempguide = null;
            tempguide = GetGuideFromType(GuideType.Mine);
            Temp_GuideList.Add(tempguide);
        }
        else if (construction.getBuildingType() == BuildingType.FIGHTHOUSE)
        {
            CanGuide = true;
            AbsGuide tempguide = null;
            tempguide = GetGuideFromType(GuideType.Arena);
            Temp_GuideList.Add(tempguide);
        }
        else if (construction.getBuildingType() == BuildingType.GRADUATESCHOOL)
        {
            CanGuide = true;
            AbsGuide tempguide = null;
            tempguide = GetGuideFromType(GuideType.Institute);
            Temp_GuideList.Add(tempguide);
        }
        else if (construction.getBuildingType() == BuildingType.SHOP)
        {
            CanGuide = true;
            AbsGuide tempguide = null;
            tempguide = GetGuideFromType(GuideType.Shop);
            Temp_GuideList.Add(tempguide);
        }
    }



    //Judge function open , to do guide
    //
    public void JudgeGuide()
    {

        // Each unfinished level-gated guide is queued when the player's level equals its unlock
        // level from the pool tables. The test is equality, not at-least. If open info 20 had lv
        // 15, ClimbingTower would be queued at level 15 but not at 16. Several guides can be
        // queued in one call, in the order of this method.
        bool IsFinish1 = IsFinishGuide(GuideType.ClimbingTower);
        if (!IsFinish1)
        {
            ConstructionOpenInfo ty = ConstructionPool.GetOpenInfo(20);
            if (player.level == ty.lv)
            {
                CanGuide = true;
                Temp_GuideList.Add(GetGuideFromType(GuideType.ClimbingTower));
            }
        }


        bool IsFinish1_2 = IsFinishGuide(GuideType.Factory);
        if (!IsFinish1_2)
        {
            ConstructionOpenInfo ty = ConstructionPool.GetOpenInfo(22);
            if (player.level == ty.lv)
            {
                CanGuide = true;
                Temp_GuideList.Add(GetGuideFromType(GuideType.Factory));
            }
        }

        bool IsFinish2 = IsFinishGuide(GuideType.GeneralSoulShop);
        if (!IsFinish2)
        {
            ConstructionOpenInfo ty = ConstructionPool.GetOpenInfo(25);
            if (player.level == ty.lv)
            {
                CanGuide = true;
                Temp_GuideList.Add(GetGuideFromType(GuideType.GeneralSoulShop));
            }
        }
        //首次晋升引导
        bool IsFinish3 = IsFinishGuide(GuideType.CaptainPromotion);
        if (!IsFinish3)
        {
            ConstructionOpenInfo ty = ConstructionPool.GetOpenInfo(24);
            if (player.level == ty.lv)
            {

                CanGuide = true;
                Temp_GuideList.Add(GetGuideFromType(GuideType.CaptainPromotion));
            }
        }
        //首次军衔引导
        bool IsFinish4 = IsFinishGuide(GuideType.MilitaryRank);
        if (!IsFinish4)
        {
            ConstructionOpenInfo ty = ConstructionPool.GetOpenInfo(21);
            if (player.level == ty.lv)
            {
                CanGuide = true;
                Temp_GuideList.Add(GetGuideFromType(GuideType.MilitaryRank));
            }
        }
          // The Sailor unlock level comes from sailor open info 1. The two resource guides below
          // use the first entry of resource guanka types 1 and 3.
          if (player.level == SailorPool.GetOpenInfo(1).needCaptainLv && !IsFinishGuide(GuideType.Sailor))
        {
            CanGuide = true;
            Temp_GuideList.Add(GetGuideFromType(GuideType.Sailor));
        }
        if (!IsFinishGuide(GuideType.ResourceBuilding))
        {
            ResourceGuankaInfo info = ResourceGuankaPool.GetInfoForType(1)[0];
            if (player.level == info.needLv)
            {
                CanGuide = true;
                Temp_GuideList.Add(GetGuideFromType(GuideType.ResourceBuilding));
            }
        }
        if (!IsFinishGuide(GuideType.ResourceCaptain))
        {
            ResourceGuankaInfo info = ResourceGuankaPool.GetInfoForType(3)[0];
            if (player.level == info.needLv)
            {
                CanGuide = true;
                Temp_GuideList.Add(GetGuideFromType(GuideType.ResourceCaptain));
            }
        }
        if (!IsFinishGuide(GuideType.Guild))
        {
            ConstructionOpenInfo ty = ConstructionPool.GetOpenInfo(29);
            if (player.level == ty.lv)
            {
                CanGuide = true;
                Temp_GuideList.Add(GetGuideFromType(GuideType.Guild));
            }
        }
        if (!IsFinishGuide(GuideType.Friend))
        {
            ConstructionOpenInfo ty = ConstructionPool.GetOpenInfo(28);
            if (player.level == ty.lv)
            {
                CanGuide = true;
                Temp_GuideList.Add(GetGuideFromType(GuideType.Friend));
            }
        }
        if (!IsFinishGuide(GuideType.Medal))
        {
            ConstructionOpenInfo ty = ConstructionPool.GetOpenInfo(30);
            if (player.level == ty.lv)
            {
                CanGuide = true;
                Temp_GuideList.Add(GetGuideFromType(GuideType.Medal));
            }
        }
        if (!IsFinishGuide(GuideType.WarshipReform))
        {
            ConstructionOpenInfo ty = ConstructionPool.GetOpenInfo(31);
            if (player.level == ty.lv)
            {
                CanGuide = true;
                Temp_GuideList.Add(GetGuideFromType(GuideType.WarshipReform));
            }
        }

        if (!IsFinishGuide(GuideType.CaptainRank))
        {
            ConstructionOpenInfo ty = ConstructionPool.GetOpenInfo(26);
            if (player.level == ty.lv)
            {
                CanGuide = true;
                Temp_GuideList.Add(GetGuideFromType(GuideType.CaptainRank));
            }
        }
    }
    /// <summary>
    /// Returns true for any state, as CheckBuilding does for any building.
    /// </summary>
    public bool CheckUnitOpen()
    {
        return true;
    }

    public bool CheckBuilding(Construction building)
    {
        return true;
    }

    /// <summary>
    /// Fetched from the current player on each access.
    /// </summary>
    GuankaController  guankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController; }
    }

    public void OpenNewPlayerPackage()
    {
        BackpackController backPack = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        // Shows the gifts that GuideAction.OnApplyGuideBox stored.
        TipManager.GetInstance().ShowAddItemTip(backPack.NewPlayer_Package);

        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            // This SDK event uses a PlayerPrefs key without a player id and a threshold of at
            // least 6 maps. It is therefore tracked per device, not per player.
            int LastLogin = PlayerPrefs.GetInt("DoGuideSendFB");
            if (LastLogin == 0 && guankaController.MapList.Count >= 6)
            {
                DraviTraGameSDK.toSendFBEventsList(2, 0);
                PlayerPrefs.SetInt("DoGuideSendFB" , 1);
            }
        }
    }

    public void ListeningActionForGuide(int MsgId)
    {
        // Only the awaited message id, while NeedWaitingMsg is set, has any effect. The current
        // guide advances a step, the highlight ring stops following its target, and the wait is
        // cleared. Every other call returns without change.
        if (NeedWaitingMsg == true && MsgId == MsgID)
        {
            if (CurGuide != null)
            {
                CurGuide.DoNextStep();
            }
                if (GuidePanel.instance.Ring.GetComponent<UIFollowTarget>())
                {
                    GuidePanel.instance.Ring.GetComponent<UIFollowTarget>().enabled = false;
                }
            if (SendBtn.GetComponent<UIEventListener>() != null)
            {
                // Unity's SendMessage asks the guide panel to run its DestroyImmediate handler
                // with the send button's UIEventListener.
                GuidePanel.instance.SendMessage("DestroyImmediate", SendBtn.GetComponent<UIEventListener>());
            }
            NeedWaitingMsg = false;
        }
        else
        {
            return;
        }
    }

}
