/*
 * Byte-backed platform ids numbered 1 and 2, so the value 0 names no member.
 */
using UnityEngine;
public enum MilaNorPlatformID : byte {
    MilaNor = 1,
    FB = 2,
}
