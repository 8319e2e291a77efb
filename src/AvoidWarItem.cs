/*
 * Shows one avoid-war option as a list row, with its hour count followed by config text 627 and
 * its diamond cost. SetItemValue stores the data and redraws the row. A click on the row hands the
 * option's index and this row's GameObject to the open MilitaryRankPanel, and does nothing when
 * that panel isn't found.
 */
using UnityEngine;

public class AvoidWarData
{
    public byte avoidWarHour;
    public ushort costDiamond;

    public byte index;
}

public class AvoidWarItem : MonoBehaviour, IItemValue
{
    public UILabel labHour;
    public UILabel labCost;

    private AvoidWarData avoidWarData;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = go => OnChecked();
    }

    public void SetItemValue(object item)
    {
        avoidWarData = (AvoidWarData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return this.avoidWarData; 
    }

    public void Refresh()
    {
        this.labHour.text = avoidWarData.avoidWarHour + Config.ConfigString[627];
        this.labCost.text = avoidWarData.costDiamond.ToString();
    }

    public void OnChecked()
    {
        MilitaryRankPanel Panel = PanelManager.GetInstance().GetPanel(Config.MilitaryRankPanel) as MilitaryRankPanel;
        if (Panel != null)
        {
            Panel.CheckAvoidIndex(this.avoidWarData.index, this.gameObject);
        }
    }
}
