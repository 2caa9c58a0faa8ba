using UnityEngine;
using Xunit;

public class FlowTests : Game
{
    [Fact]
    public void MenuOpensWithSavedScoresOrFirstRunDefaults()
    {
        Assert.StartsWith("menu |", host.Screen());
        Assert.Equal(100, Pref("HiScore"));
        Assert.Equal(0, Pref("Coins"));
    }
}
