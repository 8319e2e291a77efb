/*
 * A lazily built singleton placed under PanelManager's base window, with a mask object that holds
 * a background child. Every StartLoading adds its type to a set, and the mask appears either at
 * once or, with a delay, from Update once the delay has passed. EndLoading hides the mask only
 * when every type has ended. Because the types are kept in a set, starting the same type twice
 * needs only one EndLoading.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "waiting" overlay under the UI root: shown while any started wait (by type) has not ended;
/// a delay keeps it hidden for short waits.
/// </summary>
public class LoadingControl : MonoBehaviour
{
    private static LoadingControl instance;

    public GameObject mask;
    public GameObject background;

    private HashSet<int> loadingTypes = new HashSet<int>();
    private float showTime;

    public static LoadingControl GetInstance()
    {
        if (instance == null)
        {
            // The objects are created in code, so the mask starts hidden and the background sits
            // inside it.
            GameObject go = NGUITools.AddChild(PanelManager.GetInstance().baseWindow);
            go.name = "LoadingControl";
            instance = go.AddComponent<LoadingControl>();
            instance.mask = NGUITools.AddChild(go);
            instance.mask.name = "mask";
            instance.mask.SetActive(false);
            instance.background = NGUITools.AddChild(instance.mask);
            instance.background.name = "background";
        }
        return instance;
    }

    public void StartLoading(int type, bool isShowBackground = false, float delay = 0f)
    {
        // A type that is already waiting is stored once.
        loadingTypes.Add(type);
        // The background follows the most recent call, even when the mask is already up.
        background.SetActive(isShowBackground);
        // A new delay is taken only while the mask is hidden. Starting at time 10 with delay 0.5
        // sets showTime to 10.5, and Update then shows the mask if a wait is still open.
        if (!mask.activeSelf)
        {
            showTime = Time.time + delay;
            mask.SetActive(delay <= 0f);
        }
    }

    public void EndLoading(int type)
    {
        loadingTypes.Remove(type);
        if (loadingTypes.Count == 0)
        {
            mask.SetActive(false);
        }
    }

    public bool IsLoading()
    {
        return loadingTypes.Count > 0;
    }

    void Update()
    {
        // If every wait ends before showTime, the mask never appears.
        if (loadingTypes.Count > 0 && !mask.activeSelf && Time.time >= showTime)
        {
            mask.SetActive(true);
        }
    }

    void OnDestroy()
    {
        // Clearing the static reference makes the next GetInstance build a new overlay.
        if (instance == this)
        {
            instance = null;
        }
    }
}
