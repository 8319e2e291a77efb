/*
 * Opens a run of panels over the arena panel and presses each one's own close button, checking
 * that control returns to the arena panel every time. It then checks that several tips remove
 * themselves when their close or back buttons are pressed. Presses go through UICamera.Notify on a
 * child found by name, just as a tap would arrive. Waits use StartTests.RunUntil, because panel
 * changes and destroys only take effect over later frames. The comment tip's exit button must also
 * store a rating flag in PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class CloseTests
{
    /// <summary>
    /// Transform.Find returns null for a child name that does not exist, so a wrong button name
    /// throws here and fails the test rather than passing silently.
    /// </summary>
    static void Click(Component parent, string name)
    {
        UICamera.Notify(parent.transform.Find(name).gameObject, "OnClick", null);
    }

    /// <summary>
    /// Asks PanelManager for the panel, waits (with a limit of 200) until that panel is the current
    /// one, and returns it so the caller can press its buttons.
    /// </summary>
    static BasePanel Open(string name)
    {
        PanelManager.GetInstance().ShowPanel(name);
        Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() == PanelManager.GetInstance().GetPanel(name), 200));
        return PanelManager.GetInstance().GetCurrentPanel();
    }

    [Fact]
    public void ClosesGoBackToThePanelBeforeAndTipsCloseThemselves()
    {
        StartTests.InGame();
        // The arena panel is opened first, so every panel in the loop is stacked on top of it and
        // each close has the arena panel to go back to.
        Open(Config.ArenaPanel);
        foreach (string name in new[] { Config.RankPanel, "ShareMissionPanel", Config.InstitutePanel, Config.SchoolPanel, Config.ManagCaptainSailorPanel })
        {
            BasePanel panel = Open(name);
            if (panel is InstitutePanel institute)
            {
                // The institute's project detail has its own close button, which must hide only
                // the detail and leave the panel itself open for the close below.
                institute.OnShowProjectDetail();
                Click(institute.projectItemDetails, "BtnCloseDetail");
                Assert.False(institute.projectItemDetails.gameObject.activeSelf);
            }
            // The captain and sailor panel's close button is named BtnReturn; every other panel in
            // the list uses BtnClose.
            Click(panel, panel is ManagCaptainSailorPanel ? "BtnReturn" : "BtnClose");
            Assert.True(StartTests.RunUntil(() => PanelManager.GetInstance().GetCurrentPanel() is ArenaPanel, 200));
        }
        Click(PanelManager.GetInstance().GetCurrentPanel(), "BtnBack");
        Assert.True(StartTests.RunUntil(() => !(PanelManager.GetInstance().GetCurrentPanel() is ArenaPanel), 200));

        // A goods detail and a captain piece close from their BtnClose.
        TipManager.GetInstance().ShowAllGoodsDetailTip(ItemPool.GetBackPackInfo(1001));
        TipManager.GetInstance().ShowAddCaptainPieceTip(null, ItemPool.GetBackPackInfo(1001), 1);
        Click(Object.FindObjectOfType<AllGoodsDetailTip>(), "BtnClose");
        Click(Object.FindObjectOfType<AddCaptainPieceTip>(), "BtnClose");
        // The condition is never true, so this simply lets two frames pass; the destroys the
        // clicks asked for take effect before the null checks.
        StartTests.RunUntil(() => false, 2);
        Assert.Null(Object.FindObjectOfType<AllGoodsDetailTip>());
        Assert.Null(Object.FindObjectOfType<AddCaptainPieceTip>());

        // The rating tip: back only closes it, exit marks it rated first.
        TipManager.GetInstance().ShowCommentTip("http://store");
        Click(TipManager.GetInstance().panelObj.GetComponentInChildren<CommentTip>(), "BtnBack");
        StartTests.RunUntil(() => false, 2);
        Assert.Null(Object.FindObjectOfType<CommentTip>());
        TipManager.GetInstance().ShowCommentTip("http://store");
        Click(TipManager.GetInstance().panelObj.GetComponentInChildren<CommentTip>(), "BtnExit");
        StartTests.RunUntil(() => false, 2);
        Assert.Null(Object.FindObjectOfType<CommentTip>());
        Assert.Equal(1, PlayerPrefs.GetInt("CommentTip"));

        // This tip is built straight from its resource instead of through TipManager, and its
        // close button is named BtnClosed.
        CheckPlayerTip check = (Object.Instantiate(Resources.Load("CheckPlayerTip")) as GameObject).GetComponent<CheckPlayerTip>();
        Click(check, "BtnClosed");
        StartTests.RunUntil(() => false, 2);
        Assert.Null(Object.FindObjectOfType<CheckPlayerTip>());
    }
}
