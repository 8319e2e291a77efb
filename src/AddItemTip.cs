/*
 * Pops up a row of reward slots and plays its animation; a click dismisses it only after the
 * animation has finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddItemTip : MonoBehaviour
{

    public List<AddItem> _ItemList;


    public void SetDataList(List<RewardData> t_list)
    {
        // Walks the slots, not the rewards: extra slots get null and rewards beyond the slot count
        // are not shown, e.g. 3 slots and 5 rewards show the first 3.
        for (int i = 0; i < _ItemList.Count; i++)
        {
            if (i < t_list.Count)
            {
                _ItemList[i].SetData(t_list[i]);
            }
            else
            {
                _ItemList[i].SetData(null);
            }
        }
        GetComponent<Animation>().Play();
    }
    public void OnClick()
    {
        if (!GetComponent<Animation>().isPlaying)
        {
            Destroy(this.gameObject);
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
    }
}
