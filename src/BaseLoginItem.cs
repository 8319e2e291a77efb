using UnityEngine;

/// <summary>
/// The sign-in block of an area on the start panel; each area's item overrides these.
/// </summary>
public class BaseLoginItem : MonoBehaviour
{
    public virtual void Refresh()
    {
    }

    public virtual void SelectServer()
    {
        PanelManager.GetInstance().ShowPanel(Config.ServersPanel, false);
    }

    // Called once the tables are read; the area's item signs in with what it saved.
    public virtual void AutoLogin()
    {
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
