/*
 * Holds one spell row and turns its '$'-joined buff and voice fields into lists on first use, then
 * caches them.
 */
using System.Collections.Generic;

/// <summary>
/// One row of the spell table. buffIds and voice hold '$'-joined lists ("101$102").
/// </summary>
public class SpellInfo
{
    public int id;
    public string name;
    public string description;
    public string icon;
    public int quality;
    public SpellType spellType;
    public TargetFilterType targetRange;
    public byte spellTargetType;
    public float ReadyTime;
    public string voice;
    public string buffIds;

    private List<BuffInfo> buffList;
    private List<string> voiceList;

    public List<BuffInfo> GetBuffList()
    {
        // The list is built only once, so later changes to buffIds are not reflected.
        if (buffList == null)
        {
            buffList = new List<BuffInfo>();
            if (!string.IsNullOrEmpty(buffIds))
            {
                foreach (string s in buffIds.Split('$'))
                {
                    int buffId;
                    // Ids that do not parse or have no buff info are skipped, so "101$x$102" gives
                    // at most two buffs.
                    if (int.TryParse(s, out buffId) && BuffInfoPool.GetInfo(buffId) != null)
                    {
                        buffList.Add(BuffInfoPool.GetInfo(buffId));
                    }
                }
            }
        }
        return buffList;
    }

    public List<string> GetVoiceList()
    {
        if (voiceList == null)
        {
            voiceList = new List<string>();
            if (!string.IsNullOrEmpty(voice))
            {
                // Pieces are kept as they are, empty ones included: "a$$b" gives three entries.
                voiceList.AddRange(voice.Split('$'));
            }
        }
        return voiceList;
    }

    /// <summary>
    /// The description at a skill level: "{0}" stands for the level.
    /// </summary>
    public string GetDes(int level)
    {
        // For example, "Adds {0} armor" at level 3 becomes "Adds 3 armor"; a null description
        // gives an empty string.
        return (description ?? string.Empty).Replace("{0}", level.ToString());
    }
}
