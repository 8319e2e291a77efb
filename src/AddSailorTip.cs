/*
 * Displays a caught sailor in its SailorItem; OnClick and Close both just destroy the tip's
 * GameObject.
 */
using UnityEngine;

/// <summary>
/// 抓到船员
/// </summary>
public class AddSailorTip : MonoBehaviour
{
    public SailorItem sailorItem;

    /// <summary>
    /// 抓到的船员
    /// </summary>
    /// <param name="sailor"></param>
    public void SetSailor(SailorData sailor)
    {
        sailorItem.SetItemValue(sailor);
    }

    public void OnClick()
    {
        NGUITools.Destroy(this.gameObject);
    }

    public void Close()
    {
        NGUITools.Destroy(this.gameObject);
    }

}
