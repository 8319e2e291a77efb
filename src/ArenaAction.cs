/*
 * Encodes arena requests to the server and decodes the replies. Each ApplyX method sends a message
 * id, sometimes with a payload built in a ByteBuffer. ProcessMessage routes the reply id to the
 * matching OnApplyX, which reads fields in exact wire order and hands the parsed values to the
 * player's arena controller. A reply id is its request id plus one, as with 5301 and 5302.
 * Controllers are fetched from the current player on every use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameClientNet;
using Util;
public class ArenaAction : IAction
{
	/// <summary>
	/// Created on the first GetInstance call and shared by every caller after that.
	/// </summary>
	private static ArenaAction instance;
	
	public static ArenaAction GetInstance()
	{
		if(instance == null)
		{
			instance = new ArenaAction();
		}
		
		return instance;
	}
	
	public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
	{
		// Ids with no case here leave the buffer unread.
		switch(msgId)
		{
		case 5302:
			OnApplySeachPlayer(readBytes);
			break;
		case 5304:
			OnApplySelfFleet(readBytes);
			break;
		case 5308:
			OnApplyCheckEnemyFleet(readBytes);
			break;
		case 5310:
			OnApplyChallenge(readBytes);
			break;		
		case 5312:
			OnApplyChallegeTimeDiamond(readBytes);
			break;
		case 5314:
			OnApplyBuyingChallegeTime(readBytes);
			break;
		case 5316:
			OnApplyArenaPlayerRanking(readBytes);
			break;
		case 5318:
			OnApplyBuyingChallengeCdTime(readBytes);
			break;
		case 5320:
			OnApplyEndChallenge(readBytes);
			break;
		}
	}
	
	public void ApplySeachPlayer()
	{
		GameClientNet.NetMsg.SendMsg(5301);
	}
	
	/// <summary>
	/// Reply layout: int32 own ranking, byte search position, uint16 timer, byte count. Then, for
	/// each player: int32 id, byte icon, byte level, int32 ranking, int32 power, int16-length name.
	/// Each read advances the buffer, so the order must match.
	/// </summary>
	public void OnApplySeachPlayer(ByteBuffer readBytes)
	{
		int playerRanking =0;
		byte seachPosition = 0, playerConut = 0;
		ushort arenaFightTime = 0;
		Player player = GameManager.GetInstance().GetPlayer();
		
		List<ArenaPlayerInfo> arenaPlayerInfoList = new List<ArenaPlayerInfo>();
		
		readBytes.ReadInt32(out playerRanking);
		readBytes.ReadByte(out seachPosition);
		readBytes.ReadUInt16(out arenaFightTime);   //重打计时时间
		readBytes.ReadByte(out playerConut);
		for(int i=0; i<playerConut; i++)
		{
			ArenaPlayerInfo arenaPlayerInfo = new ArenaPlayerInfo();
			readBytes.ReadInt32(out arenaPlayerInfo.playerId);
			readBytes.ReadByte(out arenaPlayerInfo.playerIcon);
			readBytes.ReadByte(out arenaPlayerInfo.playerLevel);
			readBytes.ReadInt32(out arenaPlayerInfo.playerRanking);
			readBytes.ReadInt32(out arenaPlayerInfo.playerFightPower);
			readBytes.ReadStringByInt16(out  arenaPlayerInfo.playerName);
			arenaPlayerInfoList.Add(arenaPlayerInfo);
		}
		
		// The ranking is stored before the controller is called, so the controller already sees
		// the new value.
		player.arenaRanking = playerRanking;
		arenaController.OnApplySeachPlayer(seachPosition, arenaFightTime, arenaPlayerInfoList);
	}
	
	public void ApplySelfFleet()
	{
		GameClientNet.NetMsg.SendMsg(5303);
	}
	
	/// <summary>
	/// The list always has five slots padded with zero ids, so a count of 3 gives [a, b, c, 0, 0].
	/// Ids past the fifth are still read to keep the buffer aligned, then dropped.
	/// </summary>
	public void OnApplySelfFleet(ByteBuffer readBytes)
	{
		byte selfFleetCount = 0;
		List<ushort> selfWarshipList = new List<ushort>();
		readBytes.ReadByte(out selfFleetCount);
		for (int i = 0; i < 5; i++ )
		{
			ushort  warshipId = 0;
			selfWarshipList.Add(warshipId);
		}
		for(int i = 0; i < selfFleetCount; i ++)
		{
			ushort warshipId = 0;
			readBytes.ReadUInt16(out warshipId);
			if (i < selfWarshipList.Count)
			{
				selfWarshipList[i] = warshipId;
			}
		}
		arenaController.OnApplySelfFleet(selfWarshipList);
	}
	
	/// <summary>
	/// The payload is a byte count followed by each id as uint16 in list order, so the count holds
	/// only up to 255 entries.
	/// </summary>
	public void ApplyChangeSelfFleet(List<ushort> selfWarshipList)
	{
		ByteBuffer buffer = new ByteBuffer();
		buffer.WriteByte((byte)selfWarshipList.Count);
		for(int i=0; i<selfWarshipList.Count; i++)
		{
			buffer.WriteUInt16(selfWarshipList[i]);
		}
		GameClientNet.NetMsg.SendMsg(5305, buffer);
	}
	
	/// <summary>
	/// The target is named by its ranking, not by its player id.
	/// </summary>
	public void ApplyCheckEnemyFleet(int playerRanking)
	{
		ByteBuffer buffer = new ByteBuffer();
		
		buffer.WriteInt32(playerRanking);
		
		GameClientNet.NetMsg.SendMsg(5307, buffer);
	}
	
	/// <summary>
	/// Each entry is a uint16 ship id, an int32 owner id and an int32 captain id, read into three
	/// parallel lists where index i describes the same ship.
	/// </summary>
	public void OnApplyCheckEnemyFleet(ByteBuffer readBytes)
	{
		byte enemyFleetCount = 0;
		List<ushort> enemyWarshipList = new List<ushort>();
		List<int> enemyOwnerPlayerIdList = new List<int>();
		List<int> enemyCaptainTimeIdList = new List<int>();
		readBytes.ReadByte(out enemyFleetCount);
		
		for(int i=0;i<enemyFleetCount;i++)
		{
			ushort  warshipId = 0;
			int playerId = 0,captainTimeId = 0;
			readBytes.ReadUInt16(out warshipId);
			readBytes.ReadInt32(out playerId);
			readBytes.ReadInt32(out captainTimeId);
			enemyWarshipList.Add(warshipId);
			enemyOwnerPlayerIdList.Add(playerId);
			enemyCaptainTimeIdList.Add(captainTimeId);
		}
		
		arenaController.OnApplyCheckEnemyFleet(enemyWarshipList,enemyOwnerPlayerIdList,enemyCaptainTimeIdList);
	}
	
	public void ApplyChallenge(int playerRanking)
	{
		ByteBuffer buffer = new ByteBuffer();
		
		buffer.WriteInt32(playerRanking);
		
		GameClientNet.NetMsg.SendMsg(5309, buffer);
		
		// Closes any wait already open under id 0, then opens a new one that OnApplyChallenge
		// closes.
		LoadingControl.GetInstance().EndLoading(0);
		LoadingControl.GetInstance().StartLoading(0, false, 0);
	}
	
	/// <summary>
	/// Reply layout: int32 player id, byte flag, byte ship count, then the ships. When the flag is
	/// not 1, player data follows the ships and is read after the loop.
	/// </summary>
	public void OnApplyChallenge(ByteBuffer readBytes)
	{
		int playerId=0;
		byte termInt = 0,isPlayer = 0;
		bool isOfflinePlayer = false;
		List<AbsWarship> enemyWarshipList = new List<AbsWarship>();
		
		readBytes.ReadInt32(out playerId);
		readBytes.ReadByte(out isPlayer);	
		readBytes.ReadByte(out termInt);	
		Player offlinePlayer = null;
		// Flag 1 sets isOfflinePlayer, and those ships are rebuilt from ids alone. Any other value
		// creates a fight player that the full ship records are read into.
		if(isPlayer == 1)
		{
			isOfflinePlayer = true;	
		}
		else
		{
			offlinePlayer = WarshipAction.GetInstance().CreateFightPlayer();
		}
		
		for(int i=0; i<termInt; i++)
		{
			AbsWarship  enemyWarship = null;
			if(isOfflinePlayer == false)
			{
				enemyWarship = WarshipAction.GetInstance().OnApplyEnemyShipData(readBytes,offlinePlayer);
			}
			else
			{
				//如果其单位为机器人，则战舰的所有数据改成出厂设置
				ushort warshipId = 0;
				readBytes.ReadUInt16(out warshipId);
				enemyWarship = warshipController.NewWarShip(warshipId, null);
				enemyWarship.GetUnitCollection().InitDefaultUnit();
				Officer officer = captainController.NewOfficerByInfo(enemyWarship.warshipInfo);
				if(officer!=null)
				{
					enemyWarship.SetCaptain(officer);
				}
				
			}
			
			if(enemyWarship != null)
			{
				// Team slots follow wire order, and slot 0 becomes the flagship. A null ship is
				// still added, so the list index stays equal to the slot.
				enemyWarship.posInTeam = i;
				if(i==0)
					enemyWarship.SetFlagShip(true);
			}
			enemyWarshipList.Add(enemyWarship);
		}
		
		if(isOfflinePlayer == false)
		{
			WarshipAction.GetInstance().OnApplyEnemyPlayer(readBytes, offlinePlayer);
		}	
		
		// Buffs are recomputed only after all ships and the player data are read, with the enemy
		// list passed as both arguments.
		WarshipController.RefreshSpellBuff(enemyWarshipList, enemyWarshipList);
		
		// The reply ends the wait that ApplyChallenge started.
		LoadingControl.GetInstance().EndLoading(0);
		arenaController.OnApplyChallenge(enemyWarshipList,isOfflinePlayer);
	}

	/// <summary>
	/// Payload: a result byte (1 win, 0 loss), then the int32 player id, then the top-damage ship's
	/// id and one-hit damage (0 and 0 when there is none). Last come the bytes that
	/// Config.GetMd5Buffer derives from everything written before them, so that write must stay
	/// last.
	/// </summary>
	public void ApplyEndChallenge(int playerId,bool isPlayerWin)
	{
		ByteBuffer readBytes = new ByteBuffer();
		if(isPlayerWin == true)
		{
			readBytes.WriteByte(1);
		}
		else
		{
			readBytes.WriteByte(0);
		}
		readBytes.WriteInt32(playerId);

		// 发送本次战斗中伤害最大的单位，用于另外计算一条排行榜
		AbsWarship w = battleController.GetMyOnceMaxDamageShip();
		if (w != null){
			readBytes.WriteInt32(w.id);
			readBytes.WriteInt32(w.onceMaxDamage);
		}
		else{
			readBytes.WriteInt32(0);
			readBytes.WriteInt32(0);
		}
		
		readBytes.WriteByteArray(Config.GetMd5Buffer(readBytes));
		
		GameClientNet.NetMsg.SendMsg(5319, readBytes);
	}
	
	public void OnApplyEndChallenge(ByteBuffer readBytes)
	{
		byte mapResultType = 0;
		ushort arenaRanking = 0, weMaxPower = 0;
		int weTotalHarm = 0, ourTotalHarm = 0 ;
		bool isPlayerWin = false;
		// Wire order is result, ranking, our total, enemy total, then power. A result of 1 means a
		// win; any other value means a loss.
		readBytes.ReadByte(out mapResultType);
		readBytes.ReadUInt16(out arenaRanking);
		readBytes.ReadInt32(out ourTotalHarm);
		readBytes.ReadInt32(out weTotalHarm);
		readBytes.ReadUInt16(out weMaxPower);
		
		if(mapResultType == 1)
		{
			isPlayerWin = true;
		}
		else
		{
			isPlayerWin = false;
		}
		
		// The controller takes the values in a different order from the wire: ourTotalHarm, then
		// weMaxPower, then weTotalHarm.
		arenaController.OnApplyEndChallenge(isPlayerWin, arenaRanking,ourTotalHarm,weMaxPower,weTotalHarm);
	}
	
	public void ApplyChallegeTimeDiamond()
	{
		GameClientNet.NetMsg.SendMsg(5311);
	}
	
	public void OnApplyChallegeTimeDiamond(ByteBuffer readBytes)
	{
		ushort timeDiamond = 0;
		readBytes.ReadUInt16(out timeDiamond);
		arenaController.OnApplyChallegeTimeDiamond(timeDiamond);
	}
	
	public void ApplyBuyingChallegeTime()
	{
		GameClientNet.NetMsg.SendMsg(5313);
	}
	
	public void OnApplyBuyingChallegeTime(ByteBuffer readBytes)
	{
		byte result = 0;
		readBytes.ReadByte(out result);
		arenaController.OnApplyBuyingChallegeTime(result);
	}
	
	public void ApplyArenaPlayerRanking()
	{
		GameClientNet.NetMsg.SendMsg(5315);
	}
	
	public void OnApplyArenaPlayerRanking(ByteBuffer readBytes)
	{
		ushort playerCount = 0;
		List<ArenaPlayerInfo> arenaPlayerInfoList = new List<ArenaPlayerInfo>();
		
		readBytes.ReadUInt16(out playerCount);
		
		for(int i = 0; i < playerCount; i ++)
		{
			ArenaPlayerInfo arenaPlayerInfo = new ArenaPlayerInfo();
			readBytes.ReadByte(out arenaPlayerInfo.playerIcon);
			readBytes.ReadStringByInt16(out arenaPlayerInfo.playerName);
			readBytes.ReadByte(out arenaPlayerInfo.playerLevel);
			readBytes.ReadStringByInt16(out arenaPlayerInfo.playerAllianceName);
			readBytes.ReadInt32(out arenaPlayerInfo.playerFightPower);
			readBytes.ReadInt32(out arenaPlayerInfo.playerId);
			// Entries carry no ranking field, so each one gets its position plus one and the first
			// is rank 1.
			arenaPlayerInfo.playerRanking = i + 1;
			arenaPlayerInfoList.Add(arenaPlayerInfo);
		}
		Player player = GameManager.GetInstance().GetPlayer();
		// After the list, one int32 is read straight into the player's own arena ranking.
		readBytes.ReadInt32(out player.arenaRanking);
		arenaController.OnApplyArenaPlayerRanking(arenaPlayerInfoList);
	}
	
	public void ApplyBuyingChallengeCdTime()
	{
		GameClientNet.NetMsg.SendMsg(5317);
	}
	
	public void OnApplyBuyingChallengeCdTime(ByteBuffer readBytes)
	{
		byte result = 0;
		readBytes.ReadByte(out result);
		arenaController.OnApplyBuyingChallengeCdTime(result);
	}
	
	/// <summary>
	/// Looked up on each access; the cast yields null if the Arena handler is not an
	/// ArenaController.
	/// </summary>
	private ArenaController arenaController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
		}
	}
	
	private WarshipController warshipController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
		}
	}
	
	private OfficerHandler captainController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
		}
	}
	
	private BattleController battleController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
		}
	}
}
