/*
 * Grows a panel's clip region once, at Start, by the extra screen width and height in BasePanel,
 * with each axis switched by its own flag.
 */
using UnityEngine;

public class UIAutoPanelClip : MonoBehaviour {
    public bool AotuWidth = true;
    public bool AotuHeight = true;
    /// <summary>
    /// Guards against resizing twice; baseClipTmp holds the region captured before resizing.
    /// </summary>
    private bool isFinish;
    private Vector4 baseClipTmp = Vector4.zero;
    private Vector3 basePos = Vector3.zero;
	// Use this for initialization
	void Start () {
		if (!isFinish)
        {
            UIPanel ui = GetComponent<UIPanel>();
            if (baseClipTmp.Equals(Vector4.zero))
            {
                baseClipTmp = ui.baseClipRegion;
            }
            int AppendWidth = BasePanel.AppendWidth;
            int AppendHeight = BasePanel.AppendHeight;
            
            if (AotuWidth)
            {
                if (AotuHeight)
                {
                    // baseClipRegion holds centre x, y and size z, w, and moving the centre half
                    // the growth right and down keeps the left and top edges fixed. Example:
                    // (0,0,400,300) with 100 and 60 extra becomes (50,-30,500,360), with the left
                    // edge still at -200 and the top still at 150.
                    ui.baseClipRegion = new Vector4(baseClipTmp.x + AppendWidth / 2,
                                            baseClipTmp.y - AppendHeight / 2,
                                            baseClipTmp.z + AppendWidth,
                                            baseClipTmp.w + AppendHeight);
                }
                else
                {

                    ui.baseClipRegion = new Vector4(baseClipTmp.x + AppendWidth / 2,
                                                baseClipTmp.y,
                                                baseClipTmp.z + AppendWidth,
                                                baseClipTmp.w);
                }
            }
            else if (AotuHeight)
            {
                ui.baseClipRegion = new Vector4(baseClipTmp.x,
                                                     baseClipTmp.y - AppendHeight / 2,
                                                     baseClipTmp.z,
                                                     baseClipTmp.w + AppendHeight);
            }
            isFinish = true;
        }
	}

    void OnEnable()
    {
    }
}
