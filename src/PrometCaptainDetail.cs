/*
 * Fills one captain's panel from an Officer. It shows the name with level, attack and HP, then the
 * first promotionStarlv star objects, and one label per skill in the list from
 * GetCaptianSkillListNoSpecial.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One side of the star promotion screen: a captain's stars, attack, HP and skills.
/// </summary>
public class PrometCaptainDetail : MonoBehaviour
{
    public UILabel labName;
    public UILabel labAttack;
    public UILabel labHp;
    public List<GameObject> starList = new List<GameObject>();
    public List<UILabel> labSkillList = new List<UILabel>();

    public void Refresh(Officer captain)
    {
        // A null captain, or one without officerInfo, leaves every label as it was.
        if (captain == null || captain.officerInfo == null)
            return;
        labName.text = captain.officerInfo.name + " Lv." + captain.level;
        labAttack.text = captain.attackProp.ToString();
        labHp.text = captain.hpVolumeProp.ToString();
        for (int i = 0; i < starList.Count; i++)
            starList[i].SetActive(i < captain.promotionStarlv);
        List<SpellForPlayer> spells = captain.GetCaptianSkillListNoSpecial();
        for (int i = 0; i < labSkillList.Count; i++)
        {
            // Labels beyond the skill count are hidden. A skill with no spellInfo keeps its label
            // visible with the previous text.
            labSkillList[i].gameObject.SetActive(i < spells.Count);
            if (i < spells.Count && spells[i].spellInfo != null)
                labSkillList[i].text = spells[i].spellInfo.name + " Lv." + spells[i].level;
        }
    }
}
