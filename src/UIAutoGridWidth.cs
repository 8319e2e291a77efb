/*
 * On Awake, raises cellWidth to spread the extra screen width BasePanel.AppendWidth over the gaps
 * between a grid's cells, as the height version does.
 */
using UnityEngine;

public class UIAutoGridWidth : MonoBehaviour {
    public int cellInitWidth;
    public bool isUseHalfScreen;
    public bool isUseFourScreen;
    public int defaultCellCount;
    void Awake()
    {
        UIGrid grid = GetComponent<UIGrid>();
        if (grid != null)
        {
            int children = grid.transform.childCount;
            if (children - 1 <= 0)
            {
                children = defaultCellCount;
            }
            int tAppendWidth = BasePanel.AppendWidth;
            // Half screen takes precedence over quarter screen when both are set; the shifts halve
            // or quarter the extra width, so 100 becomes 50 or 25.
            if (isUseHalfScreen)
            {
                tAppendWidth >>= 1;
            }
            else if (isUseFourScreen)
            {
                tAppendWidth >>= 2;
            }

            if (children - 1 > 0)
            {
                grid.cellWidth = cellInitWidth + tAppendWidth / (children - 1);
                
            }
            else
            {
                Debug.LogError("Auto grid need more than 1 cell!");
            }
        }
        else
        {
            Debug.LogError("This script need a 'Grid' object!");
        }
    }
}
