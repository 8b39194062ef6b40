using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class MenuTests : GameTest
{
    readonly ITestOutputHelper o;
    public MenuTests(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Scratch()
    {
        Launch();
        o.WriteLine(Host.Show());
        o.WriteLine("PREF " + PlayerPrefs.GetInt("ppKeyGamesPlayed1") + " " + PlayerPrefs.GetInt("ppKeyCurrentGameModeId"));
        o.WriteLine(log.ToString());
    }
}
