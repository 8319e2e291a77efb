using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every full-screen panel. PanelManager builds a panel once (Init), then on each opening
/// activates it, runs Show and calls Refresh.
/// </summary>
public class BasePanel : MonoBehaviour
{
    // The layout is authored for 1280x720; a wider or taller screen gives the extra virtual pixels.
    public const int DesignWidth = 1280;
    public const int DesignHeight = 720;

    public static int AppendWidth = 0;
    public static int AppendHeight = 0;

    public virtual IEnumerator Init()
    {
        yield break;
    }

    public virtual IEnumerator Show()
    {
        yield break;
    }

    public virtual void Refresh()
    {
    }

    public virtual void ReturnBack()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    public virtual void Destory()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Works out how many virtual pixels the screen has beyond the design size; the UIAuto*
    /// components spread them over their grids and clips.
    /// </summary>
    public static void AdaptiveUI()
    {
        AppendWidth = 0;
        AppendHeight = 0;
        if (Screen.width <= 0 || Screen.height <= 0)
        {
            return;
        }
        float aspect = (float)Screen.width / Screen.height;
        float design = (float)DesignWidth / DesignHeight;
        if (aspect > design)
        {
            AppendWidth = Mathf.RoundToInt(DesignHeight * aspect) - DesignWidth;
        }
        else if (aspect < design)
        {
            AppendHeight = Mathf.RoundToInt(DesignWidth / aspect) - DesignHeight;
        }
    }

    public static void DelAllItem(UIGrid grid)
    {
        if (grid == null)
        {
            return;
        }
        Transform t = grid.transform;
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            GameObject child = t.GetChild(i).gameObject;
            child.transform.parent = null;
            Destroy(child);
        }
    }
}
