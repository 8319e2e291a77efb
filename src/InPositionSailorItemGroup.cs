/*
 * Shows the gunner and seaman posts of the ship currently selected in the ship house controller,
 * one SailorPostItem per post. Refresh fills each post by index from the matching cabin's sailor
 * list and position-state list, and posts past the sailor count get null. Init makes a click on
 * any post pass the clicked object to every post's ResetButtons.
 */
using UnityEngine;
using System.Collections.Generic;

public class InPositionSailorItemGroup : MonoBehaviour {

    /// <summary>
    /// The counts of these editor-set lists drive Refresh's loops, so each cabin's position-state
    /// list needs at least that many entries.
    /// </summary>
    public List<SailorPostItem> seamanPostItemList;//水手
    public List<SailorPostItem> gunnerPostItemList;//炮手
    public UIGrid grid;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // A post's click shows its own buttons and hides the others'.
        foreach (SailorPostItem item in gunnerPostItemList) UIEventListener.Get(item.gameObject).onClick += go => ResetSailorButtons(go);
        foreach (SailorPostItem item in seamanPostItemList) UIEventListener.Get(item.gameObject).onClick += go => ResetSailorButtons(go);
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh()
    {
        // Repositions even when no ship is selected, before the early return.
        grid.Reposition();
        AbsWarship Ship = shipHouseController.curSelectShip;
        if (Ship == null)
            return;

        //炮手
        if (Ship.gunnerCabin != null)
        {
            List<SailorData> sailorList = Ship.gunnerCabin.GetSailorList();
            for (int i = 0; i < gunnerPostItemList.Count; i++)
            {
                gunnerPostItemList[i].SetSailorTypeAndState(SailorType.GUNNER, Ship.gunnerCabin.GetPositionStateList()[i]);
                // Example: with 3 sailors and 5 gunner posts, posts 0 to 2 get sailors and posts 3
                // and 4 get null. Sailors go by list order, not by position id.
                if (i < sailorList.Count)
                {
                    gunnerPostItemList[i].SetItemValue(sailorList[i]);
                }
                else
                {
                    gunnerPostItemList[i].SetItemValue(null);
                }
            }
        }
        else
            Debug.LogError("warship.gunnerCabin is null");

        //水手
        if (Ship.seamanCabin != null)
        {
            List<SailorData> sailorList = Ship.seamanCabin.GetSailorList();
            for (int i = 0; i < seamanPostItemList.Count; i++)
            {
                seamanPostItemList[i].SetSailorTypeAndState(SailorType.SEAMAN, Ship.seamanCabin.GetPositionStateList()[i]);
                if (i < sailorList.Count)
                {
                    seamanPostItemList[i].SetItemValue(sailorList[i]);                    
                }
                else
                {
                    seamanPostItemList[i].SetItemValue(null);
                }
            }
        }
        else
            Debug.LogError("warship.seamanCabin is null");
    }

    //3d底图炸开后，控制所有额外上船船员的按钮
    public void ResetSailorButtons(GameObject button)
    {
        // Every post in both lists receives the clicked object, and each item's ResetButtons
        // decides how to react to it.
        for (int i = 0; i < gunnerPostItemList.Count; i++)
        {
            gunnerPostItemList[i].ResetButtons(button); 
        }
        for (int j = 0; j < seamanPostItemList.Count; j++)
        {
            seamanPostItemList[j].ResetButtons(button); 
        }
    }

    //控制器
    private SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }
    private ShipHouseController shipHouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }
}
