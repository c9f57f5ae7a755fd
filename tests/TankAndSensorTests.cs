// Jobs 2-7 and 13 of shared/JOBS.md, and the teach-in rules they rest on.
using Example;
using Xunit;
using static Steps;

/// <summary>
/// Each test builds a fresh Scene. Shows only checks that each part appears somewhere in the screen
/// line, so a short part like "level=6" matches any level starting with that digit.
/// </summary>
public class TankAndSensorTests
{
    // Holds the teach button for the seconds given, releases it and waits for the sensor's answer.
    static string Teach(Scene scene, float seconds) => Run(scene, "teach down", "wait " + seconds, "teach up", "wait 5");

    [Fact]
    public void LevelDetection()
    {
        var scene = new Scene();
        // The level falls from 610 at 1 s to 450 at 5 s. That is 160 in 4 s, or 40 a second, and
        // yellow, relay and bulb all switch off together somewhere between these levels.
        Shows(scene.Run("wait 1"), "level=610.0", "yellow=on", "relay=closed", "bulb=on");
        Shows(scene.Run("wait 4"), "level=450.0", "yellow=off", "relay=open", "bulb=off");
    }

    [Fact]
    public void FillAndEmptyByHand()
    {
        var scene = new Scene();
        // With automatic off, 10 s of waiting brings the tank to state 2 with the fill button
        // offered. The button is hidden again once filling starts.
        Shows(Run(scene, "automatic", "wait 10"), "auto=off", "tank=2:", "fillbtn=\"FILL TANK\"");
        Shows(scene.Run("tank"), "tank=3:Fluid1_Filling", "fillbtn=hidden");
        // A second tank click while filling leaves the state at 3 and the filling clip running.
        Shows(Run(scene, "wait 1", "tank"), "tank=3:Fluid1_Filling", "level=290.6");
        Shows(scene.Run("wait 10"), "tank=0:", "fillbtn=\"EMPTY TANK\"");
    }

    [Fact]
    public void AutomaticFillAndEmpty()
    {
        var scene = new Scene();
        Run(scene, "automatic", "wait 10");
        Shows(scene.Run("automatic"), "auto=on", "tank=3:Fluid1_Filling", "fillbtn=hidden");
        Shows(scene.Run("wait 10"), "tank=1:Fluid1_Emptying", "fillbtn=hidden");
    }

    [Fact]
    public void SlowMotion()
    {
        var scene = new Scene();
        // At x0.2 the level drops 8 in one second (649.4 to 641.4), which is a fifth of the 40 a
        // second seen at normal speed.
        Shows(scene.Run("slow"), "slow=on", "x0.2", "level=649.4");
        Shows(scene.Run("wait 1"), "level=641.4");
        // The trailing space stops "x1" from matching the start of a longer speed figure.
        Shows(scene.Run("slow"), "slow=off", "x1 ");
    }

    [Fact]
    public void ChangeFluidKeepsSpeedAndAutomatic()
    {
        var scene = new Scene();
        // Changing the fluid keeps slow motion (x0.2 in the clip name) and automatic off, and
        // starts fluid 2's emptying clip.
        Shows(Run(scene, "slow", "automatic", "fluid", "wait 1"), "fluid=2", "tank=1:Fluid2_Emptyingx0.2", "level=613.2", "yellow=on");
        // After 50 more seconds the level rests at 280 and, with automatic off, the fill button is
        // offered instead of a refill.
        Shows(scene.Run("wait 50"), "level=280.0", "yellow=off", "fillbtn=\"FILL TANK\"");
        Shows(scene.Run("fluid"), "fluid=1", "tank=1:Fluid1_Emptyingx0.2");
    }

    [Fact]
    public void TeachUpGives300UnderLevel400And455Above()
    {
        var scene = new Scene();
        Run(scene, "automatic", "wait 10", "teach down", "wait 3");
        // A 4-second hold gives menu 2 while the teach input is closed, and the release moves it
        // to menu 4.
        Shows(scene.Run("wait 1"), "teach=closed", "menu=2", "yellow=off");
        Shows(Run(scene, "teach up", "wait 1"), "teach=open", "menu=4", "yellow=on");
        // Yellow is on at 330 here but off at 430 after the second 4-second hold, so the two holds
        // taught points on either side of these levels.
        Shows(Run(scene, "wait 3", "tank", "wait 2"), "menu=0", "green=on", "level=330.0", "yellow=on");
        Run(scene, "wait 8");
        Teach(scene, 4);
        Shows(Run(scene, "tank", "wait 5.5"), "level=430.0", "yellow=off");
    }

    [Fact]
    public void TeachDownGives600OverLevel500And455Below()
    {
        var scene = new Scene();
        // An 8-second hold reaches menu 3 and turns automatic off.
        Shows(Run(scene, "teach down", "wait 8"), "auto=off", "menu=3");
        Run(scene, "teach up", "wait 5", "tank");
        Shows(scene.Run("wait 7.5"), "level=550.0", "yellow=off");
        Run(scene, "wait 2.5", "tank", "wait 10");
        Teach(scene, 8);
        // The same level 550 shows yellow off after the first teach and on after the second.
        Shows(Run(scene, "tank", "wait 7.5"), "level=550.0", "yellow=on");
    }

    [Fact]
    public void OverlongHoldIsAnErrorAndAReleaseWithoutPressDoesNothing()
    {
        var scene = new Scene();
        // A release with no press before it leaves menu, outputs and automatic as they were at
        // start.
        Shows(scene.Run("teach up"), "menu=0", "green=on", "yellow=on", "auto=on");
        // A 14.2-second hold goes past menu 5 into the error, menu 6, with green off. After 5 s
        // the sensor is back in menu 0.
        Shows(Run(scene, "teach down", "wait 14.2"), "menu=6", "green=off");
        Shows(scene.Run("wait 5"), "menu=0", "green=on");
        Shows(scene.Run("teach up"), "menu=0", "teach=open");
    }

    [Fact]
    public void FluidFilmFollowsTheClip()
    {
        var scene = new Scene();
        // The film vertex moves 0.2 in 4 s, which is 0.05 a second, over the same span in which
        // the level falls 160.
        Shows(scene.Run("wait 1"), "vertex=1.450");
        Shows(scene.Run("wait 4"), "vertex=1.250");
    }
}
