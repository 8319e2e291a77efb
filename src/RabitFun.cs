/// <summary>
/// Static UI helpers. InitLabel sets a label's text or logs an error when the label is null, and
/// RefreshActivePanel refreshes a named panel only if it exists and is active.
/// </summary>
public class RabitFun
{
    public RabitFun()
    {
    }

    public static void InitLabel(UILabel label, string str)
    {
        if (label != null)
        {
            label.text = str;
        }
        else
        {
            UnityEngine.Debug.LogError("label is empty");
        }
    }

    public static void RefreshActivePanel(string panelname)
    {
        var obj = PanelManager.GetInstance().GetPanel(panelname);
        if (obj != null && obj.gameObject.activeSelf)
        {
            obj.Refresh();
        }
    }
}
