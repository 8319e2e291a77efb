/*
 * On Awake, raises cellHeight to spread the extra screen height BasePanel.AppendHeight (halved if
 * asked) over the gaps between a grid's cells.
 */
using UnityEngine;

public class UIAutoGridHeight : MonoBehaviour {
    public int cellInitHeight;//cell基础高度
    public bool isUseHalfScreen;  //重排列用多少可用区域长度
    public int defaultCellCount;
    void Awake()
    {
        UIGrid grid = GetComponent<UIGrid>();
        if (grid != null)
        {
            //计算长宽
            
            int children = grid.transform.childCount;
            // With one or no child, defaultCellCount stands in as the cell count.
            if (children - 1 <= 0)
            {
                children = defaultCellCount;
            }
            int tAppendHeight = BasePanel.AppendHeight;
            if (isUseHalfScreen)
            {
                tAppendHeight >>= 1;
            }

            if (children - 1 > 0)
            {
                // Example: AppendHeight 120 and 4 cells add 120/3 = 40 per cell; integer division
                // drops any remainder.
                grid.cellHeight = cellInitHeight + tAppendHeight / (children - 1);
            }
            else
            {
                Debug.LogError("Auto grid need more than 1 cell!");
            }
        }
        else
        {
            Debug.LogError("This script need a 'Grid' object!  GameObject : " + gameObject);
        }
    }
}
