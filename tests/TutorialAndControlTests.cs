// Jobs 8-12 and 14 of shared/JOBS.md: the tutorial's pages and languages, the play action of pages 3, 4
// and 5, the info box, hiding the buttons, and exit.
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;
using static Steps;

public class TutorialAndControlTests
{
    [Fact]
    public void TutorialPages()
    {
        var scene = new Scene();
        // Prev on the first page stays there. Play is on for page 3 and off for pages 1 and 2.
        Shows(scene.Run("prev"), "page=\"Page 1 of 6\"", "shown=EN/Page1 ", "play=off");
        Shows(Run(scene, "next", "next"), "page=\"Page 3 of 6\"", "shown=EN/Page3 ", "window=600x280", "play=on");
        Shows(scene.Run("prev"), "page=\"Page 2 of 6\"", "shown=EN/Page2 ", "window=600x240", "play=off");
        // Play while it is off starts nothing: there is no blocking and no fade.
        Shows(Run(scene, "play", "wait 1"), "blocked=off", "fade=0.00");
        // Five nexts from page 2 would reach page 7, but the page stops at 6 of 6.
        Shows(Run(scene, "next", "next", "next", "next", "next"), "page=\"Page 6 of 6\"", "shown=EN/Page6 ", "window=600x400");
    }

    [Fact]
    public void ChangeLanguage()
    {
        var scene = new Scene();
        // Language 1 changes the shown page and the button labels at once, keeping the page and
        // its window size.
        Shows(Run(scene, "next", "language 1"), "shown=DE/Page2 ", "window=600x240", "labels=\"AUTOMATIK|ZEITLUPE|FLUID WECHSELN\"");
        Shows(Run(scene, "automatic", "wait 10"), "fillbtn=\"TANK FÜLLEN\"");
        // Only languages 0 and 1 are accepted, and index 2 is refused as an unknown command.
        Assert.StartsWith("unknown command", scene.Run("language 2"));
        Shows(scene.Run("language 0"), "shown=EN/Page2 ", "labels=\"AUTOMATIC|SLOW MOTION|CHANGE FLUID\"", "fillbtn=\"FILL TANK\"");
    }

    [Fact]
    public void PlayActionOfPage3FillsAndTeachesUp()
    {
        var scene = new Scene();
        Run(scene, "next", "next");
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try { Shows(scene.Run("play"), "blocked=on", "playtext=\"... PLAYING ...\""); }
        finally { Console.SetOut(console); }
        Assert.Contains("SendMessage PushButtons has no receiver!", log.ToString());
        // Slow motion clicked during the action stays off. After 3 s the fade is full and the hand
        // is at 1800,700.
        Shows(Run(scene, "slow", "wait 3"), "slow=off", "fade=1.00", "hand=1800,700");
        Shows(scene.Run("wait 3"), "auto=off", "tank=3:Fluid1_Filling", "hand=1800,800");
        Shows(scene.Run("wait 5"), "teach=closed", "hand=1500,300", "handimg=4", "arrow=on");
        Shows(scene.Run("wait 4"), "teach=open", "menu=4", "handimg=1");
        // Twenty seconds after play the action has ended: the screen is unblocked, the button text
        // is back, and the fade and arrow are gone.
        Shows(scene.Run("wait 5"), "blocked=off", "playtext=\"PLAY ACTION\"", "fade=0.00", "arrow=off");
    }

    [Fact]
    public void PlayActionOfPage4TurnsSlowMotionOffEmptiesAndTeachesDown()
    {
        var scene = new Scene();
        Run(scene, "slow", "next", "next", "next", "play");
        // Slow motion turned on before play is off again 5 s into the action, with automatic still
        // on.
        Shows(scene.Run("wait 5"), "slow=off", "x1 ", "auto=on");
        Shows(scene.Run("wait 4"), "auto=off", "tank=1:Fluid1_Emptying", "level=6");
        Shows(scene.Run("wait 12"), "teach=closed", "menu=3", "arrow=on");
        Shows(scene.Run("wait 3"), "teach=open", "menu=5");
        Shows(scene.Run("wait 3"), "menu=0", "blocked=off", "arrow=off");
    }

    [Fact]
    public void PlayActionOfPage5HoldsTeachIntoTheError()
    {
        var scene = new Scene();
        Run(scene, "next", "next", "next", "next", "play");
        Shows(scene.Run("wait 3"), "auto=off", "teach=closed", "hand=1500,300", "arrow=on", "tank=1:");
        // The hold that started about 3 s into the action reaches the error 14.5 s later, and the
        // screen stays blocked until the error clears.
        Shows(scene.Run("wait 14.5"), "menu=6", "green=off", "blocked=on");
        Shows(scene.Run("wait 4"), "menu=0", "green=on", "teach=open", "blocked=off");
    }

    [Fact]
    public void InfoBox()
    {
        var scene = new Scene();
        Shows(scene.Run("info show"), "info=on");
        Shows(scene.Run("info hide"), "info=off");
    }

    [Fact]
    public void HideAndShowTheButtons()
    {
        var scene = new Scene();
        // Hidden buttons show as off with alpha 0.30. The trailing space ends the list, so a fifth
        // entry would fail the check.
        Shows(Run(scene, "buttons hide", "wait 1"), "buttons=off:0.30,off:0.30,off:0.30,off:0.30 ", "logo=off");
        // Automatic stays on as it was at start, so the click on a hidden button changes nothing.
        Shows(scene.Run("automatic"), "auto=on");
        Shows(Run(scene, "buttons show", "wait 1"), "buttons=on:1.00,on:1.00,on:1.00,on:1.00 ", "logo=on");
    }

    [Fact]
    public void ExitEndsTheLoop()
    {
        var scene = new Scene();
        // After exit the clock stays at 0.02 even after a wait of 1 s, because no more frames run
        // once the quit is requested.
        Shows(scene.Run("exit"), "t=0.02");
        Assert.True(Player.QuitRequested);
        Shows(scene.Run("wait 1"), "t=0.02");
    }
}
