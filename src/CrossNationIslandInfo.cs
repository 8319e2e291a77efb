/*
 * Stores, for one island level, the icon names for its three tiers.
 */
using UnityEngine;

public class CrossNationIslandInfo {

    public byte level;
    public string seniorIcon;
    public string midIcon;
    public string juniorIcon;
}
