using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guild stage map. stagePoints are the stage markers in the order of the controller's
/// GuankaList; the map scrolls to the first stage whose State is 0 (the one being fought).
/// </summary>
public class GuildGuankaPanel : BasePanel
{
    public UIPanel mapPanel;
    public List<Transform> stagePoints;

    private static GuildGuankaPanel instance;

    private Vector3 initMapPos;
    private Vector2 initClipOffset;

    public static GuildGuankaPanel GetInstance()
    {
        return instance;
    }

    private GuildGuankaController guildGuankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController; }
    }

    public override IEnumerator Init()
    {
        instance = this;
        initMapPos = mapPanel.transform.localPosition;
        initClipOffset = mapPanel.clipOffset;
        return base.Init();
    }

    public override void Refresh()
    {
        base.Refresh();
        SetPos();
    }

    public void SetPos()
    {
        for (int i = 0; i < stagePoints.Count && i < guildGuankaController.GuankaList.Count; i++)
        {
            if (guildGuankaController.GuankaList[i].State == 0)
            {
                // Moving the panel and its clip offset by the same amount keeps the view steady.
                float dx = stagePoints[i].localPosition.x;
                mapPanel.transform.localPosition = new Vector3(initMapPos.x - dx, initMapPos.y, initMapPos.z);
                mapPanel.clipOffset = new Vector2(initClipOffset.x + dx, initClipOffset.y);
                return;
            }
        }
        mapPanel.transform.localPosition = initMapPos;
        mapPanel.clipOffset = initClipOffset;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
