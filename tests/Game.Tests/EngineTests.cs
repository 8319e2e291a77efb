using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
    // The tables are the repository's, wherever the build puts the test binaries.
    [ModuleInitializer]
    internal static void Init()
    {
        // Here() is this source file's path as it was at build time. If it is
        // root/tests/Game.Tests/EngineTests.cs, the first ".." gives Game.Tests, the next gives
        // tests, the third gives root, and the result is root/Assets.
        Application.dataPath = Path.GetFullPath(Path.Combine(Here(), "..", "..", "..", "Assets"));
    }

    static string Here([CallerFilePath] string file = "")
    {
        return file;
    }
}

public class EngineTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this Reset runs before every test.
    /// </summary>
    public EngineTests()
    {
        EngineLoop.Reset();
    }

    [Fact]
    public void StartThenUpdateSizeTheBackgroundToTheGridRows()
    {
        GameObject go = new GameObject("Bg", typeof(UIWidget), typeof(UIGrid));
        UIGrid grid = go.GetComponent<UIGrid>();
        grid.maxPerLine = 3;
        grid.cellHeight = 50;
        for (int i = 0; i < 7; i++)
        {
            new GameObject("Item" + i).transform.SetParent(go.transform);
        }
        UIAutoGridBg auto = go.AddComponent<UIAutoGridBg>();
        auto.grid = grid;
        auto.startHeight = 10;

        // One Step runs Start and then Update. The widget on the same object becomes bg. Seven
        // items at three per line make 3 rows, so the height is 10 + 3 × 50 = 160.
        EngineLoop.Step();

        Assert.Same(go.GetComponent<UIWidget>(), auto.bg);
        Assert.Equal(10 + 3 * 50, auto.bg.height);
    }

    [Fact]
    public void FightTipDriftsUpOverFramesThenDestroysItself()
    {
        GameObject go = new GameObject("Tip", typeof(Animation));
        FightTipsItem tip = go.AddComponent<FightTipsItem>();
        tip.desLabel = new GameObject("Label").AddComponent<UILabel>();
        tip.ani = go.GetComponent<Animation>();

        // Show sets the "[b]" text at once. After 5 frames the tip has moved up, and within 100
        // more it is destroyed, which Unity's == reports as null.
        tip.StartCoroutine(tip.Show(true, "Hit", 0));
        Assert.Equal("[b]Hit", tip.desLabel.text);
        EngineLoop.Run(5);
        Assert.True(go.transform.localPosition.y > 0);
        Assert.True(go != null);

        EngineLoop.Run(100);
        Assert.True(go == null);
    }

    [Fact]
    public void CannonPoolReadsTheShippedTable()
    {
        CannonXML first = CannonPool.GetInfo("Destroyer", 0);

        Assert.Equal(new Vector3(0, 0.5f, 2), first.position);
        Assert.Equal(1.5f, first.size.x);
        Assert.True(first.needBase);
        Assert.False(CannonPool.GetInfo("Destroyer", 1).needBase);
        Assert.Null(CannonPool.GetInfo("NoSuchShip", 0));
    }

    [Fact]
    public void StoredCannonScalesRadiusAndDropsAnUnneededBase()
    {
        GameObject holder = new GameObject("Cannon");
        Cannon cannon = new GameObject("Gun").AddComponent<Cannon>();
        cannon.transform.SetParent(holder.transform);
        cannon.radius = 2;
        cannon.cannonBase = new GameObject("Base");

        CannonXML stored = CannonPool.GetInfo("Destroyer", 0);
        stored.SetCannon(cannon);
        // The stored size.x of 1.5 scales the radius: 2 × 1.5 = 3.
        Assert.Equal(3f, cannon.radius);
        Assert.Equal(stored.position, cannon.transform.localPosition);

        // Row 1 has needBase false, so the base is destroyed, and that takes effect after one
        // Step.
        CannonPool.GetInfo("Destroyer", 1).SetCannon(cannon);
        EngineLoop.Step();
        Assert.True(cannon.cannonBase == null);
    }
}
