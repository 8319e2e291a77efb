/*
 * Asks the player to leave a store comment. Exit opens the stored url through GameManager, closes
 * this tip and opens the second comment tip, while Back only closes.
 */
using UnityEngine;

/// <summary>
/// 评论提示框
/// </summary>
public class CommentTip : MonoBehaviour
{
    /// <summary>
    /// Stays empty unless SetUrl is called before Exit.
    /// </summary>
    private string url = string.Empty;

    /// <summary>
    /// 退出
    /// </summary>
    public void Exit()
    {
        GameManager.GetInstance().ToShopComment(url);
        NGUITools.Destroy(this.gameObject);
        TipManager.GetInstance().ShowCommentTip2();


    }
    /// <summary>
    /// 返回
    /// </summary>
    public void Back()
    {
        NGUITools.Destroy(this.gameObject);
    }

    public void SetUrl(string tUrl)
    {
        url = tUrl;
    }
}
