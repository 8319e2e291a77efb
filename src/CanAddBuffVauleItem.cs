/*
 * Shows one buff that can still be added: its name, tCanValue/100 as a percent, dim, and how many
 * adds remain. AddBuff asks the champion game action to add it by index.
 */
using UnityEngine;

public class CanAddBuffVauleItem : MonoBehaviour
{
    public UILabel nameLabel;

    public UILabel valueLabel;

    public UILabel dimLabel;

    public UILabel countLabel;

    private BuffVauleData data;

    public void SetItem(BuffVauleData tData)
    {
        data = tData;
        nameLabel.text = FightProperty.GetFightProrertyName(data.fightPropertyType);
        valueLabel.text = data.tCanValue * 1.0f / 100.0f + "%";
        dimLabel.text = data.dim.ToString();
        // The remaining count, padded with spaces, replaces {A} in config string 2649.
        countLabel.text = Config.ConfigString[2649].Replace("{A}", " " + data.lastCount.ToString() + " ");
    }

    public void AddBuff()
    {
        // Nothing is sent once lastCount reaches zero, and SetItem must have run first so that
        // data is set.
        if (data.lastCount > 0)
        {
            ChampionGameAction.GetInstance().AddBuff(data.index);
        }
    }
}
