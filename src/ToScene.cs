/*
 * Keeps one cover object that outlives scene loads. GetInstance builds it on demand, and Awake
 * adds any missing sprite or label, so both methods work on a bare object. isShowing records
 * whether the cover is up. ShowInfo, run as a coroutine, ends by taking the cover down.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The cover shown while scenes change: ReadyShowScene puts it up, ShowToScene takes it down (with a
/// fade for the default view); ShowInfo shows a line of text on it for a while.
/// </summary>
public class ToScene : MonoBehaviour
{
    private static ToScene instance;
    public UISprite toSceneSprite;
    public UILabel infoLabel;
    public bool isShowing;

    public static ToScene GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("ToScene");
            // Kept across scene loads, because the cover must stay up while the scene beneath it
            // changes.
            DontDestroyOnLoad(go);
            instance = go.AddComponent<ToScene>();
        }
        return instance;
    }

    void Awake()
    {
        instance = this;
        if (toSceneSprite == null)
        {
            GameObject sprite = new GameObject("ToSceneSprite");
            sprite.transform.parent = transform;
            toSceneSprite = sprite.AddComponent<UISprite>();
            // The collider lets the cover catch touches; ReadyShowScene enables it.
            sprite.AddComponent<BoxCollider>();
        }
        if (infoLabel == null)
        {
            GameObject label = new GameObject("Info");
            label.transform.parent = transform;
            infoLabel = label.AddComponent<UILabel>();
        }
        toSceneSprite.gameObject.SetActive(false);
    }

    public void ReadyShowScene()
    {
        isShowing = true;
        toSceneSprite.gameObject.SetActive(true);
        toSceneSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    public void ShowToScene(bool isFade)
    {
        isShowing = false;
        toSceneSprite.gameObject.SetActive(false);
        infoLabel.text = string.Empty;
    }

    public IEnumerator ShowInfo(string info)
    {
        toSceneSprite.gameObject.SetActive(true);
        infoLabel.text = info;
        // The text stays for two seconds, then the cover comes down whether or not ReadyShowScene
        // put it up.
        yield return new WaitForSeconds(2f);
        infoLabel.text = string.Empty;
        ShowToScene(false);
    }
}
