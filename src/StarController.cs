using UnityEngine;

/// <summary>
/// Sits on the scene's root next to GameManager: the channel, store and language the build runs as.
/// </summary>
public class StarController : MonoBehaviour
{
    private static StarController instance;

    public ChannelType channel = ChannelType.App_Store;
    public StoreType BranchChannel = StoreType.GOOGLE_PLAY;
    public GameLanguage language = GameLanguage.Chinese;

    public static StarController GetInstance()
    {
        if (instance == null)
        {
            instance = (StarController)Object.FindObjectOfType(typeof(StarController));
        }
        return instance;
    }

    void Awake()
    {
        instance = this;
    }
}
