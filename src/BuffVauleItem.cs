/*
 * Renders one buff as a colored label with the property name and tVaule/100 as a percent, so 250
 * shows +2.5%.
 */
using UnityEngine;

public class BuffVauleItem : MonoBehaviour
{
    public UILabel label;

    public void SetItem(BuffVauleData data)
    {
        label.text = "[A2CCDC]" + FightProperty.GetFightProrertyName(data.fightPropertyType) + "[-] [00FF00]+" + data.tVaule * 1.0f / 100.0f + "%[-]";
    }
}
