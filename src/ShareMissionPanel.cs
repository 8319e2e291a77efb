/*
 * Lists share missions and lets the player claim the combined reward once every mission is shared.
 * Refresh copies the controller's counters into the labels and into curusedNums and shareAllNums.
 * getReward compares those two cached fields, so it acts on the values from the last Refresh.
 * OnEnable calls Refresh each time the panel becomes active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShareMissionPanel : BasePanel
{
    #region private API
    private UIItemListPool sharemissionlistPool = new UIItemListPool();
    /// <summary>
    /// Both start at zero and are updated only by Refresh.
    /// </summary>
    private int curusedNums = 0;
    private int shareAllNums = 0;
    #endregion
    #region system function
    public UIGrid itemGrid;
    public UILabel diaCount;
    public UILabel curNums;
    public GameObject bt_Get;
    public GameObject bt_isGet;
    private void Start()
    {
    }
    #endregion
    ShareMissionController sharemissioncontroller
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShareMission) as ShareMissionController; }
    }

    public override IEnumerator Init()
    {
        sharemissionlistPool.Init(Config.ShareMissionItem, 5, itemGrid.gameObject);
        UIEventListener.Get(bt_Get).onClick = delegate { getReward(); };
        ArenaPanel.Button(gameObject, "BtnClose").onClick = delegate { OnClose(); };
        itemGrid.Reposition();
        return base.Init();
    }

    public override IEnumerator Show()
    {
        return base.Show();
    }

    public override void Refresh()
    {
        diaCount.text = sharemissioncontroller.getDiaNums.ToString();
        curNums.text = sharemissioncontroller.CurNums.ToString() + "/" + sharemissioncontroller.GetShareMissionList().Count.ToString();
        List<ShareMissionData> showList = sharemissioncontroller.GetShareMissionList();
		curusedNums = sharemissioncontroller.CurNums;
		shareAllNums = sharemissioncontroller.GetShareMissionList().Count;
        // A status of 0 shows the claim button; any other value shows the claimed marker.
        if (sharemissioncontroller.getStatue == 0)
        {
            bt_Get.SetActive(true);
            bt_isGet.SetActive(false);
        }
        else
        {
            bt_isGet.SetActive(true);
            bt_Get.SetActive(false);
        }

        sharemissionlistPool.Refresh(showList, "SetItemValue");
        itemGrid.Reposition();
        base.Refresh();

    }
    public void OnEnable()
    {
        Refresh();
		
    }
    public void getReward()
    {  
        // With 2 of 3 missions shared, a floating tip from the config strings is shown; with 3 of
        // 3, the reward request is sent.
        if(curusedNums <shareAllNums)
        {
            TipManager.GetInstance().ShowFloatTip(Config.ConfigString[3540]);
        }
        else
        {
            ShareMissionAction.GetInstance.GetShareMissionReward();
        }
    }
    public void OnClose()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
        MusicManager.instance.Play(AudioConfig.UI_Return_BT);
    }

}
