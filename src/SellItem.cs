/*
 * Runs a pop-up for selling or batch-using the backpack's current item. ShowSellAndUsePropTip
 * stores the mode, target and line flag. It then calls Show, which sets sellNum to 1, picks the
 * sell or use button, plays the line animation and then the detail animation, and refreshes.
 * sellNum is the chosen quantity, kept within 1 and the held count by the buttons, the slider and
 * MaxNum. OnSale or OnBatchUse sends it, and Hide then plays the animations backwards and destroys
 * the object. Every quantity and price is read from backpackControler.CurData at the moment it is
 * needed.
 */
using UnityEngine;
using System.Collections;

public class SellItem : MonoBehaviour {
    public UILabel Label_Name;
    public UILabel Label_Count;
    public UIIcon Icon;
    public UINum picNum ;
    public UINum TilPicNum;
    public UILabel label_pic;
    public UILabel label_til;
    public UISprite border;
    public Animation aniLine;
    public Animation  aniDetail;
    public GameObject sellObj;
    public GameObject useObj;
    public UILabel numLabel;
    public UILabel labelMin;
    public UILabel labMax;
    public UISlider silderNum;
    /// <summary>
    /// When true, the line animation is skipped both when opening and when closing, and its object
    /// is hidden.
    /// </summary>
    private bool isHideLine = false;
    private bool isSell = true;
    /// <summary>
    /// Passed unchanged to the batch-use request.
    /// </summary>
    private int targetId = 0;
    private int sellNum = 0;
    void Awake()
    {
        UIEventListener.Get(sellObj).onClick = go => OnSale();
        UIEventListener.Get(useObj).onClick = go => OnBatchUse();
        // Tapping the number label adds one to the quantity.
        UIEventListener.Get(numLabel.gameObject).onClick = go => AddNum();
        ArenaPanel.Button(gameObject, "BtnSub").onClick = go => SubNum();
        ArenaPanel.Button(gameObject, "BtnMax").onClick = go => MaxNum();
        EventDelegate.Add(silderNum.onChange, OnVlueChange);
    }
    private BackpackController backpackControler
    {
        get
        {
            return (BackpackController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack);
        }
    }
    public void ShowSellAndUsePropTip(bool isSell, int targetId, bool isHideLine)
    {
        this.isSell = isSell;
        this.targetId = targetId;
        this.isHideLine = isHideLine;
        // One slider step per held item, so 5 held gives 5 steps, matching quantities 1 to 5.
        silderNum.numberOfSteps = backpackControler.CurData.num;
        Show();
    }
    public void Refresh()
    {
     
        // The lower bound in this pop-up is always 1.
        labelMin.text = "1";
        labMax.text = backpackControler.CurData.num.ToString();
        RefreshCurItem();
        RefreshCurNum();
    }

    private void RefreshCurItem()
    {
        if (backpackControler.CurData != null)
        {
            Label_Name.text = backpackControler.CurData.GetInfo().name;
            Label_Count.text = backpackControler.CurData.num.ToString();
            Icon.SetIcon(Config.PropIconPath + backpackControler.CurData.GetInfo().icon, 68, 68);
            label_pic.text = Currency .ToChineseK (backpackControler.CurData.GetInfo().sellCurrencyNum);
            border.spriteName = Config.GetQualityForSpriteName(backpackControler.CurData.GetInfo().quality);
        }
    }
    public void RefreshCurNum()
    {
        numLabel.text = sellNum.ToString();
        // The total is quantity times unit sell price, for example 3 at 200 gives 600, formatted
        // by ToChineseK.
        label_til.text = GameManager.GetInstance().GetPlayer().ToChineseK(sellNum * backpackControler.CurData.GetInfo().sellCurrencyNum);
    }
    /// <summary>
    /// 显示动画
    /// </summary>
    public void Show()
    {
        sellNum = 1;
        gameObject.SetActive(true);
        if (isSell)
        {
            sellObj.SetActive(true);
            useObj.SetActive(false);
        }
        else
        {
            sellObj.SetActive(false);
            useObj.SetActive(true);
        }

        if (isHideLine)
        {
            aniLine.gameObject.SetActive(false);
        }
        else
        {
            aniLine.gameObject.SetActive(true);
        }
        // The animation runs as a coroutine while Refresh fills the labels at once.
        StartCoroutine(PlayAnimationShow());
        Refresh();
    }
    /// <summary>
    /// 隐藏动画
    /// </summary>
    public void Hide()
    {
        StartCoroutine(PlayAnimationHide());
    }
    /// <summary>
    /// 加
    /// </summary>
    public void AddNum()
    {
        if (sellNum < backpackControler.CurData.num)
        {
            sellNum++;
            // OnVlueChange reverses this mapping: with 5 held, a quantity of 3 gives (3-1)/(5-1) =
            // 0.5.
            silderNum.value = (float)(((sellNum - 1) * 1.0) / ((backpackControler.CurData.num - 1) * 1.0));
            RefreshCurNum();
        }
    }
    /// <summary>
    /// 减
    /// </summary>
    public void SubNum()
    {
        if (sellNum > 1)
        {
            sellNum--;
            silderNum.value = (float)(((sellNum - 1) * 1.0) / ((backpackControler.CurData.num - 1) * 1.0));
            RefreshCurNum();
        }
    }
    /// <summary>
    /// 最大
    /// </summary>
    public void MaxNum()
    {
        silderNum.value = 1;
        sellNum = backpackControler.CurData.num;
        RefreshCurNum();
    }
    /// <summary>
    /// 滚动条拖动
    /// </summary>
    public void OnVlueChange()
    {
        // Inverse of the mapping in AddNum: value 0.5 with num 5 gives 0.5*4+1 = 3; rounded, as a float
        // step such as 23/24 times 24 falls just short of 23.
        sellNum = Mathf.RoundToInt((float)(silderNum.value * 1.0 * (backpackControler.CurData.num - 1))) + 1;
        RefreshCurNum();
    }
    /// <summary>
    /// 出售
    /// </summary>
    public void OnSale()
    {
        if (backpackControler.CurData != null)
        {
            // Sends the item id and quantity; the pop-up closes whether or not an item was
            // current.
            BackpackAction.GetInstance().SellItem(backpackControler.CurData.id  , sellNum);
            MusicManager.instance.Play(AudioConfig.forge);
        }
        Hide();
    }
    /// <summary>
    /// 批量使用
    /// </summary>
    public void OnBatchUse()
    {
        if (backpackControler.CurData != null)
        {
            // Both the quantity and the item id are narrowed to ushort.
            BackpackAction.GetInstance().ApplyBatchUseProp((ushort)sellNum, (ushort)backpackControler.CurData.id, targetId);
        }
        Hide();
    }
    /// <summary>
    /// 出现动画
    /// </summary>
    /// <returns></returns>
    IEnumerator PlayAnimationShow()
    {
        // The line animation plays to its end before the detail animation starts.
        if (!isHideLine)
        {
            aniLine["LineAni"].speed = 1;
            aniLine.Play();
            while (aniLine.isPlaying)
            {
                yield return 1;
            }
        }
        
        aniDetail["SellAnimation"].speed = 1;
        aniDetail.Play();
    }
    /// <summary>
    /// 消失动画
    /// </summary>
    /// <returns></returns>
    IEnumerator PlayAnimationHide()
    {
        // A negative speed starting at the clip's end plays it backwards: the detail closes first,
        // then the line, and then the object is destroyed.
        aniDetail["SellAnimation"].speed = -1;
        aniDetail["SellAnimation"].time = aniDetail["SellAnimation"].length; ;
        aniDetail.Play();
        while (aniDetail.isPlaying)
        {
            yield return 1;
        }
        if (!isHideLine)
        {
            aniLine["LineAni"].speed = -1;
            aniLine["LineAni"].time = aniLine["LineAni"].length;
            aniLine.Play();
            while (aniLine.isPlaying)
            {
                yield return 1;
            }
        }
        Destroy(gameObject);
    }

    /// <summary>  
    /// 活动控制器（节庆活动） 
    /// </summary>
    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }
}
