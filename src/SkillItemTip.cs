using UnityEngine;

/// <summary>
/// One skill slot of the captain tip; selectObj marks the selected one.
/// </summary>
public class SkillItemTip : MonoBehaviour
{
    public UIIcon icon;
    public UILabel labName;
    public GameObject selectObj;
    private SpellInfo spellInfo;
    private int index;

    public void SetSpellInfo(SpellInfo info, int slot)
    {
        spellInfo = info;
        index = slot;
        if (info != null)
        {
            icon.SetIcon(Config.SkillIconPath + info.icon, 84, 84);
            if (labName != null)
                labName.text = info.name;
        }
    }

    public SpellInfo GetSpellInfo()
    {
        return spellInfo;
    }

    public int GetIndex()
    {
        return index;
    }
}
