/*
 * Provides shared helpers for building server reply bodies, waiting for table loading, reading
 * panel text and reaching the activity handler, and tests the events panel with them. Body writes
 * each field by its runtime type. Tests hand its buffer to MsgDispatcher as if the reply had
 * arrived, and then check what the panels show. ActiveRrewardTests and the tests here use Loaded
 * before opening panels that read the tables.
 */
using System.Linq;
using UnityEngine;
using Util;
using Xunit;

public class ActivityTests
{
    // A reply body as the server writes it: byte, short, ushort, int, string (16-bit length).
    public static ByteBuffer Body(params object[] fields)
    {
        ByteBuffer b = new ByteBuffer();
        foreach (object f in fields)
        {
            if (f is byte) b.WriteByte((byte)f);
            else if (f is short) b.WriteInt16((short)f);
            else if (f is ushort) b.WriteUInt16((ushort)f);
            else if (f is int) b.WriteInt32((int)f);
            else b.WriteStringByInt16((string)f);
        }
        // Hands back a fresh buffer over the written bytes for the handlers to read from.
        return new ByteBuffer(b.ToBytes());
    }

    // The tables are read once the start panel's loading shows 100%.
    public static void Loaded()
    {
        // Waits up to 500 rounds. Unlike the Assert-wrapped waits elsewhere, a timeout here does
        // not fail the test.
        StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is StartPanel panel && panel.loadLabel.text == "100%", 500);
    }

    public static string Screen(GameObject go)
    {
        // Joins every label under the object with "|" so that a test can check for text anywhere
        // on the screen with Contains.
        return string.Join("|", go.GetComponentsInChildren<UILabel>().Select(l => l.text));
    }

    public static ActivityController Activities()
    {
        return (ActivityController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY);
    }

    [Fact]
    public void OpenEventsListAndALevelRewardIsClaimed()
    {
        Player player = StartTests.InGame();
        // Level 10 lies between the two tiers sent below, level 5 and level 20.
        player.level = 10;
        ActivityTests.Loaded();
        // The panel is shown by a coroutine, so the test waits for it before dispatching any
        // replies.
        GameManager.GetInstance().StartCoroutine(Activities().ShowActivityPanel(ActivityController.ActivityPanelType.GrowUp, ActivityType.PLAYER_LEVEL));
        Assert.True(StartTests.RunUntil(() => ActivityPanel.GetInstance() != null, 50));
        StartTests.RunUntil(() => ActivityPanel.GetInstance().openItemListPool.GetItemList().Count > 0, 50);
        MsgDispatcher.Dispatch(5662, Body((byte)2, (byte)21, (byte)4));
        // Two level tiers, 5 and 20, each with one reward.
        MsgDispatcher.Dispatch(5708, Body((byte)2,
            (ushort)1, (byte)5, (ushort)0, (byte)0, (byte)1, (ushort)2, 500, (byte)1,
            (ushort)2, (byte)20, (ushort)0, (byte)0, (byte)1, (ushort)2, 900, (byte)1));
        ActivityPanel panel = ActivityPanel.GetInstance();
        Assert.Equal("Level rewards", panel.openItemListPool.GetItemList()[0].GetComponent<ActivityOpenItem>().nameLabel.text);
        AbsActivityItemGroup group = panel.GetActivityItemGroup(ActivityType.PLAYER_LEVEL);
        Assert.True(StartTests.RunUntil(() => Screen(group.gameObject).Contains("Lv.20"), 20));
        // Waits for the level-20 row to render before counting the rows.
        var rows = group.GetComponentsInChildren<ActivityRewardItem>();
        Assert.Equal(2, rows.Length);
        // Level 5 is reached by the player's 10, level 20 is not; the claimed tier leaves the list.
        Assert.True(rows[0].claimBtn.activeSelf);
        Assert.False(rows[1].claimBtn.activeSelf);
        rows[0].claimBtn.SendMessage("OnClick");
        // The claim reply names tier 1, which the client then removes from the list, leaving one
        // row.
        MsgDispatcher.Dispatch(5714, Body((ushort)1));
        Assert.Single(group.GetComponentsInChildren<ActivityRewardItem>());
    }

    [Fact]
    public void HonoursAndTheDrinkAreClaimableOnlyWhileTheServerAllows()
    {
        StartTests.InGame();
        ActivityTests.Loaded();
        GameManager.GetInstance().StartCoroutine(Activities().ShowActivityPanel(ActivityController.ActivityPanelType.Open, ActivityType.CLAIM_ENERGY));
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is ActivityPanel, 50));
        ActivityPanel panel = ActivityPanel.GetInstance();
        DrinkingTimeItemGroup drink = (DrinkingTimeItemGroup)panel.GetActivityItemGroup(ActivityType.CLAIM_ENERGY);
        // An empty window, then all day: one drink, after which the button is off until the next window.
        MsgDispatcher.Dispatch(5602, Body((byte)0, (byte)0, (byte)0, (byte)0));
        Assert.True(drink.buttonClaimDisabled.activeSelf);
        // The window now runs from 0:00 to 23:59, so the drink is open whenever the test runs.
        MsgDispatcher.Dispatch(5602, Body((byte)0, (byte)0, (byte)23, (byte)59));
        Assert.True(drink.buttonClaim.activeSelf);
        UICamera.Notify(drink.buttonClaim, "OnClick", null);
        // After one claim, the disabled button replaces the claim button until the next window.
        Assert.True(drink.buttonClaimDisabled.activeSelf);

        panel.SetViewActivityType(ActivityType.CLAIM_PRESTIGE);
        // A reply of 0 means no honours are allowed. Clicking the disabled button then shows the
        // tip instead of sending a request.
        MsgDispatcher.Dispatch(5612, Body((byte)0));
        AwardMedalsItem medal = ((AwardMedalsItemGroup)panel.GetActivityItemGroup(ActivityType.CLAIM_PRESTIGE)).awardMedalsItemList[0];
        Assert.Equal("Bronze Medal[ffff00](50Prestige)[-]", medal.labName.text);
        UICamera.Notify(medal.buttonDisabled, "OnClick", null);
        Assert.Equal("No honours can be claimed now", Object.FindObjectOfType<FloatTip>().contentLabel.text);
        MsgDispatcher.Dispatch(5612, Body((byte)1));
        UICamera.Notify(medal.buttonAward, "OnClick", null);
        // The award button turns off at the click, before the 5614 reply arrives.
        Assert.True(medal.buttonDisabled.activeSelf);
        MsgDispatcher.Dispatch(5614, Body((byte)1));
        // The 50 prestige from the medal's name shows up as floating property text.
        Assert.Contains("Prestige+50", string.Join("|", Object.FindObjectsOfType<PropertyTextItem>().Select(p => p.label.text)));
    }
}
