/*
 * Static definition of a draw level and its unlock requirements.
 */
using UnityEngine;

public class DrawBlueMapInfo
{
    public byte id;
    public byte level;
    public ushort price;
    public byte needLv;
    public int needCredit;
    public byte needRankLv;
}
