/*
 * Invites the player to a fan page. Accepting records a per-player PlayerPrefs flag, reports
 * through SystemOptionAction, opens the page through the SDK and closes the tip.
 */
using UnityEngine;

public class FacebookFansTip : MonoBehaviour
{
    private string url = string.Empty;

    public void clickyes()
    {
        // The key includes the player id, so each account on the device is flagged separately.
        PlayerPrefs.SetInt("FacebookFansTip" + GameManager.GetInstance().GetPlayer().id, 1);
        SystemOptionAction.GetInstance().ApplyShopComment(2);
        SJSdk.GetInstance().GotoFans();
        NGUITools.Destroy(this.gameObject);
    }

    public void clickcancel()
    {
        NGUITools.Destroy(this.gameObject);
    }

    public void SetUrl(string tUrl)
    {
        url = tUrl;
    }
}
