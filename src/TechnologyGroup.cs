/*
 * Shows the guild's current technology in three labels. Awake registers the component as the
 * static instance, and OnDestroy clears it only while it still points here, so GetInstance returns
 * null once the page is gone.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guild technology page: the technology being contributed to and its progress.
/// </summary>
public class TechnologyGroup : MonoBehaviour
{
    private static TechnologyGroup instance;
    public UILabel labName;
    public UILabel labLevel;
    public UILabel labProgress;

    private GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

    public static TechnologyGroup GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public void Refresh()
    {
        // Missing data or a missing info row blanks all three labels instead of throwing. Progress
        // reads as NowNum/needExp, for example 40/100.
        GuildTechnologyData data = guildController.CurTecData;
        GuildInfo info = data != null ? data.GetInfo : null;
        labName.text = info != null ? info.name : string.Empty;
        labLevel.text = info != null ? "Lv." + info.level : string.Empty;
        labProgress.text = data != null && info != null ? data.NowNum + "/" + info.needExp : string.Empty;
    }
}
