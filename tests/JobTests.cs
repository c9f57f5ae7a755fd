// One test a job of shared/JOBS.md, run through the example's scene as the user would: commands in,
// the screen's line out. The engine stand-in is static, so the tests run one after another.
using Example;
using Xunit;
using static Steps;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Steps
{
    // Runs the commands on the scene, one after another, and returns the last line.
    public static string Run(Scene scene, params string[] commands)
    {
        // With no commands nothing runs and the result is null.
        string line = null;
        foreach (var command in commands) line = scene.Run(command);
        return line;
    }

    /// <summary>
    /// A part only has to occur somewhere in the line, in any order, so a part that is the start of
    /// a longer value ends in a space or quote.
    /// </summary>
    public static void Shows(string line, params string[] parts)
    {
        foreach (var part in parts) Assert.Contains(part, line);
    }
}

public class JobTests
{
    [Fact]
    public void StartUp()
    {
        Shows(new Scene().Screen(), "green=on", "yellow=off", "relay=open", "bulb=off", "slow=off", "auto=on",
            "fillbtn=hidden", "page=\"Page 1 of 6\"", "tank=1:Fluid1_Emptyingx1");
    }
}
