using UnityEngine;

/// <summary>
/// Activity build. 活动图标上左下右的ui图标
/// </summary>
public class ActivityBuild : MonoBehaviour {

    /// <summary>
    /// Handler with an empty body; clicking the icon does nothing.
    /// </summary>
    void OnClick()
    {
    }
}
