/*
 * Fills a popup tip with an item icon and a line of text that gives the item's name and count,
 * then destroys the popup when it is closed. The line comes either from a configured message
 * template or as a plain "name x count" line.
 */
using UnityEngine;

public class AddCaptainPieceTip : MonoBehaviour
{
    public UILabel labTip;
    public UIIcon icon;
    public GameObject shenHeObj;
    public void Refresh(OfficerInfo captainInfo,BackpackInfo info, byte count)
    {
        // In examine mode the shenHeObj marker shows only while the SchoolPanel or
        // LimitCaptainPanel is open and active. In every other case it is hidden.
        if (AccountControl.isExamineMode)
        {
            SchoolPanel panel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
            LimitCaptainPanel limitPanel = PanelManager.GetInstance().GetPanel(Config.LimitCaptainPanel) as LimitCaptainPanel;
            if ((panel != null && panel.gameObject.activeSelf) || (limitPanel != null && limitPanel.gameObject.activeSelf))
            {
                shenHeObj.SetActive(true);       
            }
            else
            {
                shenHeObj.SetActive(false);   
            }
        }
        else
        {
            shenHeObj.SetActive(false);
        }

        icon.SetIcon(info);
        // Config string 2078 is a template: {NAME} becomes the item name and {NUM} the count, so a
        // count of 3 fills {NUM} with "3".
        string str = Config.ConfigString[2078].Replace("{NAME}", info.name);
        labTip.text = str.Replace("{NUM}",count.ToString());
    }

    public void Refresh(CaptainPieceData data,byte count)
    {
        BackpackInfo info = ItemPool.GetBackPackInfo(data.pieceID);
        icon.SetIcon(info);
        labTip.text = info.name +" x "+count.ToString(); 
    }

    public void AnimationStart()
    {
    }
    public void OnClose()
    {
        NGUITools.Destroy(gameObject);        
    }
}
