/*
 * Draws one clickable row of the exchange list. SetItem shows the required item of one convert
 * entry and highlights the row when it matches the selection of the exchange widget on
 * ManagerBlueMapPanel. A click makes this row the selection, zeroes the slider and count, and
 * refreshes that panel so every row re-checks its highlight.
 */
using UnityEngine;

public class AircraftCarrierToggleItem : MonoBehaviour
{
    public GameObject selectObj;
    public UIIcon icon;
    public UILabel nameLabel;
    CvPageConvertInfo info;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = go => SelectInfo();
    }

    public void SetItem(CvPageConvertInfo tInfo)
    {
        info = tInfo;
        BackpackInfo bInfo = ItemPool.GetBackPackInfo(info.convertNeedItemId);
        // With no backpack info for the id, the icon, name and highlight keep whatever they showed
        // before.
        if (bInfo != null)
        {
            icon.SetIcon<BackpackInfo>(bInfo);
            nameLabel.text = bInfo.name;
            ManagerBlueMapPanel panel = (ManagerBlueMapPanel)PanelManager.GetInstance().GetPanel(Config.ManagerBlueMapPanel);
            // If the panel is not loaded, the row is shown unselected.
            if (panel != null)
            {
                if (panel.AircraftCarrier.SelectAircraftCarrierItemId == bInfo.id)
                {
                    selectObj.SetActive(true);
                }
                else
                {
                    selectObj.SetActive(false);
                }
            }
            else
            {
                selectObj.SetActive(false);
            }
        }
    }

    public void SelectInfo()
    {
        ManagerBlueMapPanel mPanel = (ManagerBlueMapPanel)PanelManager.GetInstance().GetPanel(Config.ManagerBlueMapPanel);
        if (mPanel != null)
        {
            // The slider and sellNum are both cleared before the refresh, so the newly chosen item
            // starts from 0 rather than from the old count.
            mPanel.AircraftCarrier.SelectAircraftCarrierItemId = info.convertNeedItemId;
            mPanel.AircraftCarrier.silderNum.value = 0;
            mPanel.AircraftCarrier.sellNum = 0;
            mPanel.Refresh();
        }
    }
}
