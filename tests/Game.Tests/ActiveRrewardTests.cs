using System.Linq;
using UnityEngine;
using Xunit;

public class ActiveRrewardTests
{
    private static ActiveRrewardPanel Open()
    {
        StartTests.InGame();
        ActivityTests.Loaded();
        PanelManager.GetInstance().ShowPanel(Config.ActiveRrewardPanel);
        StartTests.RunUntil(() => ActiveRrewardPanel.GetInstance() != null, 20);
        // Two tasks (id, finished, progress, level ok), two chests (id, points needed, claimed), the total.
        MsgDispatcher.Dispatch(8202, ActivityTests.Body((ushort)2, (ushort)1, (byte)0, 1, (byte)1, (ushort)16, (byte)1, 1, (byte)1,
            (byte)2, (byte)1, 20, (byte)0, (byte)2, 60, (byte)0, 30));
        return ActiveRrewardPanel.GetInstance();
    }

    [Fact]
    public void PointsAndTasksShowAndAReachedChestIsClaimed()
    {
        ActiveRrewardPanel panel = Open();
        Assert.Equal("30", panel.curProgressValue.text);
        string[] rows = panel.itemGrid.GetComponentsInChildren<ActiveRrewardItem>().Select(i => i.curfinishValue.text).ToArray();
        Assert.Equal(new[] { "1/3", "1/1" }, rows);
        ActiveRrewardBoxItem chest = panel.activerrewardBoxList[0];
        Assert.True(chest.uibk.gameObject.activeSelf);
        chest.getActiveRrewardBox();
        Assert.False(panel.disClaimButton.activeSelf);
        panel.OnClaimReward();
        MsgDispatcher.Dispatch(8204, ActivityTests.Body((byte)1, (byte)1));
        Assert.True(chest.isgetLabel.activeSelf);
        Assert.True(((ActiveRrewardBoxInfo)chest.GetItemValue()).IsClaimed);
    }

    [Fact]
    public void AChestAboveThePointsCannotBeClaimed()
    {
        ActiveRrewardPanel panel = Open();
        ActiveRrewardBoxItem chest = panel.activerrewardBoxList[1];
        Assert.Equal("60", chest.curValue.text);
        chest.getActiveRrewardBox();
        Assert.False(((ActiveRrewardBoxInfo)chest.GetItemValue()).IsCanClaim);
        Assert.True(panel.disClaimButton.activeSelf);
    }
}
