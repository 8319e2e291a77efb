/*
 * Draws a grid cell for one speed-up card. SetItemValue shows the card's count and icon,
 * SetTimeToDimTip stores the parameter string, and UseSpeedUpCard spends one card with that
 * string.
 */
using UnityEngine;

/// <summary>
/// 加速卡格子
/// </summary>
public class SpeedUpCardItem : MonoBehaviour , IItemValue
{
    public UILabel countLabel;
    public UIIcon icon;
    private BackpackData data;
    private TimeToDimTip timeToDimTip;
    private string SpeedUpCardParameters;

    public void SetTimeToDimTip(TimeToDimTip tTimeToDimTip, string tSpeedUpCardParameters)
    {
        this.timeToDimTip = tTimeToDimTip;
        this.SpeedUpCardParameters = tSpeedUpCardParameters;
    }

    public void SetItemValue(object item)
    {
        data = (BackpackData)item;
        countLabel.text = data.num.ToString();
        icon.SetIcon<BackpackData>(data);
    }

    public object GetItemValue()
    {
        return data;
    }

    public void UseSpeedUpCard()
    {
        // Uses exactly one card per call; the parameter string is null until SetTimeToDimTip runs.
        BackpackAction.GetInstance().UseSpeedUpCard(data.id, 1, SpeedUpCardParameters);
    }
}
