using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the panels (from the prefab Config.PanelPath + name) under the UI root, shows one at a
/// time and keeps the order they were opened in for ShowPreviousWindow.
/// </summary>
public class PanelManager : MonoBehaviour
{
    private static PanelManager instance;

    // Parent of every panel and tip: the UI root.
    public GameObject baseWindow;

    private Dictionary<string, BasePanel> panels = new Dictionary<string, BasePanel>();
    private List<string> creating = new List<string>();
    private List<string> history = new List<string>();
    private BasePanel currentPanel;
    private string currentName;

    public static PanelManager GetInstance()
    {
        if (instance == null)
        {
            GameObject root = null;
            if (GameManager.GetInstance() != null && GameManager.GetInstance().uiRoot != null)
            {
                root = GameManager.GetInstance().uiRoot.gameObject;
            }
            else
            {
                UIRoot uiRoot = (UIRoot)Object.FindObjectOfType(typeof(UIRoot));
                if (uiRoot == null)
                {
                    uiRoot = new GameObject("UIRoot").AddComponent<UIRoot>();
                }
                root = uiRoot.gameObject;
            }
            instance = root.GetComponent<PanelManager>();
            if (instance == null)
            {
                instance = root.AddComponent<PanelManager>();
            }
            instance.baseWindow = root;
        }
        return instance;
    }

    public BasePanel GetPanel(string panelName)
    {
        BasePanel panel;
        if (panels.TryGetValue(panelName, out panel) && panel != null)
        {
            return panel;
        }
        return null;
    }

    public BasePanel GetCurrentPanel()
    {
        return currentPanel;
    }

    /// <summary>
    /// Builds the panel and runs its Init once; it stays hidden unless isActive.
    /// </summary>
    public IEnumerator CreatePanel(string panelName, bool isActive = false)
    {
        while (creating.Contains(panelName))
        {
            yield return null;
        }
        if (GetPanel(panelName) != null)
        {
            yield break;
        }
        GameObject prefab = ResManager.LoadExist(Config.PanelPath + panelName) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("PanelManager: no panel " + panelName);
            yield break;
        }
        creating.Add(panelName);
        GameObject go = NGUITools.AddChild(baseWindow, prefab);
        go.name = panelName;
        // A panel prefab's root carries its UIPanel, as NGUI's panel prefabs do.
        if (go.GetComponent<UIPanel>() == null)
        {
            go.AddComponent<UIPanel>();
        }
        BasePanel panel = go.GetComponent<BasePanel>();
        panels[panelName] = panel;
        yield return StartCoroutine(panel.Init());
        creating.Remove(panelName);
        if (panel != currentPanel)
        {
            go.SetActive(isActive);
        }
    }

    public void ShowPanel(string panelName, bool keepPrevious = false, bool clearHistory = false)
    {
        StartCoroutine(ShowPanelCoroutine(panelName, keepPrevious, clearHistory));
    }

    /// <summary>
    /// keepPrevious leaves the current panel visible under the new one (a popup); clearHistory
    /// forgets the way back, so ShowPreviousWindow has nothing before this panel.
    /// </summary>
    public IEnumerator ShowPanelCoroutine(string panelName, bool keepPrevious = false, bool clearHistory = false)
    {
        yield return StartCoroutine(CreatePanel(panelName, false));
        BasePanel panel = GetPanel(panelName);
        if (panel == null)
        {
            yield break;
        }
        if (clearHistory)
        {
            history.Clear();
        }
        else if (currentPanel != null && currentPanel != panel)
        {
            history.Remove(currentName);
            history.Add(currentName);
        }
        // Opening a panel that is already on the way back drops everything after it.
        int index = history.IndexOf(panelName);
        if (index >= 0)
        {
            history.RemoveRange(index, history.Count - index);
        }
        if (currentPanel != null && currentPanel != panel && !keepPrevious)
        {
            currentPanel.gameObject.SetActive(false);
        }
        yield return StartCoroutine(Open(panelName, panel));
    }

    public void ShowPreviousWindow()
    {
        StartCoroutine(ShowPrevious());
    }

    private IEnumerator ShowPrevious()
    {
        // After a scene change (BattleController.ChangeSceneE) nothing is on the way back but the main screen it built.
        if (history.Count == 0 && currentName != Config.PlayerPanel)
        {
            history.Add(Config.PlayerPanel);
        }
        while (history.Count > 0)
        {
            string previous = history[history.Count - 1];
            history.RemoveAt(history.Count - 1);
            BasePanel panel = GetPanel(previous);
            if (panel == null)
            {
                continue;
            }
            if (currentPanel != null && currentPanel != panel)
            {
                currentPanel.gameObject.SetActive(false);
            }
            yield return StartCoroutine(Open(previous, panel));
            yield break;
        }
    }

    private IEnumerator Open(string panelName, BasePanel panel)
    {
        currentPanel = panel;
        currentName = panelName;
        panel.gameObject.SetActive(true);
        yield return StartCoroutine(panel.Show());
        if (panel != null && panel.gameObject.activeSelf)
        {
            panel.Refresh();
        }
    }

    public void RefrushCurrentPanel()
    {
        if (currentPanel != null && currentPanel.gameObject.activeSelf)
        {
            currentPanel.Refresh();
        }
    }

    /// <summary>
    /// Destroys every panel (before a scene change); unload also frees the unused assets.
    /// </summary>
    public IEnumerator ClearAndUnLoad(bool unload)
    {
        foreach (BasePanel panel in new List<BasePanel>(panels.Values))
        {
            if (panel != null)
            {
                panel.Destory();
            }
        }
        panels.Clear();
        history.Clear();
        currentPanel = null;
        currentName = null;
        if (unload)
        {
            yield return Resources.UnloadUnusedAssets();
        }
    }
}
