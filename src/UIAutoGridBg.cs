/*
 * Resizes a background to fit a grid's rows whenever the grid's child count changes.
 */
using UnityEngine;

public class UIAutoGridBg : MonoBehaviour {
    public UIWidget bg;
    public UIGrid grid;
    public int startHeight;

    private int count;


    void Start()
    {
        if (bg == null)
        {
            bg = GetComponent<UIWidget>();
        }
    }

    void Update()
    {
        if (bg != null && count != grid.GetChildList().Count)
        {
            count = grid.GetChildList().Count;

            int line = 1;
            if (grid.maxPerLine > 0)
            {
                // Rows round up: 7 children at 3 per line give 3 rows, so the height is
                // startHeight + 3 × cellHeight.
                line = count / grid.maxPerLine + (count % grid.maxPerLine > 0 ? 1 : 0);
            }
            bg.height = (int)(startHeight + line * grid.cellHeight);
        }
    }
}
