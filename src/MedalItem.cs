/*
 * Shows a medal's name, or its id when it has no table row, and its level; a click stores the
 * medal as the medal controller's selection, then asks the medal panel to show its detail.
 */
using UnityEngine;

/// <summary>
/// A lit medal in the medal panel's list; a click shows its detail.
/// </summary>
public class MedalItem : MonoBehaviour
{
    public UILabel labName;
    public UILabel labLevel;

    private Medals medal;

    public void SetItemValue(Medals medal)
    {
        this.medal = medal;
        labName.text = medal.medalInfo != null ? medal.medalInfo.name : medal.id.ToString();
        labLevel.text = "Lv" + medal.level;
    }

    void OnClick()
    {
        MedalController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Medal) as MedalController;
        controller.selectMedal = medal;
        MedalPanel panel = PanelManager.GetInstance().GetPanel(Config.MedalPanel) as MedalPanel;
        // GetPanel gives null until the panel is built.
        if (panel != null)
        {
            panel.ShowMedalDetail();
        }
    }
}
