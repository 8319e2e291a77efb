/*
 * Holds one boss damage result row: a name, an amount, a count and the player's behavior.
 */
using UnityEngine;

public class BossDamageData
{
    public string name;
    public int Damage;
    public int Num;
    public PlayerBehavior behavior=PlayerBehavior.Attack;

    public enum PlayerBehavior
    {
        Attack=1,
        Alive,
        AliveForMoney,
    }
}
