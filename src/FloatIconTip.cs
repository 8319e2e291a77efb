using UnityEngine;

public class FloatIconTip : FloatTip
{
    public UIIcon icon;

    /// <summary>
    /// 配置头像
    /// </summary>
    /// <param name="obj">Object.</param>
    public void SetIcon(object obj)
    {
        icon.SetIcon(obj);
    }
}
