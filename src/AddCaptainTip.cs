/*
 * Shows a popup for a newly gained captain. It fills the captain card and description and decides
 * whether the review marker, tip text, recruit button and share button are visible. It also keeps
 * the recruit cost label current every frame. SetCaptain prepares the popup and stores the captain
 * that RuessShare later shares, and OnRecruitCaptain sends a special recruit request and closes
 * the popup. The school and level controllers are fetched from the player on every access rather
 * than cached.
 */
using UnityEngine;

public class AddCaptainTip : MonoBehaviour
{
    public OfficerItem captainItem;

    public UILabel label_ins;

    public UILabel labCost;
    public GameObject recruitButton;
    public GameObject labTip;

    public GameObject shenHeObj;

    public GameObject ShareBT;


    private Officer curCaptain;

    private SchoolHandler schoolController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
        }
    }


    private GuankaController guankaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        }
    }


    /// <summary>
    /// Runs every frame, so the cost label follows changes to the free count. While free recruits
    /// remain it shows the configured free text with the count, such as "x2"; otherwise it shows
    /// the one-time diamond cost from recruit cost entry 3. Nothing changes when that entry is
    /// missing.
    /// </summary>
    void Update()
    {
        CaptainRecruitCostData tempCostData = schoolController.GetCaptainRecruitCostData(3);
        if (tempCostData != null)
        {
            if ( schoolController.dimFreeNum > 0)
            {
                labCost.text = Config.ConfigString[110] + "x" + schoolController.dimFreeNum;
            }
            else
            {
                labCost.text = tempCostData.oneCostDiamond.ToString();
            }
        }
    }


    public void SetCaptain(Officer captain, bool isRecruitTip = false)
    {
        // In examine mode the review marker replaces the tip text only while the SchoolPanel or
        // LimitCaptainPanel is active; otherwise the tip text shows.
        if (AccountControl.isExamineMode)
        {
            SchoolPanel panel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
            LimitCaptainPanel limitPanel = PanelManager.GetInstance().GetPanel(Config.LimitCaptainPanel) as LimitCaptainPanel;
            if ((panel != null && panel.gameObject.activeSelf) || (limitPanel!=null && limitPanel.gameObject.activeSelf))
            {
                shenHeObj.SetActive(true);
                labTip.SetActive(false);
            }
            else
            {
                shenHeObj.SetActive(false);
                labTip.SetActive(true);
            }
        }
        else
        {
            shenHeObj.SetActive(false);
            labTip.SetActive(true);
        }



        if (isRecruitTip)
        {
            recruitButton.SetActive(true);
        }
        else
        {
            recruitButton.SetActive(false);
        }

        captainItem.SetItemValue(captain);
        
        //tip里的评价文字
        if (captain.officerInfo.quality >= 5)
        {
            label_ins.gameObject.SetActive(true);
            label_ins.text = captain.officerInfo.explain;
        }
        else
        {
            label_ins.gameObject.SetActive(false);
        }

        // Two independent ifs. For any channel other than CyteNia outside the Russian area, the else
        // branch hides ShareBT.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
        {
            // Sharing needs more than six entries in the level controller's MapList, so a list of
            // 7 shows the button and a list of 6 hides it.
            if (guankaController.MapList.Count > 6 )
            {
                ShareBT.SetActive(true);
                curCaptain = captain;
            }
            else
            {
                ShareBT.SetActive(false);
            }
        }
        if (AccountControl.Channel == ChannelType.Android_CyteNia)
        {
            FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ShareMission);
            if (state != FunctionShieldState.Open)
            {
                ShareBT.SetActive(false);
            }
            else if (guankaController.MapList.Count > 6)
            {
                ShareBT.SetActive(true);
            }
            else
            {
                ShareBT.SetActive(false);
            }
            // In this channel curCaptain is stored whether or not the button shows, while the
            // Russian branch stores it only when the button is visible.
            curCaptain = captain;
        }
        else if (AccountControl.GetInstance().GetAreaType() != AreaType.Russian)
        {
            ShareBT.SetActive(false);
        }
    }


    /// <summary>
    /// Shares the captain stored by SetCaptain, so it depends on SetCaptain having run along a path
    /// that assigns curCaptain. The CyteNia channel shares through its SDK with an entry from
    /// SharePool; every other channel goes through ShareManager.
    /// </summary>
    public void RuessShare()
    {
        //分享得到新舰长
        if (AccountControl.Channel == ChannelType.Android_CyteNia)
        {
            Debug.Log("cytenia share Capation go>>>>>>");
            ShareInfo type1 = SharePool.GetInfo(ShareType.GetNewCaptain);
            CyteniaGameSDK.toSharePictureType(curCaptain.officerInfo.name.ToString(), "3", type1);
        }
        else
        {
            
            int AreaType = (int)AccountControl.Channel;
            ShareManager.GetInstance().Share_NewCaptain(AccountControl.Channel, curCaptain.officerInfo.name.ToString());
        }
    }

    public void OnClick()
    {
        NGUITools.Destroy(gameObject);
    }

    public void Close()
    {
        NGUITools.Destroy(gameObject);
    }

    public void OnRecruitCaptain()
    {
        // Sends the special recruit request with argument 4, then destroys the popup.
        schoolController.ApplySpecialRecruit(4);
        Close();
    }
}
