/*
 * Checks the NGUI helper widgets frame by frame: UINum's digit sprites, commas, hit mark, pivot
 * and rolling count; the label and clip helpers that grow by BasePanel's screen margins; and
 * Tools_UIWrapContent's reuse of a fixed set of row items. Each test builds its objects by hand
 * and advances frames through EngineLoop, which the constructor resets because xUnit makes a new
 * instance for every test.
 */
using UnityEngine;
using Xunit;

public class WidgetTests
{
    public WidgetTests()
    {
        EngineLoop.Reset();
    }

    static UINum MakeNum()
    {
        // Prefix n makes every sprite name n followed by its symbol.
        UINum num = Object.Instantiate(Resources.Load("UINum") as GameObject).GetComponent<UINum>();
        num.Prefix = "n";
        return num;
    }

    [Fact]
    public void NumShowsOneSpritePerDigitWithInteriorZeros()
    {
        UINum num = MakeNum();

        num.num = 1005;

        string[] shown = new string[4];
        for (int i = 0; i < 4; i++)
        {
            Assert.True(num.spriteList[i].gameObject.activeSelf);
            shown[i] = num.spriteList[i].spriteName;
        }
        // spriteList[0] holds the ones digit, so 1005 gives 5, 0, 0, 1 with the inner zeros
        // included; the fifth sprite is off and the width is four sprites.
        Assert.Equal(new[] { "n5", "n0", "n0", "n1" }, shown);
        Assert.False(num.spriteList[4].gameObject.activeSelf);
        Assert.Equal(4 * num.spriteList[0].width, num.GetSpriteWidth());
    }

    [Fact]
    public void NumPlacesCommasAndTheHitMarkLeftOfTheDigits()
    {
        UINum num = MakeNum();
        num.isComma = true;
        num.isHit = true;

        num.num = 1234567;

        // 1234567 needs two commas (1,234,567), so the third is off. The hit mark takes
        // spriteList[7], after the seven digits, and sits left of the highest digit.
        Assert.True(num.commaList[0].gameObject.activeSelf);
        Assert.True(num.commaList[1].gameObject.activeSelf);
        Assert.False(num.commaList[2].gameObject.activeSelf);
        Assert.Equal("nJ", num.spriteList[7].spriteName);
        Assert.True(num.spriteList[7].transform.localPosition.x < num.spriteList[6].transform.localPosition.x);
    }

    [Fact]
    public void NumPivotShiftsTheRowByItsWidth()
    {
        UINum num = MakeNum();
        num.num = 42;
        float right = num.spriteList[0].transform.localPosition.x;

        // Switching the pivot to Left shifts the whole row right by its width.
        num.pivot = UIWidget.Pivot.Left;

        Assert.Equal(right + num.GetSpriteWidth(), num.spriteList[0].transform.localPosition.x);
    }

    [Fact]
    public void NumRollsUpToItsTargetOverFrames()
    {
        UINum num = MakeNum();
        // The target 290 is set before rolling is turned on; after 10 frames the value is part way
        // there and after 40 it has arrived.
        num.SetNum(290);
        num.CanRoll = true;

        EngineLoop.Run(10);
        Assert.InRange(num.num, 1, 289);
        EngineLoop.Run(30);
        Assert.Equal(290, num.num);
    }

    [Fact]
    public void AutoLabelWidthAddsTheScreenMarginOrHalfOfIt()
    {
        // 300 + 200 = 500 for the full margin and 300 + 100 = 400 for half of it.
        BasePanel.AppendWidth = 200;
        UILabel full = new GameObject("Full", typeof(UILabel), typeof(UIAutoLabelWidth)).GetComponent<UILabel>();
        UILabel half = new GameObject("Half", typeof(UILabel)).GetComponent<UILabel>();
        half.gameObject.AddComponent<UIAutoLabelWidth>().isUseHalfScreen = true;
        full.width = half.width = 300;

        EngineLoop.Step();

        Assert.Equal(500, full.width);
        Assert.Equal(400, half.width);
    }

    [Fact]
    public void AutoPanelClipGrowsTheClipKeepingTheTopLeftEdges()
    {
        BasePanel.AppendWidth = 100;
        BasePanel.AppendHeight = 60;
        UIPanel panel = new GameObject("Clip", typeof(UIPanel)).GetComponent<UIPanel>();
        // A 400×300 clip centred at 0,0 grows to 500×360. The centre moves by half the growth, +50
        // and -30, so the left edge stays at -200 and the top edge at 150.
        panel.baseClipRegion = new Vector4(0, 0, 400, 300);
        panel.gameObject.AddComponent<UIAutoPanelClip>();

        EngineLoop.Step();

        Assert.Equal(new Vector4(50, -30, 500, 360), panel.baseClipRegion);
    }

    /// <summary>
    /// Row component created under the name WrapRow; Show keeps whatever value it is handed so Rows
    /// can read it back.
    /// </summary>
    public class WrapRow : MonoBehaviour
    {
        public string row;
        void Show(object value) { row = (string)value; }
    }

    static Tools_UIWrapContent MakeWrap(int count)
    {
        GameObject panel = new GameObject("WrapPanel", typeof(UIPanel));
        GameObject go = new GameObject("Wrap", typeof(UIGrid));
        go.transform.SetParent(panel.transform);
        go.GetComponent<UIGrid>().maxPerLine = 1;
        go.GetComponent<UIGrid>().cellHeight = 100;
        Tools_UIWrapContent wrap = go.AddComponent<Tools_UIWrapContent>();
        // Init gets the row name and 2, and the tests below then find five row items.
        wrap.Init("WrapRow", count);
        return wrap;
    }

    static string[] Rows(Tools_UIWrapContent wrap)
    {
        // An inactive item reads as -.
        return wrap.GetItemList().ConvertAll(g => g.activeSelf ? g.GetComponent<WrapRow>().row : "-").ToArray();
    }

    [Fact]
    public void WrapContentFillsItemsInOrderAndHidesTheSurplus()
    {
        Tools_UIWrapContent wrap = MakeWrap(2);

        wrap.RefreshData(new[] { "a", "b", "c" }, "Show");
        // Three rows fill the first three items and the other two are hidden.
        Assert.Equal(new[] { "a", "b", "c", "-", "-" }, Rows(wrap));

        wrap.RefreshData(new[] { "a", "b", "c", "d", "e", "f", "g" }, "Show");
        // Seven rows fill the five items with a to e and set minIndex to -6.
        Assert.Equal(new[] { "a", "b", "c", "d", "e" }, Rows(wrap));
        Assert.Equal(-6, wrap.minIndex);
    }

    [Fact]
    public void WrapContentHandsAWrappedItemTheRowItNowStandsFor()
    {
        Tools_UIWrapContent wrap = MakeWrap(2);
        // itemSize 100 matches the grid's cell height.
        wrap.itemSize = 100;
        wrap.RefreshData(new[] { "a", "b", "c", "d", "e", "f", "g" }, "Show");

        // Scrolled down past the first item: it wraps to the bottom and shows row 5.
        wrap.transform.localPosition = new Vector3(0, 260, 0);
        wrap.WrapContent();

        // Item 0 has wrapped to y -500, below the last item at -400, and now shows f, row 5.
        Assert.Equal(new[] { "f", "b", "c", "d", "e" }, Rows(wrap));
        Assert.Equal(-500f, wrap.GetItemList()[0].transform.localPosition.y);
    }
}
