/*
 * Pairs per-box configuration (ActiveRrewardBoxDate, fetched from ActiveRrewardPool by id) with
 * the per-box state parsed from the server: id, required value and claimed flag. IsClaimed and
 * IsCanClaim derive the box's state from that data and from the controller's total activity value.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActiveRrewardBoxDate
{
    public int id;
    public int needLivenessValue;
    public string award;
    public List<RewardData> rewardData = new List<RewardData>();   
}

public class ActiveRrewardBoxInfo : System.IComparable
{
    public byte id;
    /// <summary>
    /// Looked up again on each access, so it reflects the pool's current entry for id.
    /// </summary>
    public ActiveRrewardBoxDate curactiverrewardBoxDateinfo
    {
        get
        {
            return ActiveRrewardPool.GetBoxInfo(id);
        }
    }

    public int needLivenessValue;
    public int isGetRreward;
    //0表示未领取
    //1表示已经领取
    public int isOk;

	public ActiveRrewardBoxInfo ()
	{
	}

    #region IComparable 成员

    public int CompareTo(object obj)
    {
        return 0;
    }

    #endregion

    /// <summary>
    /// True only for the value 1; every other value reads as unclaimed.
    /// </summary>
    public bool IsClaimed
    {
        get
        {
            if (isGetRreward == 1)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Compares against the pool's needLivenessValue, not the field sent by the server. Equality
    /// counts as claimable: a total of 50 against 50 gives true.
    /// </summary>
    public bool IsCanClaim
    {
        get
        {
            if (activerrewardController.curAllActiveValue >= curactiverrewardBoxDateinfo.needLivenessValue)
            {
                return true;
            }
            return false;
        }
    }

    private ActiveRrewardController activerrewardController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(
           HandlerType.ActiveRreward) as ActiveRrewardController;
        }
    }

}
