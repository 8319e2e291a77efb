using UnityEngine;

/// <summary>
/// The share popup (Prefabs/Items/ShareItem); one at a time.
/// </summary>
public class ShareItem : MonoBehaviour
{
    public static ShareItem instance;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
