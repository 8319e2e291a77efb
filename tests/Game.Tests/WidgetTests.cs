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

        num.pivot = UIWidget.Pivot.Left;

        Assert.Equal(right + num.GetSpriteWidth(), num.spriteList[0].transform.localPosition.x);
    }

    [Fact]
    public void NumRollsUpToItsTargetOverFrames()
    {
        UINum num = MakeNum();
        num.SetNum(290);
        num.CanRoll = true;

        EngineLoop.Run(10);
        Assert.InRange(num.num, 1, 289);
        EngineLoop.Run(30);
        Assert.Equal(290, num.num);
    }
}
