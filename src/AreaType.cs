/*
 * Byte-sized area codes from 1 to 6; zero matches no member.
 */
using UnityEngine;

public enum AreaType : byte
{
    China = 1,
    Korea = 2,
    Russian = 3,
    America = 4,
    Formosa = 5,
    Germany = 6,
}
