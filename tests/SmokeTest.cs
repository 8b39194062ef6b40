using UnityEngine;
using Xunit;

public class SmokeTest : GameTest
{
    [Fact]
    public void Launches()
    {
        Launch();
        Assert.Contains("TAP TO PLAY", Host.Show("home_panel"));
    }
}
