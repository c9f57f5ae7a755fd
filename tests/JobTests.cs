// One test a job of shared/JOBS.md, run through the example's scene as the user would: commands in,
// the screen's line out. The engine stand-in is static, so the tests run one after another.
using System.Linq;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    // Runs the commands on the scene and returns the last line.
    static string Run(Scene scene, params string[] commands) => commands.Select(scene.Run).Last();

    static void Shows(string line, params string[] parts)
    {
        foreach (var part in parts) Assert.Contains(part, line);
    }

    [Fact]
    public void StartUp()
    {
        Shows(new Scene().Screen(), "green=on", "yellow=off", "relay=open", "bulb=off", "slow=off", "auto=on",
            "fillbtn=hidden", "page=\"Page 1 of 6\"", "tank=1:Fluid1_Emptyingx1");
    }
}
