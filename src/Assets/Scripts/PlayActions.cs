/*
 * Plays a scripted demonstration on a tutorial page. PlayAction blocks user input, dims the screen
 * and queues a timed series of hand-pointer moves, press animations and simulated button presses,
 * then ends with a fade and unblocking. Every step is an iTween tween on thisObject. Steps that
 * only mark a moment are tweens with no target position whose onStart callback calls a method here
 * by name, optionally with one argument. DelayTimer is the shared schedule cursor: each helper
 * queues its tweens at the current value and then advances it, so the order of helper calls in
 * PlayAction is the order of events on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayActions : MonoBehaviour
{
    /// <summary>
    /// Frames are switched 1 to 4 for pressing and 4 to 1 for lifting, one frame replacing the
    /// next.
    /// </summary>
    public GameObject HandImg1, HandImg2, HandImg3, HandImg4;
    /// <summary>
    /// Moved by every tween and, by iTween's default, the receiver of their onStart callbacks, so
    /// these methods are reached only if this component is on that object.
    /// </summary>
    public GameObject thisObject;
    public GameObject FadeInOut;
    /// <summary>
    /// Picks the script in PlayAction: 3 fills and teaches, 4 empties and teaches, 5 only teaches;
    /// any other value queues just the home move, dimming, fade and unblocking.
    /// </summary>
    public int TutorialPageNumber;
    public GameObject MainScriptHolder;
    public GameObject SchematicsController;
    public GameObject Fluid1, Fluid2;
    public GameObject UserBlockingObject;
    public bool PlayActionActive = false;
    public Canvas canvas;
    public GameObject ButtonController, TeachButton, SlowButton, AutomaticButton, FillButton, PointingArrow, PlayActionButtonText;
    /// <summary>
    /// Seconds from the current PlayAction call at which the next queued step starts.
    /// </summary>
    private float DelayTimer = 0;
    public GameObject DebugText;

    //Play the selected action
    public void PlayAction()
    {
        //Set Playaction Status
        SetPlayActionActive(true);

        //Move Hand to Home Position
        iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "PushButtons", "onStartParams", "Home"));
        // Rebases the schedule so every later step is timed from this call.
        DelayTimer = 0f;
        // A 0.01 s move puts the hand at rest almost at once, leaving the cursor at 0.01.
        MoveHandTo("Home", 0.01f);

        //Dim the Screen
        FadeInOut.GetComponent<PlayActionFadeInOut>().Running = 1; DelayTimer++;

        //Calculate level of middle of tank
        int TankFullHeight, TankHalfHeight;
        // The same limits as in FillOrEmptyTank, chosen by the active fluid: 563 and 348 for fluid
        // 0, 511 and 372 otherwise. They decide whether a wait is added before filling or
        // emptying.
        if (MainScriptHolder.GetComponent<MainScript>().ActiveFluid == 0) { TankFullHeight = 563; TankHalfHeight = 348; }
        else { TankFullHeight = 511; TankHalfHeight = 372; }

        //Switch case with moves hand around board and generates inputs on schematics (elements will then use the inputs)
        if (TutorialPageNumber == 3)
        {
            //If required, Slow Down system reactions
            if (MainScriptHolder.GetComponent<MainScript>().FluidAnimSpeed < 1f)
            {
                // The move takes 1.5 s and the click 0.8 s, so from 1.01 the press is queued at
                // 3.31, after the hand has lifted.
                MoveHandTo("ButtonSlowMotion", 1.5f); HandClick();
                iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "PressButton", "onStartParams", "SlowMotion"));
                DelayTimer = DelayTimer + 0.5f;
            }
            //If required, turn on/off automatic animation
            if (MainScriptHolder.GetComponent<MainScript>().FluidAutoAnim)
            {
                MoveHandTo("ButtonAutomatic", 1.5f); HandClick();
                iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "PressButton", "onStartParams", "Automatic"));
                // The 5 s gap makes the tank routine, queued 4 s before the teach move, start 1 s
                // after this press.
                DelayTimer = DelayTimer + 5f;
            }
            //Else (it is already On), if water level would prevent the automatic from stopping, press teach button anywait
            else if (MainScriptHolder.GetComponent<MainScript>().FluidLevel < TankFullHeight)
            {
                // Without an Automatic press, the gap is added only when the tank is below full,
                // the only case in which FillOrEmptyTank's fill branch acts.
                DelayTimer = DelayTimer + 5f;
            }

            //Fill tank wait 4 s and start Teach-System
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer - 4f, "onStart", "FillOrEmptyTank", "onStartParams", "Fill"));
            // After 1.5 s of travel the hand goes down, and the cursor then points to the moment
            // it is fully down.
            MoveHandTo("ButtonTeach", 1.5f); this.HandDown();
            // TeachIn(true) and the arrow start together. TeachIn(false) follows after the wait
            // plus the 0.4 s lift, so Teach is held 4.4 s here.
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "PressButton", "onStartParams", "TeachDown"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "ShowHideArrow", "onStartParams", "ShowArrow"));
            DelayTimer = DelayTimer + 4f; this.HandUp();
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "PressButton", "onStartParams", "TeachUp"));
            // The arrow stays 2 s past the release.
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer + 2, "onStart", "ShowHideArrow", "onStartParams", "HideArrow"));
            DelayTimer++;
        }

        //Same as Page 3 but with empty tank
        if (TutorialPageNumber == 4)
        {
            //If required, Slow Down system reactions
            if (MainScriptHolder.GetComponent<MainScript>().FluidAnimSpeed < 1f)
            {
                MoveHandTo("ButtonSlowMotion", 1.5f); HandClick();
                iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "PressButton", "onStartParams", "SlowMotion"));
                DelayTimer = DelayTimer + 0.5f;
            }
            //If required, turn on/off automatic animation
            if (MainScriptHolder.GetComponent<MainScript>().FluidAutoAnim)
            {
                MoveHandTo("ButtonAutomatic", 1.5f); HandClick();
                iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "PressButton", "onStartParams", "Automatic"));
                DelayTimer = DelayTimer + 5f;
            }
            //Else (it is already On), if water level would prevent the automatic from stopping, press teach button anywait
            else if (MainScriptHolder.GetComponent<MainScript>().FluidLevel > TankHalfHeight)
            {
                DelayTimer = DelayTimer + 5f;
            }

            //Empty tank wait 4 s and start Teach-System
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer - 4f, "onStart", "FillOrEmptyTank", "onStartParams", "Empty"));
            MoveHandTo("ButtonTeach", 1.5f); this.HandDown();
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "PressButton", "onStartParams", "TeachDown"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "ShowHideArrow", "onStartParams", "ShowArrow"));
            // A longer hold than page 3: TeachIn(false) comes 10.4 s after TeachIn(true).
            DelayTimer = DelayTimer + 10f; this.HandUp();
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "PressButton", "onStartParams", "TeachUp"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer + 2, "onStart", "ShowHideArrow", "onStartParams", "HideArrow"));
            DelayTimer++;
        }

        //Switch for page 5, just Teach with no Filling needed
        if (TutorialPageNumber == 5)
        {
            MoveHandTo("ButtonTeach", 1.5f); this.HandDown();
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "PressButton", "onStartParams", "TeachDown"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "ShowHideArrow", "onStartParams", "ShowArrow"));
            // Traced from 1.01: the hand reaches Teach at 2.51 and is down at 2.91, when
            // TeachIn(true) fires. TeachIn(false) fires at 19.31 and the arrow hides at 21.31.
            DelayTimer = DelayTimer + 16f; this.HandUp();
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "PressButton", "onStartParams", "TeachUp"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer + 2, "onStart", "ShowHideArrow", "onStartParams", "HideArrow"));
            DelayTimer++;
        }

        //Fade In Screen
        DelayTimer++;
        // For page 5 the cursor is 21.31 here, so fade-out and unblocking coincide with the arrow
        // hiding. Running is set to 3 here and to 1 at the start.
        iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "FadeOut"));
        iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer, "onStart", "SetPlayActionActive", "onStartParams", false));
    }

    //Press a button
    void PressButton(string WichButtonToPress)
    {
        // Matches exact, case-sensitive names; an unknown name does nothing. Names arrive from
        // scheduled onStartParams and from FillOrEmptyTank.
        if (WichButtonToPress == "Fill")
        {
            // The fluid component is chosen by ActiveFluid: FluidLevel on Fluid1 for 0,
            // FluidLevel2 on Fluid2 for any other value.
            if (MainScriptHolder.GetComponent<MainScript>().ActiveFluid == 0) { Fluid1.GetComponent<FluidLevel>().ForceFilling(); } else { Fluid2.GetComponent<FluidLevel2>().ForceFilling(); }
        }
        if (WichButtonToPress == "Empty")
        {
            if (MainScriptHolder.GetComponent<MainScript>().ActiveFluid == 0) { Fluid1.GetComponent<FluidLevel>().ForceEmptying(); } else { Fluid2.GetComponent<FluidLevel2>().ForceEmptying(); }
        }
        if (WichButtonToPress == "Automatic")
        {
            // The setter takes no argument. PlayAction queues Automatic and SlowMotion only under
            // the FluidAutoAnim and FluidAnimSpeed conditions it checks.
            MainScriptHolder.GetComponent<MainScript>().SetFluidAutomaticAnim();
        }
        if (WichButtonToPress == "SlowMotion")
        {
            MainScriptHolder.GetComponent<MainScript>().SetFluidAnimSpeed();
        }
        if (WichButtonToPress == "TeachDown")
        {
            this.SchematicsController.GetComponent<SchematicsController>().TeachIn(true);
        }
        if (WichButtonToPress == "TeachUp")
        {
            this.SchematicsController.GetComponent<SchematicsController>().TeachIn(false);
        }
    }

    //Move hand to the selected button
    void MoveHandTo(string WhereTo, float Speed)
    {
        // Speed is the duration in seconds, and each move starts at the current cursor. Home is a
        // fixed canvas point scaled by canvas.scaleFactor, for example (1920, 80) at scale 2.
        if (WhereTo == "Home") { iTween.MoveTo(thisObject, iTween.Hash("x", 960f * canvas.scaleFactor, "y", 40f * canvas.scaleFactor, "easeType", "easeInOutSine", "loopType", "none", "time", Speed, "delay", DelayTimer)); }
        // ButtonFill mirrors the slow button across the automatic button vertically, on
        // Automatic's x. With Slow at y 100 and Automatic at y 200, the target is y 300.
        if (WhereTo == "ButtonFill") { iTween.MoveTo(thisObject, iTween.Hash("x", AutomaticButton.transform.position.x, "y", AutomaticButton.transform.position.y + (AutomaticButton.transform.position.y - SlowButton.transform.position.y), "easeType", "easeInOutSine", "loopType", "none", "time", Speed, "delay", DelayTimer)); }
        if (WhereTo == "ButtonAutomatic") { iTween.MoveTo(thisObject, iTween.Hash("x", AutomaticButton.transform.position.x, "y", AutomaticButton.transform.position.y, "easeType", "easeInOutSine", "loopType", "none", "time", Speed, "delay", DelayTimer)); }
        if (WhereTo == "ButtonSlowMotion") { iTween.MoveTo(thisObject, iTween.Hash("x", SlowButton.transform.position.x, "y", SlowButton.transform.position.y, "easeType", "easeInOutSine", "loopType", "none", "time", Speed, "delay", DelayTimer)); }
        if (WhereTo == "ButtonTeach") { iTween.MoveTo(thisObject, iTween.Hash("x", TeachButton.transform.position.x, "y", TeachButton.transform.position.y, "easeType", "easeInOutSine", "loopType", "none", "time", Speed, "delay", DelayTimer)); }
        // Advanced even when WhereTo matches no case, leaving a pause of Speed seconds.
        DelayTimer = DelayTimer + Speed;
    }

    //Change playaction status
    void SetPlayActionActive(bool SetStatus)
    {
        // Called directly at the start and through a scheduled callback with false at the end. The
        // blocker covers the UI for the whole demonstration.
        PlayActionActive = SetStatus;
        if (PlayActionActive)
        {
            this.UserBlockingObject.SetActive(true);
            PlayActionButtonText.GetComponent<Text>().text = "... PLAYING ...";
        }
        else
        {
            this.UserBlockingObject.SetActive(false);
            PlayActionButtonText.GetComponent<Text>().text = "PLAY ACTION";
        }
    }

    //The Hand set of animation to perform a down up movement
    void HandDown()
    {
        // Frames change at 0.1, 0.2 and 0.3 s past the cursor, and the cursor moves 0.4 s, so a
        // press queued right after fires with the hand fully down.
        iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer + 0.1f, "onStart", "ImageSwitch1to2"));
        iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer + 0.2f, "onStart", "ImageSwitch2to3"));
        iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer + 0.3f, "onStart", "ImageSwitch3to4"));
        DelayTimer = DelayTimer + 0.4f;
    }
    /// <summary>
    /// Mirrors HandDown, showing frame 1 again 0.3 s past the cursor.
    /// </summary>
    void HandUp()
    {
        iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer + 0.1f, "onStart", "ImageSwitch4to3"));
        iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer + 0.2f, "onStart", "ImageSwitch3to2"));
        iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", DelayTimer + 0.3f, "onStart", "ImageSwitch2to1"));
        DelayTimer = DelayTimer + 0.4f;
    }
    /// <summary>
    /// A full click takes 0.8 s of schedule: down frames at +0.1 to +0.3, up frames at +0.5 to
    /// +0.7.
    /// </summary>
    void HandClick()
    {
        HandDown();
        HandUp();
    }
    /// <summary>
    /// Each switch hides the frame it expects to be showing, so the switches must run in sequence.
    /// </summary>
    void ImageSwitch1to2() { HandImg1.SetActive(false); HandImg2.SetActive(true); }
    void ImageSwitch2to3() { HandImg2.SetActive(false); HandImg3.SetActive(true); }
    void ImageSwitch3to4() { HandImg3.SetActive(false); HandImg4.SetActive(true); }
    void ImageSwitch4to3() { HandImg4.SetActive(false); HandImg3.SetActive(true); }
    void ImageSwitch3to2() { HandImg3.SetActive(false); HandImg2.SetActive(true); }
    void ImageSwitch2to1() { HandImg2.SetActive(false); HandImg1.SetActive(true); }

    //Play Action fadeout
    void FadeOut() { this.FadeInOut.GetComponent<PlayActionFadeInOut>().Running = 3; }

    //Show or hide pointing arrow
    void ShowHideArrow(string WhatToDo)
    {
        // Any other value leaves the arrow unchanged.
        if (WhatToDo == "ShowArrow") { PointingArrow.SetActive(true); }
        if (WhatToDo == "HideArrow") { PointingArrow.SetActive(false); }
    }

    //Empty or FillOrEmptyTank
    void FillOrEmptyTank(string WhatToDo)
    {
        //Calculate level of middle of tank
        int TankFullHeight, TankHalfHeight;
        // Runs as a callback, so the level read below is the one at that moment, seconds after
        // PlayAction checked it.
        if (MainScriptHolder.GetComponent<MainScript>().ActiveFluid == 0) { TankFullHeight = 563; TankHalfHeight = 348; }
        else { TankFullHeight = 511; TankHalfHeight = 372; }

        //Do the selected action

        if (WhatToDo == "Fill" && MainScriptHolder.GetComponent<MainScript>().FluidLevel < TankFullHeight)
        {
            // Shows the active tank's button with its label set, giving the hand a visible target.
            if (MainScriptHolder.GetComponent<MainScript>().ActiveFluid == 0) { Fluid1.GetComponent<FluidLevel>().BtnFillOrEmptyTank.transform.GetChild(0).GetComponent<Text>().text = "FILL TANK"; Fluid1.GetComponent<FluidLevel>().BtnFillOrEmptyTank.SetActive(true); } else { Fluid2.GetComponent<FluidLevel2>().BtnFillOrEmptyTank.transform.GetChild(0).GetComponent<Text>().text = "FILL TANK"; Fluid2.GetComponent<FluidLevel2>().BtnFillOrEmptyTank.SetActive(true); }
            // Timed from this callback with fixed delays, leaving DelayTimer untouched: a 1 s move
            // to the ButtonFill point, down frames at 1.1 to 1.3 s and up frames at 1.7 to 1.9 s.
            iTween.MoveTo(thisObject, iTween.Hash("x", AutomaticButton.transform.position.x, "y", AutomaticButton.transform.position.y + (AutomaticButton.transform.position.y - SlowButton.transform.position.y), "easeType", "easeInOutSine", "loopType", "none", "time", 1, "delay", 0));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", 1.1f, "onStart", "ImageSwitch1to2"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", 1.2f, "onStart", "ImageSwitch2to3"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", 1.3f, "onStart", "ImageSwitch3to4"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", 1.7f, "onStart", "ImageSwitch4to3"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", 1.8f, "onStart", "ImageSwitch3to2"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", 1.9f, "onStart", "ImageSwitch2to1"));
            // The press is queued at 1.3 s, when the down frame appears, and forces filling on the
            // active tank.
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", 1.3, "onStart", "PressButton", "onStartParams", "Fill"));
        }
        // Empty acts only above the half mark, the same test PlayAction used for its page 4 wait.
        // The steps repeat the fill branch with the empty label and press.
        if (WhatToDo == "Empty" && MainScriptHolder.GetComponent<MainScript>().FluidLevel > TankHalfHeight)
        {
            if (MainScriptHolder.GetComponent<MainScript>().ActiveFluid == 0) { Fluid1.GetComponent<FluidLevel>().BtnFillOrEmptyTank.transform.GetChild(0).GetComponent<Text>().text = "EMPTY TANK"; Fluid1.GetComponent<FluidLevel>().BtnFillOrEmptyTank.SetActive(true); } else { Fluid2.GetComponent<FluidLevel2>().BtnFillOrEmptyTank.transform.GetChild(0).GetComponent<Text>().text = "EMPTY TANK"; Fluid2.GetComponent<FluidLevel2>().BtnFillOrEmptyTank.SetActive(true); }
            iTween.MoveTo(thisObject, iTween.Hash("x", AutomaticButton.transform.position.x, "y", AutomaticButton.transform.position.y + (AutomaticButton.transform.position.y - SlowButton.transform.position.y), "easeType", "easeInOutSine", "loopType", "none", "time", 1, "delay", 0));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", 1.1f, "onStart", "ImageSwitch1to2"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", 1.2f, "onStart", "ImageSwitch2to3"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", 1.3f, "onStart", "ImageSwitch3to4"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", 1.7f, "onStart", "ImageSwitch4to3"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", 1.8f, "onStart", "ImageSwitch3to2"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", 1.9f, "onStart", "ImageSwitch2to1"));
            iTween.MoveTo(thisObject, iTween.Hash("time", 0.1, "delay", 1.3, "onStart", "PressButton", "onStartParams", "Empty"));
        }
    }
}
