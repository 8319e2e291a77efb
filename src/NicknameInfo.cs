/*
 * A plain record pairing a numeric id with a text string.
 */
using UnityEngine;

public class NicknameInfo {

    public ushort id;
    public string txt;
}
