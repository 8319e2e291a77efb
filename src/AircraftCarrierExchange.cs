/*
 * Runs an exchange widget in which the player picks a backpack item and chooses how many
 * conversions to make at the fixed ratio in its CvPageConvertInfo. SelectAircraftCarrierItemId is
 * the shared key, and selectItem, selectBackpackInfo and selectCvPageConvertInfo look it up again
 * on every access. Init wires the buttons and slider once. Show defaults the selection, then
 * Refresh rebuilds the toggle rows and every label. sellNum holds the number of conversions:
 * AddNum, SubNum, MaxNum and OnVlueChange keep it in step with the slider and call RefreshCurNum,
 * and OnExchange sends the total item count to the server.
 */
using UnityEngine;

public class AircraftCarrierExchange : MonoBehaviour
{
    /// <summary>
    /// Item id that keys every lookup below. 0 means nothing is chosen, and Show then takes the
    /// first convert entry's required item id; AircraftCarrierToggleItem writes a new id when its
    /// row is clicked.
    /// </summary>
    public int SelectAircraftCarrierItemId;
    public UIGrid aircraftCarrierToggleGrid;
    public UILabel aircraftCarrierItemProLabel;
    public UILabel haveItemCount;
    public UIIcon haveItemIcon;
    public UILabel numLabel;
    public UILabel labelMin;
    public UILabel labMax;
    public UISlider silderNum;
    public UILabel getCountLabel;
    /// <summary>
    /// Counts conversions, not items; OnExchange multiplies it by convertNeedItemNum. The buttons
    /// keep it within 1..MaxCount, and it is 0 when nothing can be converted or after a toggle
    /// resets it.
    /// </summary>
    public int sellNum = 0;
    private UIItemListPool aircraftCarrierToggleList = new UIItemListPool();

    /// <summary>
    /// Whole conversions the held stack allows, by integer division: 25 held at a ratio of 10 gives
    /// 2, and 9 held gives 0. It is 0 when the item is not held or has no convert entry.
    /// </summary>
    int MaxCount
    {
        get
        {
            if (selectItem != null && selectCvPageConvertInfo != null)
            {
                return selectItem.num / selectCvPageConvertInfo.convertNeedItemNum;
            }

            return 0;
        }
    }

    /// <summary>
    /// Shown lower bound: 1 when at least one conversion is possible, otherwise 0.
    /// </summary>
    int MinCount
    {
        get
        {
            if (MaxCount > 0)
            {
                return 1;
            }

            return 0;
        }
    }

    /// <summary>
    /// Fetched from the backpack on each access, so it follows the current stack; the code treats
    /// null as holding none.
    /// </summary>
    public BackpackData selectItem
    {
        get
        {
            return backpackControler.GetData(SelectAircraftCarrierItemId);
        }
    }

    public BackpackInfo selectBackpackInfo
    {
        get
        {
            return ItemPool.GetBackPackInfo(SelectAircraftCarrierItemId);
        }
    }

    public CvPageConvertInfo selectCvPageConvertInfo
    {
        get
        {
            return BattleShipFactoryPool.GetCvPageConvertInfo(SelectAircraftCarrierItemId);
        }
    }

    public void Init()
    {
        // The pool builds one AircraftCarrierToggleItem row per entry under the grid; Refresh
        // later calls SetItem on each row.
        aircraftCarrierToggleList.Init(Config.AircraftCarrierToggleItem,1,aircraftCarrierToggleGrid.gameObject);
        ArenaPanel.Button(gameObject, "BtnAdd").onClick = go => AddNum();
        ArenaPanel.Button(gameObject, "BtnSub").onClick = go => SubNum();
        ArenaPanel.Button(gameObject, "BtnMax").onClick = go => MaxNum();
        ArenaPanel.Button(gameObject, "BtnExchange").onClick = go => OnExchange();
        EventDelegate.Add(silderNum.onChange, OnVlueChange);
    }

    public void Show()
    {
        // On first show, the first convert entry becomes the selection so the labels have an item
        // to describe.
        if (SelectAircraftCarrierItemId == 0 && BattleShipFactoryPool.GetCvPageConvertInfoList().Count > 0)
        {
            SelectAircraftCarrierItemId = BattleShipFactoryPool.GetCvPageConvertInfoList()[0].convertNeedItemId;
        }

        // The widget activates itself only when entries exist; with none it still refreshes but
        // keeps its current active state.
        if (BattleShipFactoryPool.GetCvPageConvertInfoList().Count > 0)
        {
            gameObject.SetActive(true);
        }
        Refresh();
    }

    public void Refresh()
    {
        // Each row compares itself with SelectAircraftCarrierItemId inside SetItem to set its
        // highlight, so the id must be set before this call.
        aircraftCarrierToggleList.Refresh(BattleShipFactoryPool.GetCvPageConvertInfoList(), "SetItem", string.Empty);
        RefreshItem();
    }

    public void RefreshItem()
    {
        labelMin.text = MinCount.ToString();
        labMax.text = MaxCount.ToString();
        RefreshCurItem();
        RefreshCurNum();
    }
    private void RefreshCurItem()
    {
        if (selectItem != null)
        {
            haveItemCount.text = selectItem.num.ToString();
        }
        else
        {
            haveItemCount.text = "0";
        }

        if (selectBackpackInfo != null)
        {
            haveItemIcon.SetIcon<BackpackInfo>(selectBackpackInfo);
        }

        if (selectCvPageConvertInfo != null)
        {
            // The ratio reads, for example, "10:1" when ten items make one conversion.
            aircraftCarrierItemProLabel.text = selectCvPageConvertInfo.convertNeedItemNum+":1";
        }      
    }

    public void RefreshCurNum()
    {
        numLabel.text = sellNum.ToString();
        if (selectCvPageConvertInfo != null)
        {
            aircraftCarrierItemProLabel.text = selectCvPageConvertInfo.convertNeedItemNum + ":1";
            // Shows the number of conversions, not the items consumed.
            getCountLabel.text = sellNum.ToString();
        }
    }
    /// <summary>
    /// 加
    /// </summary>
    public void AddNum()
    {
        // Stays within 1..MaxCount; slider value = (sellNum-1)/(MaxCount-1), and with MaxCount 1
        // the slider is set to its end instead of dividing by zero.
        if (selectItem != null)
        {
            if (sellNum < MaxCount)
            {
                sellNum++;
                silderNum.value = MaxCount > 1 ? (float)(((sellNum - 1) * 1.0) / ((MaxCount - 1) * 1.0)) : 1f;
                RefreshCurNum();
            }
        }

    }
    /// <summary>
    /// 减
    /// </summary>
    public void SubNum()
    {
        if (selectItem != null)
        {
            if (sellNum > 1)
            {
                sellNum--;
                // Reverses one AddNum step: with MaxCount 5, going from 3 to 2 sets the slider to
                // 1/4 = 0.25.
                silderNum.value = (float)(((sellNum - 1) * 1.0) / ((MaxCount - 1) * 1.0));
                RefreshCurNum();
            }
        }

    }
    /// <summary>
    /// 最大
    /// </summary>
    public void MaxNum()
    {
        // The slider moves to its end first; with no selected item, sellNum keeps its old value.
        silderNum.value = 1;
        if (selectItem != null)
        {
            sellNum = MaxCount;
            
        }
        RefreshCurNum();
    }
    /// <summary>
    /// 滚动条拖动
    /// </summary>
    public void OnVlueChange()
    {
        // When nothing is convertible the count is forced to 0, whatever the slider shows.
        if (MaxCount == 0)
        {
            sellNum = 0;
        }
        else
        {
            if (selectItem != null)
            {
                // Maps 0..1 onto 1..MaxCount by truncation: with MaxCount 5, a value of 0.6 gives
                // (int)2.4 + 1 = 3, and only a value of 1 reaches 5.
                sellNum = (int)(silderNum.value * 1.0 * (MaxCount - 1)) + 1;
   
            }
        }
        RefreshCurNum();
    }

    public void OnExchange()
    {
        // Needs a held item, a convert entry and a positive count; otherwise the click does
        // nothing.
        if (selectItem != null && selectCvPageConvertInfo != null && sellNum > 0)
        {
            // Sends the item id narrowed to short and the total items consumed: 3 conversions at a
            // ratio of 10 send 30.
            ShipFactoryAction.GetInstance().AircraftCarrierExchange((short)SelectAircraftCarrierItemId, sellNum * selectCvPageConvertInfo.convertNeedItemNum);

        }

        
    }
    /// <summary>
    /// The backpack handler of the current player, fetched on every access.
    /// </summary>
    BackpackController backpackControler
    {
        get
        {
            return (BackpackController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack);
        }
    }
}
