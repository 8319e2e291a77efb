/*
 * Stores one rank row. PlayerName returns the text after the first '@', up to any second '@', so
 * "s1@Bob" shows "Bob"; a name without '@' is returned whole.
 */
using UnityEngine;

public class CrossNationIslandRankData {

    public int rank;
    public byte playerIconId;
    public string playerName;
    public string unionName;
    public long plunderCount;

    public string PlayerName
    {
        get
        {
            string[] temp = playerName.Split(new char[]{'@'});
            if (temp.Length > 1)
            {
                return temp[1];
            }
            return playerName;
        }
    }
}
