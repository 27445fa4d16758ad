/*
 * Checks that a fresh start stays on scene 0 for about two seconds, then opens Menu.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartLoadsTheMenuAfterMaxTime()
    {
        Play.Fresh();
        Host.Run(1.9f);
        Assert.Equal(0, Host.ActiveSceneIndex);
        // The total now reaches 2.1 seconds, past the wait, so the menu loads.
        Host.Run(0.2f);
        Assert.Equal("Menu", Host.ActiveSceneName);
        Assert.NotNull(PanelReward.Instance);
        Assert.NotNull(receiveObj.Instance);
    }
}
