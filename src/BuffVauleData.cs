/*
 * Holds one buff entry; its value fields are shown divided by 100 as percents.
 */
using UnityEngine;

public class BuffVauleData
{
    public FightPropertyType fightPropertyType;

    public int tVaule;

    public byte lastCount;

    public int dim;

    public int tCanValue;

    public byte index;
}
