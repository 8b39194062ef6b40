using System.Linq;
using UnityEngine;
using Xunit;

public class ZScratch : GameTest
{
    [Fact]
    public void Dump()
    {
        Launch();
        Host.Click("tapToPlay");
        Host.Wait(1);
        Host.Click("PlayTapped");
        Host.Wait(0.5f);
        System.IO.File.WriteAllText("/tmp/scratch/grid.txt", string.Join("\n", Object.FindObjectsOfType<Item>().Select(i => i.name)) + "\n----\n" + log);
    }
}
