/*
 * Decodes warship server messages by ID and rebuilds the client-side state they describe.
 * ProcessMessage routes 4002 to the player's own fleet list, 4004 to post-battle durability
 * updates and 4006 to a single enemy ship. Every reader pulls fields from a ByteBuffer in a fixed
 * order, so each must consume exactly what the message carries or all later fields shift.
 * Own-fleet parsing refills WarshipController's list, links captains, sailors, units and ship
 * souls, and ends with a spell-buff refresh. For enemies, ships are built outside the fleet list,
 * and OnApplyEnemyPlayer fills a separate Player made by CreateFightPlayer with the opponent's
 * research, guild, art book and medal data.
 */
using System;
using System.Collections.Generic;
using Util;
using UnityEngine;

public class WarshipAction : IAction
{
	
	/// <summary>
	/// Created on the first GetInstance call and shared by every caller afterwards.
	/// </summary>
	private static WarshipAction instance;
	
	/// <summary>
	/// Resolved again from the current player on every read, so it follows a player swap; the
	/// as-cast yields null if the registered handler is of another type.
	/// </summary>
	private SailorController sailorController {
		get{ return GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.Sailor) as SailorController;}
	}
	
	private WarshipController warshipController {
		get{ return GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.WARSHIP) as WarshipController;}
	}	

       private ShipHouseController shipHouseController
        {
            // Unlike the as-casts beside it, this direct cast throws InvalidCastException if the
            // handler is not a ShipHouseController.
            get { return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse); }
        }
        private CrossNationUnionWarController crossNationUnionWarController
        {
            get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController; }
        }
	
	public WarshipAction ()
	{
	}

        public static WarshipAction GetInstance()
        {
            if (instance == null)
            {
                instance = new WarshipAction();
            }
            return instance;
        }
	
	/// <summary>
	/// Any ID other than 4002, 4004 and 4006 raises an exception, so a new message ID needs its own
	/// case here.
	/// </summary>
	public void ProcessMessage(ushort msgId, ByteBuffer buffer){
		switch (msgId) {
		case 4002:
			OnApplyShipList (buffer);
			break;
                case 4004:
                    OnReportBattle(buffer);
                    break;
                case 4006:
                    OnApplyEnemyShipData(buffer);
                    break;

		default:
			throw new Exception("Not Find Receive Function,ID = "+msgId);
		}
	}
	
	/// <summary>
	/// Acts only in test mode, where it runs the list parser with a null buffer so that hard-coded
	/// ships are built locally; outside test mode it returns without doing anything.
	/// </summary>
	public void ApplyShipList ()
        {
                if (GameManager.GetInstance().IsTest)
            {
                OnApplyShipList(null);
            }
      }

        /// <summary>
        /// Both paths begin by emptying the fleet and end by resetting the ship house, setting the
        /// controller's init flag and refreshing spell buffs; the buffer is read only outside test
        /// mode.
        /// </summary>
        private void OnApplyShipList(ByteBuffer buffer)
        {
            Player p = GameManager.GetInstance().GetPlayer();
            WarshipController warshipController = (WarshipController)p.GetHandler(HandlerType.WARSHIP);
            // GetWarshipList(true) hands back the controller's own list rather than a copy, so
            // this clears the stored fleet before it is rebuilt.
            warshipController.GetWarshipList(true).Clear();
            if (GameManager.GetInstance().IsTest)
            {
                // The three arrays are read in parallel by index, and typeids.Length bounds both
                // loops, so all three must have the same length.
                short[] typeids = { 10003, 10004, 10007, 10010 };
                short[] ids = { 6001, 6002, 6003, 6003 };
                short[] skills = { 1430, 1001, 1001, 1001 };
                int id = 0;
                byte skillCount = 0;
                short skillId = 0;
                byte skillStar = 0;
                byte skillOpen = 0;
                OfficerHandler offHandler = p.GetHandler(HandlerType.Officer) as OfficerHandler;
                for (int i = 0; i < typeids.Length; i++)
                {
                    id = ids[i];
                    // Each test officer gets exactly one skill, taken from skills at the same
                    // index.
                    skillCount = 1;
                    Officer o = offHandler.NewOfficer(i, id);
                    for (int j = 0; j < skillCount; j++)
                    {
                        skillId = skills[i];
                        if (skillId != 0)
                        {
                            skillStar = 1;
                            skillOpen = 1;
                        }
                        o.AddReceiveSpellInList(skillId, skillOpen, 1);
                    }
                    // The second loop pairs ship i with GetOfficerList()[i], which lines up only
                    // if the officer list was empty before this loop.
                    offHandler.GetOfficerList().Add(o);
                }
                for (int i = 0; i < typeids.Length; i++)
                {
                    short typeId = typeids[i];
                    AbsWarship warship = warshipController.AddWarship(typeId);
                    Officer officer = offHandler.GetOfficerList()[i];
                    warship.SetCaptain(officer);
                }
            }
            else
            {
                byte shipCount;
                // Layout per ship: type u16, captain id i32, durability u16, unit block, gunner
                // cabin, seaman cabin, reform id i32, soul block; two count bytes follow after the
                // last ship.
                buffer.ReadByte(out shipCount);
                for (int k = 0; k < shipCount; k++)
                {
                    ushort typeId;
                    buffer.ReadUInt16(out typeId);
                    AbsWarship warship = warshipController.AddWarship(typeId);
                    int cId;
                    buffer.ReadInt32(out cId);
                    ushort durability;
                    buffer.ReadUInt16(out durability);
                    warship.SetDurability(durability);

                    byte unitCount;
                    buffer.ReadByte(out unitCount);

                    List<UnitTimeCountData> unitListOfLevelup = new List<UnitTimeCountData>();
                    List<UnitTimeCountData> unitListOfRepair = new List<UnitTimeCountData>();

                    for (int m = 0; m < unitCount; m++)
                    {
                        byte t;
                        buffer.ReadByte(out t);
                        byte Id;
                        buffer.ReadByte(out Id);
                        byte state;
                        buffer.ReadByte(out state);
                        int timeBegin;
                        buffer.ReadInt32(out timeBegin);
                        ushort unitInfoId;
                        buffer.ReadUInt16(out unitInfoId);
                        // The starting HP is the unit info's full hpVolume; the message carries no
                        // HP value.
                        int currentHp = (int)UnitPool.GetUnitInfo(unitInfoId).myselfFightPropertyTable.hpVolume;

                        warship.GetUnitCollection().InitUnit((UnitType)t, unitInfoId, Id, (UnitState)state, currentHp);

                        // The unit is fetched back after InitUnit; null means the collection has
                        // no unit with this type and ID, and only that case is logged.
                        UnitDecorator unitTemp = warship.GetUnitCollection().GetUnit((UnitType)t, Id);


                        if (unitTemp != null)
                        {
                            // A positive start time restarts the level-up timer for this unit
                            // type; zero or negative means nothing is upgrading.
                            if (timeBegin > 0)
                            {
                                warship.GetUnitCollection().StartLevelUp((UnitType)t, timeBegin);
                            }
                        }
                        else
                        {
                            Debug.LogError("can't fin UnitId: " + Id + ",Type: " + t);
                        }
                        if (state == (byte)UnitState.LEVELING)
                        {
                            UnitTimeCountData data = new UnitTimeCountData();
                            data.unit = unitTemp;
                            unitListOfLevelup.Add(data);
                        }
                        else if (state == (byte)UnitState.REPAIR)
                        {
                            UnitTimeCountData data = new UnitTimeCountData();
                            data.unit = unitTemp;
                            unitListOfRepair.Add(data);
                        }
                    }
                    // The officer handler of the current player is looked up once per ship.
                    OfficerHandler captainOfficerHander = (OfficerHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer);

                    // Captain id 0 means no captain. An id the officer handler cannot find also
                    // leaves the ship without one. A found officer is linked both ways: ship to
                    // captain and captain.ship back to the ship.
                    if (cId != 0)
                    {
                        Officer captainOfficer = captainOfficerHander.GetOfficer(cId);
                        if (captainOfficer != null)
                        {
                            warship.SetCaptain(captainOfficer);
                            captainOfficer.ship = warship;
                        }
                    }

                    byte gunnerCabinCount;
                    buffer.ReadByte(out gunnerCabinCount);
                    // ResetCabin empties the sailor and state lists, so the entries that follow
                    // append in slot order; index 0, 1, 2 is the position order that WarshipCabin
                    // reads later.
                    warship.gunnerCabin.ResetCabin();
                    for (int m = 0; m < gunnerCabinCount; m++)
                    {
                        int sailorId;
                        byte state;
                        // Within each slot entry, the state byte comes before the sailor id.
                        buffer.ReadByte(out state);
                        buffer.ReadInt32(out sailorId);
                        SailorData data = sailorController.GetSailorData(sailorId);
                        // A known sailor forces the slot to RECEIVED and is tagged with this ship.
                        // An unknown or zero id keeps the sent state and adds a null sailor, so
                        // the state and sailor lists stay index-aligned.
                        if (data != null)
                        {
                            state = (byte)PositionState.RECEIVED;
                            // The ship id is narrowed to 16 bits; for example, 70000 would be
                            // stored as 4464.
                            data.shipId = (ushort)warship.id;
                        }
                        warship.gunnerCabin.AddPositionState(state);
                        warship.gunnerCabin.AddSailor(data);
                    }

                    byte seamanCabinCount;
                    buffer.ReadByte(out seamanCabinCount);
                    warship.seamanCabin.ResetCabin();
                    for (int m = 0; m < seamanCabinCount; m++)
                    {
                        int sailorId;
                        byte state;
                        buffer.ReadByte(out state);
                        buffer.ReadInt32(out sailorId);
                        SailorData data = sailorController.GetSailorData(sailorId);
                        if (data != null)
                        {
                            state = (byte)PositionState.RECEIVED;
                            data.shipId = (ushort)warship.id;
                        }
                        warship.seamanCabin.AddPositionState(state);
                        warship.seamanCabin.AddSailor(data);
                    }

                    int reformId;
                    buffer.ReadInt32(out reformId);
                    warship.reformId = reformId;

                    byte warshipSoulCount;
                    buffer.ReadByte(out warshipSoulCount);
                    // Each soul entry is an id byte and a level byte. Both bytes are read even
                    // when the ship has no soul with that id, which keeps the buffer aligned.
                    for (int i = 0; i < warshipSoulCount; i++)
                    {
                        byte soulId;
                        buffer.ReadByte(out soulId);
                        WarShipSoulData wsSoulData = warship.GetSoul(soulId);
                        byte soulLevel;
                        buffer.ReadByte(out soulLevel);
                        if (wsSoulData != null)
                        {
                            wsSoulData.level = soulLevel;
                        }

                    }
                }
                // These two bytes follow the last ship block: the first goes to RuningCount and
                // the second to WaitingCount.
                byte repairShipCount;
                buffer.ReadByte(out repairShipCount);
                byte levelShipCount;
                buffer.ReadByte(out levelShipCount);
                shipHouseController.RuningCount = repairShipCount;
                shipHouseController.WaitingCount = levelShipCount;
            }
            // This runs in test mode too, after either path has filled the fleet.
            shipHouseController.ReSetShips();
            warshipController.SetIsInitFinish(true);
            // The buff refresh needs the finished fleet and the current team, so it stays last.
            WarshipController.RefreshSpellBuff(warshipController.GetWarshipList(true), warshipController.GetInTeamWarShip());

        }

        public void ReportBattle(ShipTeamList teamlist){
		UnityEngine.Debug.LogWarning("Sending Msg");
		ByteBuffer data = new ByteBuffer ();
		data.WriteByte ((byte)teamlist.TeamId);
	}
	
	/// <summary>
	/// Layout: a count byte, then that many pairs of int16 ship id and int16 durability. Each id is
	/// expected to be in the fleet; GetWarship returns null for one that is not.
	/// </summary>
	public void OnReportBattle(ByteBuffer buffer){
		WarshipController warshipController = (WarshipController)GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.WARSHIP);
		byte shipCount;
		buffer.ReadByte (out shipCount);
		for (int i = 0; i < shipCount; i++) {
			short shipId;
			buffer.ReadInt16 (out shipId);
			short shipDependentForce;
			buffer.ReadInt16 (out shipDependentForce);
	        AbsWarship warship = warshipController.GetWarship (shipId);
			warship.SetDurability (shipDependentForce);
		}
		// The current panel is redrawn once, after every durability update has been applied.
		PanelManager.GetInstance ().RefrushCurrentPanel ();
	}

       

        /// <summary>
        /// Builds one enemy ship that is not added to the fleet list. player is passed through to
        /// NewWarShip and may be null. If the type id has no info, it returns null at once and
        /// leaves the rest of this ship's bytes unread in the buffer.
        /// </summary>
        public AbsWarship OnApplyEnemyShipData(ByteBuffer readBytes,Player player =null)
        {
            ushort typeId = 0;
            readBytes.ReadUInt16(out typeId);
            AbsWarship warship = warshipController.NewWarShip(typeId, player);
            if (warship == null)
            {
                UnityEngine.Debug.LogError("Warship is null !!!");
                return null;
            }
            int captainId = 0;
            short captainTypeId;
            byte star = 0;
            readBytes.ReadInt32(out captainId);
            byte promotionStarLv;
            byte learnLv;
            byte rankLv;
            OfficerHandler handler = (OfficerHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer);
            // A nonzero captain id is followed by type i16, then promotion star, star, learn and
            // rank bytes in that order, then the skill data that AddReceiveSkill reads from the
            // same buffer.
            if (captainId != 0)
            {
                readBytes.ReadInt16(out captainTypeId);
                readBytes.ReadByte(out promotionStarLv);
                readBytes.ReadByte(out star);
                readBytes.ReadByte(out learnLv);
                readBytes.ReadByte(out rankLv);
                // The captain officer comes from the current game player's officer handler, even
                // when a separate player was passed in.
                Officer captainOfficer = handler.NewOfficer(captainId, captainTypeId);
                warship.SetCaptain(captainOfficer);
                captainOfficer.ship = warship;
                captainOfficer.star = star;
                captainOfficer.promotionStarlv = promotionStarLv;
                captainOfficer.learnLv = learnLv;
                captainOfficer.rankLv = rankLv;
                captainOfficer.AddReceiveSkill(readBytes);
            }
            byte gunnerCabinCount;
            readBytes.ReadByte(out gunnerCabinCount);
            Debug.Log(warship.shipName);
            warship.gunnerCabin.ResetCabin();
            for (int i = 0; i < gunnerCabinCount; i++)
            {
                int sailorId;
                byte state;
                readBytes.ReadByte(out state);
                readBytes.ReadInt32(out sailorId);
                // A nonzero id becomes a fresh SailorData rather than a lookup; infoId keeps only
                // the low 16 bits (70000 gives 4464). A zero id fills the slot with the sent state
                // and a null sailor.
                if (sailorId != 0)
                {
                    SailorData data = new SailorData();
                    data.id = sailorId;
                    data.infoId = (ushort)sailorId;
                    if (data != null)
                    {
                        state = (byte)PositionState.RECEIVED;
                    }
                    warship.gunnerCabin.AddPositionState(state);
                    warship.gunnerCabin.AddSailor(data);
                }
                else
                {
                    warship.gunnerCabin.AddPositionState(state);
                    warship.gunnerCabin.AddSailor(null);
                }
            }
            byte seamanCabinCount;
            readBytes.ReadByte(out seamanCabinCount);
            warship.seamanCabin.ResetCabin();
            for (int i = 0; i < seamanCabinCount; i++)
            {
                int sailorId;
                byte state;
                readBytes.ReadByte(out state);
                readBytes.ReadInt32(out sailorId);
                if (sailorId != 0)
                {
                    SailorData data = new SailorData();
                    data.id = sailorId;
                    data.infoId = (ushort)sailorId;
                    if (data != null)
                    {
                        state = (byte)PositionState.RECEIVED;
                    }
                    warship.seamanCabin.AddPositionState(state);
                    warship.seamanCabin.AddSailor(data);
                }
                else
                {
                    warship.seamanCabin.AddPositionState(state);
                    warship.seamanCabin.AddSailor(null);
                }
            }
            // This unit layout differs from the own-fleet one: type, id and info id only, with no
            // state or timer. Every unit starts NORMAL at full HP. Units also come after the
            // cabins here, whereas own-fleet data puts them before.
            byte unitCount;
            readBytes.ReadByte(out unitCount);
            for (int i = 0; i < unitCount; i++)
            {
                byte t = 0;
                byte Id = 0;
                ushort unitInfoId = 0;
                readBytes.ReadByte(out t);
                readBytes.ReadByte(out Id);
                readBytes.ReadUInt16(out unitInfoId);
                int currentHp = (int)UnitPool.GetUnitInfo(unitInfoId).myselfFightPropertyTable.hpVolume;
                UnitState unitState = UnitState.NORMAL;
                warship.GetUnitCollection().InitUnit((UnitType)t, unitInfoId, Id, unitState, currentHp);
            }
            int reformId;
            readBytes.ReadInt32(out reformId);
            warship.reformId = reformId;
            // Soul entries are read as id/level pairs, as in the own-fleet parser; unknown ids are
            // skipped but still consumed.
            byte warshipSoulCount;
            readBytes.ReadByte(out warshipSoulCount);
            for (int i = 0; i < warshipSoulCount; i++)
            {
                byte soulId;
                readBytes.ReadByte(out soulId);
                WarShipSoulData wsSoulData = warship.GetSoul(soulId);
                byte soulLevel;
                readBytes.ReadByte(out soulLevel);
                if (wsSoulData != null)
                {
                    wsSoulData.level = soulLevel;
                }

            }
            return warship;
        }

        /// <summary>
        /// Reads, in order: project ids, guild tech ids and guild level, art book entries per
        /// nation, the medal section, and a ship-soul flag byte. player is dereferenced for its
        /// handlers on every call, at the latest when the institute handler is fetched, so a player
        /// such as one from CreateFightPlayer must be passed.
        /// </summary>
        public void OnApplyEnemyPlayer(ByteBuffer readBytes,Player player =null)
        {
            #region  发展
            byte projCount;
            readBytes.ReadByte(out projCount);
            // Projects and guild techs are parsed into local lists first and installed only after
            // the art book and medal sections have been read.
            List<ProjectData> projList = new List<ProjectData>();
            for (int i = 0; i < projCount; i++)
            {
                ushort proId;
                readBytes.ReadUInt16(out proId);
                ProjectData pro = new ProjectData();
                pro.infoId = proId;
                projList.Add(pro);
            }
            #endregion

            #region 帮会
            byte GtecCount;
            readBytes.ReadByte(out GtecCount);
            List<GuildTechnologyData> GtecList = new List<GuildTechnologyData>();
            for (int i = 0; i < GtecCount; i++)
            {
                ushort GtecId;
                readBytes.ReadUInt16(out GtecId);

                GuildTechnologyData tec = new GuildTechnologyData();
                tec.InfoId = GtecId;
                GtecList.Add(tec);
            }
            byte level;
            readBytes.ReadByte(out level);
            #endregion
            #region 图鉴
            byte nationCount;
            readBytes.ReadByte(out nationCount);
            for (int i = 0; i < nationCount; i++)
            {
                byte type;
                ushort atbCount;
                List<ushort> atbList = new List<ushort>();
                readBytes.ReadByte(out type);
                readBytes.ReadUInt16(out atbCount);
                for (int j = 0; j < atbCount; j++)
                {
                    ushort atbId;
                    readBytes.ReadUInt16(out atbId);
                    atbList.Add(atbId);
                }
                // The art book handler is fetched once per nation entry, and each nation's id list
                // is handed over as soon as it is read.
                ArtBookController artController = player.GetHandler(HandlerType.ArtBook) as ArtBookController;
                artController.OnApplyLightArtBookList(type, atbList);

            }
            #endregion

            #region 勋章勋带
            // MedalAction reads its own section from this same buffer, so the bytes it consumes
            // decide where the later reads start.
            MedalAction.GetInstance().OnApplyMedalData(readBytes, player);
            #endregion
            
            #region  将军学院
            InstituteController inc = player.GetHandler(HandlerType.Institute) as InstituteController;
            // The researched list is replaced rather than merged.
            inc.GetResearchedProList().Clear();
            inc.GetResearchedProList().AddRange(projList);
            #endregion
            #region	帮会串
            GuildController gc = player.GetHandler(HandlerType.Guild) as GuildController;
            // The guild's tech list is replaced and its level set from the byte read after the
            // tech ids.
            gc.MyGuild.GetTecList().Clear();
            gc.MyGuild.Level = level;
            gc.MyGuild.GetTecList().AddRange(GtecList);
        #endregion
            // The preset value is always overwritten by the read. The result goes into a static
            // field shared by all CrossNationUnionWarController instances, not into this player:
            // byte 1 gives true and any other value gives false.
            byte shipSoulOpenState = 1;
            readBytes.ReadByte(out shipSoulOpenState);
		CrossNationUnionWarController.enemyPlayerIsOpenShipSoul = shipSoulOpenState == 1;
        }

        /// <summary>
        /// Creates a bare Player with six handlers, each Init'd with it before it is registered. It
        /// has no warship or officer handler, so ship parsing done for it still goes through the
        /// local player's controllers.
        /// </summary>
        public Player CreateFightPlayer()
        {
            Player player = new Player();
            IHandler instituteHandler = new InstituteController();
            IHandler guildHandler = new GuildController();
            IHandler artBookHandler = new ArtBookController();
            IHandler medalHandler = new MedalController();
            IHandler crossServerWarHandler = new CrossServerWarController();
            IHandler crossNationUnionWarHandler = new CrossNationUnionWarController();
            instituteHandler.Init(player);
            guildHandler.Init(player);
		artBookHandler.Init(player);
		medalHandler.Init(player);
		crossNationUnionWarHandler.Init(player);
		crossServerWarHandler.Init(player);
            player.SetControllerList(new List<IHandler>() { instituteHandler, guildHandler, artBookHandler, medalHandler, crossServerWarHandler, crossNationUnionWarHandler});
            return player;
        }
    }
