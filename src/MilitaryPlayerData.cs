/*
 * Carries one entry of the military rank list: a player's rank, stats, exploit figures and flags,
 * with the rank row fetched from MilitaryRankPool on each read. IsProtected holds only when
 * protectedSign is exactly 1, and IsPlayer only when playerId is positive.
 */
using UnityEngine;

public class MilitaryPlayerData
{
    public int playerRanking;
    public int playerId;
    public string playerName;
    public byte playerIcon;
    public byte militaryRank = 1;
    public byte playerLv;
    public int fightPower;
    public int currentExploit;
    public int canGetExploit;
    public string unionName;
    public byte protectedSign;
    public byte canGetExploitPro;

    public MilitaryRankInfo militaryRankInfo
    {
        get { return MilitaryRankPool.GetMilitaryRankInfo(this.militaryRank); }
    }

    public bool IsProtected
    {
        get
        {
            if (protectedSign == 1)
            {
                return true;
            }
            return false;
        }
    }

    public bool IsPlayer
    {
        get
        {
            if (playerId > 0)
            {
                return true;
            }
            return false;
        }
    }
}
