/*
 * Draws one medal wearing slot in one of three states: locked with its opening level, open but
 * empty, or holding a medal shown with its level, quality border and icon. SetItemValue stores the
 * slot and redraws it. OnShowDetail marks the slot's medal as selected on the medal controller,
 * then opens the medal panel's detail view.
 */
using UnityEngine;

public class WearingMedalItem : MonoBehaviour, IItemValue
{
    public UILabel labLock;
    public UILabel labMedalLv;
    public UISprite medalBorder;
    public UIIcon medalIcon;

    public GameObject medalObj;
    public GameObject lockObj;
    public GameObject unlockObj;

    private MedalLimitData medalLimitData;

    public void SetItemValue(object item)
    {
        medalLimitData = (MedalLimitData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return medalLimitData;
    }

    void Refresh()
    {
        if (medalLimitData != null)
        {
            if (medalLimitData.IsOpen)
            {
                Medals medal = medalController.GetMedalByWearingId(medalLimitData.wearingMedalId);
                if (medal != null)
                {
                    lockObj.SetActive(false);
                    unlockObj.SetActive(false);
                    medalObj.SetActive(true);
                    // A level of 0 leaves the label blank rather than showing Lv0.
                    labMedalLv.text = medal.level > 0 ? "Lv" + medal.level : string.Empty;
                    medalBorder.spriteName = medalLimitData.GetBorderSpriteName(medal.medalInfo.quality);
                    medalIcon.SetIcon(medal.medalInfo);
                }
                else
                {
                    medalObj.SetActive(false);
                    lockObj.SetActive(false);
                    unlockObj.SetActive(true);
                    // Empty and locked slots use the border for quality 0.
                    medalBorder.spriteName = medalLimitData.GetBorderSpriteName(0);
                }
            }
            else
            {
                medalObj.SetActive(false);
                unlockObj.SetActive(false);
                lockObj.SetActive(true);
                // Config text 3541 has {LEVEL} replaced by the slot's opening level.
                labLock.text = Config.ConfigString[3541].Replace("{LEVEL}", medalLimitData.medalLimitInfo.openNeedLv.ToString());
                medalBorder.spriteName = medalLimitData.GetBorderSpriteName(0);
            }
        }
        else
        {
            // Without data, the slot looks locked but shows no text.
            lockObj.SetActive(true);
            medalObj.SetActive(false);
            unlockObj.SetActive(false);
            labLock.text = string.Empty;
        }
    }

    public void OnShowDetail()
    {
        // Nothing happens for a locked or empty slot. This reads medalLimitData directly, so
        // SetItemValue must have run first.
        if (medalLimitData.IsOpen)
        {
            Medals medal = medalController.GetMedalByWearingId(medalLimitData.wearingMedalId);
            if (medal != null)
            {
                // Stored first, so the selection is already set when ShowMedalDetail runs.
                medalController.selectMedal = medal;
                MedalPanel medalPanel = PanelManager.GetInstance().GetPanel(Config.MedalPanel) as MedalPanel;
                if (medalPanel != null)
                {
                    medalPanel.ShowMedalDetail();
                }
            }
        }
    }

    private MedalController medalController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Medal) as MedalController; }
    }
}
