/*
 * Draws an integer with one sprite per digit, where spriteList[i] shows the digit for 10^i, so
 * index 0 is the units digit. Setting num resets all sprites, writes each digit, and can add a
 * trailing "J" sprite and a comma after each group of three digits. It then calls UpdatePivot,
 * which lays the visible sprites out right to left from the origin and shifts them to match
 * mPivot. Update can roll num up toward max and copies mAlpha onto the sprites whenever the two
 * differ.
 */
using UnityEngine;

public class UINum : MonoBehaviour
{
    /// <summary>
    /// The highest power of ten examined. Indices 0 to 9 cover all ten digits of a positive int.
    /// </summary>
    public const int MAX = 9;
    public string Prefix;
    public UIWidget.Pivot mPivot;
    /// <summary>
    /// Pixel gap subtracted after each visible sprite during layout.
    /// </summary>
    public int numOffset;
    public bool isHit = false;
    public bool isAdd = false;
    public UISprite[] spriteList;
    private int m_num;
    public UISprite[] commaList;
    public bool isComma = false;
    private float speed = 0.02f;
    private float time = 0f;
    public int max = 0;//滚动最大值
    public bool CanRoll = false;
    public float mAlpha = 1f;
    private float DurationTime = 3f;
    private int Addnum = 1;

    /// <summary>
    /// Setting the pivot re-runs the layout immediately.
    /// </summary>
    public UIWidget.Pivot pivot
    {
        set
        {
            mPivot = value;
            UpdatePivot();
        }
        get
        {
            return mPivot;
        }

    }
    public int num
    {

        set
        {

            //重置数据
            if (commaList != null)
            {
                for (int i = 0; i < commaList.Length; i++)
                {
                    if (commaList[i] != null)
                    {
                        NGUITools.SetActive(commaList[i].gameObject, false);
                    }
                }
            }
            // Every digit sprite is reset to "0" and hidden. A zero in the middle of the number
            // keeps this "0", because the loop below writes nothing where the remainder is smaller
            // than the power.
            if (spriteList != null)
            {
                for (int i = 0; i < spriteList.Length; i++)
                {
                    if (spriteList[i] != null)
                    {
                        spriteList[i].spriteName = Prefix + 0.ToString();
                        NGUITools.SetActive(spriteList[i].gameObject, false);
                        spriteList[i].MakePixelPerfect();
                    }
                }
            }
            //数据赋值
            m_num = value;
            int num1 = m_num;
            int offset = 0;
            // Walks powers from 10^9 down to 10. For 1205: i=3 writes "1" and leaves 205; i=2
            // writes "2" and leaves 5; i=1 is skipped, so sprite 1 keeps "0"; the 5 is written to
            // sprite 0 further down.
            for (int i = MAX; i > 0; i--)
            {
                int num = (int)Mathf.Pow(10, i);
                if (num1 >= num)
                {
                    if (offset == 0)
                    {
                        // offset becomes the digit count at the highest nonzero power (4 for
                        // 1205). It stays 0 for values below 10.
                        offset = i + 1;
                    }

                    if (spriteList != null)
                        if (spriteList.Length > i)
                        {
                            if (spriteList[i] != null)
                            {
                                spriteList[i].spriteName = Prefix + (num1 / num).ToString();
                                spriteList[i].MakePixelPerfect();
                            }

                        }
                    num1 = num1 % num;
                }
            }
            if (spriteList != null)
            {
                // Shows sprites 0 to offset-1. Sprite 0 is shown separately below so that single
                // digits also appear.
                for (int i = 0; i < offset; i++)
                {
                    if (i < spriteList.Length)
                    {
                        if (spriteList[i] != null)
                        {
                            NGUITools.SetActive(spriteList[i].gameObject, true);
                            spriteList[i].MakePixelPerfect();
                        }
                    }
                }
            }
            if (isHit || isAdd)
            {
                // The "J" goes right after the highest digit: index 4 for 1205, and index 1 for a
                // value of 7, since offset 0 is raised to 1. It is skipped when spriteList has no
                // slot at that index.
                int jIndex = Mathf.Max(offset, 1);
                if (jIndex < spriteList.Length)
                {
                    spriteList[jIndex].spriteName = Prefix + ("J");
                    NGUITools.SetActive(spriteList[jIndex].gameObject, true);
                    spriteList[jIndex].MakePixelPerfect();
                }
            }
            if (isComma)
            {
                // Gives the index of the last comma to show. offset 4 gives 0 (one comma), offset
                // 7 gives 1 (two commas), and offset 3 or less gives a negative value (no comma).
                int Ccount = (offset - 1) / 3 - 1;
                if (Ccount >= 0)
                {
                    if (commaList != null)
                    {
                        for (int i = Ccount; i >= 0; i--)
                        {
                            if (commaList[i] != null)
                            {
                                NGUITools.SetActive(commaList[i].gameObject, true);
                            }
                        }
                    }

                }
            }
            if (spriteList != null)
            {
                if (spriteList[0] != null)
                {
                    NGUITools.SetActive(spriteList[0].gameObject, true);
                    // After the loop, num1 holds the units digit, which is written here last.
                    spriteList[0].spriteName = Prefix + (num1).ToString();
                    spriteList[0].MakePixelPerfect();
                }
            }
            UpdatePivot();

        }
        get
        {
            return m_num;
        }


    }

    public float alpha
    {
        //初始化时，使用此方法需要先赋值spriteList[0]
        set
        {
            for (int i = 0; i < spriteList.Length; i++)
            {
                spriteList[i].alpha = value;
            }
            if (isComma)
            {
                for (int i = 0; i < commaList.Length; i++)
                {
                    commaList[i].alpha = value;
                }
            }
        }
        get
        {
            return spriteList[0].alpha;
        }
    }

    void Update()
    {
        if (CanRoll)
        {
            if (num < max)
            {
                // Each frame adds max/29 + 1, so the roll takes about 30 frames. With max 290 the
                // step is 11: from 286 it jumps to 297, and the next frame sets it to 290.
                num += max / 29 + 1;
            }
            else
            {
                num = max;
            }
        }
        // Reads alpha through its getter, which needs spriteList[0] to be assigned.
        if (mAlpha != alpha)
        {
            alpha = mAlpha;
        }
    }
    public void SetNum(int maxnum)
    {
        max = maxnum;
    }
    /// <summary>
    /// Positions the visible sprites from index 0 leftward, starting at x = 0, so the right edge of
    /// the units digit sits at the origin. The Left and Center cases then shift everything by the
    /// total width.
    /// </summary>
    public void UpdatePivot()
    {
        if (spriteList == null)
            return;
        if (spriteList[0] == null)
            return;
        //先获得数字的宽度
        int x = 0;
        for (int i = 0; i < spriteList.Length; i++)
        {
            if (spriteList[i].gameObject.activeSelf)
            {
                // Centers the sprite half a width left of x, then moves x past it and the gap.
                // With two 20-pixel sprites and numOffset 2, they land at -10 and -32, and x ends
                // at -44.
                spriteList[i].transform.localPosition = new Vector3(-spriteList[i].width / 2 + x, 0, 0);
                x -= spriteList[i].width + numOffset;
                if (isComma)
                {
                    // After every third visible sprite, comma (i+1)/3-1 is placed a quarter of its
                    // width left of x, and x moves on by half the comma width.
                    int count = (i + 1) / 3 - 1;
                    if ((i + 1) % 3 == 0 && count < commaList.Length)
                    {
                        commaList[count].transform.localPosition = new Vector3(-commaList[count].width / 4 + x, 0, 0);
                        x -= commaList[count].width / 2;
                    }
                }
            }
        }
        // At this point x is minus the total width. Right keeps the layout as it is.
        switch (mPivot)
        {
            case UIWidget.Pivot.Right:
                break;
            case UIWidget.Pivot.Left:
                for (int i = 0; i < spriteList.Length; i++)
                {
                    // Shifting by -x moves the left edge to the origin. In the example, -10 and
                    // -32 become 34 and 12.
                    spriteList[i].transform.localPosition = new Vector3(spriteList[i].transform.localPosition.x - x, 0, 0);
                }
                if (isComma)
                {
                    for (int i = 0; i < commaList.Length; i++)
                    {
                        commaList[i].transform.localPosition = new Vector3(commaList[i].transform.localPosition.x - x, 0, 0);
                    }
                }
                break;
            case UIWidget.Pivot.Center:
                for (int i = 0; i < spriteList.Length; i++)
                {
                    // x / 2 is integer division, so an odd width loses half a pixel. In the
                    // example, the positions become 12 and -10.
                    spriteList[i].transform.localPosition = new Vector3(spriteList[i].transform.localPosition.x - x / 2, 0, 0);
                }
                if (isComma)
                {
                    for (int i = 0; i < commaList.Length; i++)
                    {
                        commaList[i].transform.localPosition = new Vector3(commaList[i].transform.localPosition.x - x / 2, 0, 0);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Repeats UpdatePivot's width sum without moving anything and returns it as a positive value,
    /// for example 44 for two 20-pixel sprites with numOffset 2.
    /// </summary>
    public int GetSpriteWidth()
    {
        int x = 0;
        for (int i = 0; i < spriteList.Length; i++)
        {
            if (spriteList[i].gameObject.activeSelf)
            {
                x -= spriteList[i].width + numOffset;
                if (isComma)
                {
                    int count = (i + 1) / 3 - 1;
                    if ((i + 1) % 3 == 0 && count < commaList.Length)
                    {
                        x -= commaList[count].width / 2;
                    }
                }
            }
        }
        return -x;
    }
}
