/*
 * Fills one result row's labels from a BossDamageData and hides the row when given null. The
 * damage text and state text both depend on the row's behavior.
 */
using UnityEngine;

public class BossDamageItem :MonoBehaviour
{
    public UILabel label_name;
    public UILabel label_damage;
    public UILabel label_state;
    private BossDamageData data;
    public void SetItemValue(BossDamageData tdata)
    {
        if (tdata != null)
        {
            gameObject.SetActive(true);
            data = tdata;
            label_damage.text = data.Damage.ToString();
            label_name.text = data.name;
            // Attack shows the amount with a leading plus. Alive and AliveForMoney put a config
            // string before the amount and a percent sign after it, so Damage 30 ends in "30%".
            // Any other behavior keeps the plain amount set above and leaves label_state
            // unchanged.
            switch (data.behavior)
            {
                case BossDamageData.PlayerBehavior.Alive:
                    label_state.text = Config.ConfigString[1199];
                    label_damage.text =Config.ConfigString[1212]+ data.Damage.ToString()+"%";
                    break;
                case BossDamageData.PlayerBehavior.Attack:
                    label_state.text =Config.ConfigString[1125];
                    label_damage.text ="+"+ data.Damage.ToString();
                    break;
                case BossDamageData.PlayerBehavior.AliveForMoney:
                    label_state.text =Config.ConfigString[1118];
                    label_damage.text = Config.ConfigString[1212]+data.Damage.ToString() + "%"; 
                    break;
             
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
