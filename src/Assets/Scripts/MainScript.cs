/*
 * Simulates a level sensor with a teach button. Each frame Update runs Detecting,
 * TeachTimerFunction and TeachingFunction in that order, all sharing SensorMenuState. In state 0
 * the active tank's indicator height is compared with a threshold to drive the yellow LED and the
 * relay. Holding the teach button walks the state through teach up, teach down and error windows.
 * Releasing it commits a teach mode whose LED blink sequence ends by choosing a new threshold.
 * Button handlers toggle the shown tank, its animation speed and its automatic fill/empty mode.
 */
using UnityEngine;

public class MainScript : MonoBehaviour
{
    public GameObject Fluid1;
    public GameObject Fluid2;
    public GameObject CD34_LEDS;
    public GameObject Schematics;
    public GameObject ButtonSlowMotionMarker;
    public GameObject ButtonAutomaticMarker;
    public int TutorialTextActualPage = 1;
    public int TeachButtonPressed;   // 0= not pressed , 2=pressed , 3=released
    public int SensorMenuState; //0=Guint wait mode , 1= Detecting , 2= Teaching on , 3= Teaching off , 4= Teaching up , 5=Teaching down , 6=Error
    public int ActiveFluid;
    public float FluidLevel;
    public float FluidAnimSpeed = 1;
    public bool FluidAutoAnim = true;

    /// <summary>
    /// Time.time when the current press began; hold length is measured from it.
    /// </summary>
    float TeachButtonTimer;
    /// <summary>
    /// Start of the current blink cycle. The hold blinking and the teach/error blinking share it,
    /// and each resets it after one full cycle.
    /// </summary>
    float LEDFlashTimer;
    /// <summary>
    /// Counts completed blink cycles in states 4, 5 and 6, and is cleared when they exit.
    /// </summary>
    int LEDFlashCounter;
    /// <summary>
    /// The indicator height must exceed this threshold to switch on. Teaching sets it to 300, 455
    /// or 600.
    /// </summary>
    float DetectingLevel = 455;

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep; //never sleep mode, App stay awake forever 
        // Initial outputs: sensor ready and relay open. The markers match FluidAnimSpeed 1 and
        // FluidAutoAnim true.
        CD34_LEDS.GetComponent<LEDcontroll>().SetGreenLED(true);
        Schematics.GetComponent<SchematicsController>().Relay1(false);
        ButtonSlowMotionMarker.SetActive(false);
        ButtonAutomaticMarker.SetActive(true);
    }

    void Update()
    {
        Detecting();
        TeachTimerFunction();
        TeachingFunction();
    }

    void Detecting()
    {
        // Only state 0 samples the level and drives outputs. FluidLevel therefore keeps the value
        // from the last state-0 frame, which is what teaching later reads.
        if (SensorMenuState == 0)
        {
            if (ActiveFluid == 0)
            {
                FluidLevel = Fluid1.GetComponent<FluidLevel>().LevelIndicatorPos;
            }
            else
            {
                FluidLevel = Fluid2.GetComponent<FluidLevel2>().LevelIndicatorPos;
            }

            // Example: an indicator at 470 with the default 455 turns the yellow LED and relay on;
            // with a taught 600 they stay off.
            if (FluidLevel > DetectingLevel)
            {

                CD34_LEDS.GetComponent<LEDcontroll>().SetYellowLED(true);
                Schematics.GetComponent<SchematicsController>().Relay1(true);
            }
            else
            {

                CD34_LEDS.GetComponent<LEDcontroll>().SetYellowLED(false);
                Schematics.GetComponent<SchematicsController>().Relay1(false);
            }
        }
    }

    void TeachingFunction() //this function is called on every frame update while the application is running
    {
        float TimeB = 0;
        // Time elapsed in the current blink cycle.
        TimeB = Time.time - LEDFlashTimer; //used to flash LED's in teach mode to give user feedback

        if (SensorMenuState == 4)
        {
            // Each cycle keeps yellow off for the first 0.5 s and on until 1 s, then the timer
            // restarts and one cycle is counted.
            if (TimeB > 0.5)
            {
                CD34_LEDS.GetComponent<LEDcontroll>().SetYellowLED(true);
                if (TimeB > 1)
                {
                    LEDFlashTimer = Time.time;
                    LEDFlashCounter++;
                }
            }
            else
            {
                CD34_LEDS.GetComponent<LEDcontroll>().SetYellowLED(false);
            }

            // Greater than 2 means three cycles, about 3 s, before the new threshold is taken.
            if (LEDFlashCounter > 2)
            {
                SensorMenuState = 0; //jump out of teach mode
                LEDFlashCounter = 0;
                // Teach up then chooses 300 when the recorded level is under 400, and 455
                // otherwise.
                CD34_LEDS.GetComponent<LEDcontroll>().SetGreenLED(true);

                //define new reflective level
                if (FluidLevel < 400)
                {
                    DetectingLevel = 300;
                }
                else
                {
                    DetectingLevel = 455;
                }
            }
        }

        if (SensorMenuState == 5)
        {
            if (TimeB > 0.5)
            {
                CD34_LEDS.GetComponent<LEDcontroll>().SetYellowLED(true);
                if (TimeB > 1)
                {
                    LEDFlashTimer = Time.time;
                    LEDFlashCounter++;
                }
            }
            else
            {
                CD34_LEDS.GetComponent<LEDcontroll>().SetYellowLED(false);
            }

            if (LEDFlashCounter > 2)
            {
                SensorMenuState = 0; //jump out of teach mode
                LEDFlashCounter = 0;
                // Teach down then chooses 600 when the recorded level is over 500, and 455
                // otherwise.
                CD34_LEDS.GetComponent<LEDcontroll>().SetGreenLED(true);

                //define new reflective level
                if (FluidLevel > 500)
                {
                    DetectingLevel = 600;
                }
                else
                {
                    DetectingLevel = 455;
                }
            }
        }

        // Error mode blinks twice as fast (0.25 s off, 0.25 s on) with green off. Greater than 8
        // means nine cycles, about 4.5 s.
        if (SensorMenuState == 6)
        {
            CD34_LEDS.GetComponent<LEDcontroll>().SetGreenLED(false);
            if (TimeB > 0.25)
            {
                CD34_LEDS.GetComponent<LEDcontroll>().SetYellowLED(true);
                if (TimeB > 0.5)
                {
                    LEDFlashTimer = Time.time;
                    LEDFlashCounter++;
                }
            }
            else
            {
                CD34_LEDS.GetComponent<LEDcontroll>().SetYellowLED(false);
            }

            if (LEDFlashCounter > 8)
            {
                SensorMenuState = 0; //jump out of error mode
                // Clearing this stops TeachTimerFunction from re-entering error while the button
                // is still held. A later release is ignored, because only 2 turns into 3.
                TeachButtonPressed = 0;
                LEDFlashCounter = 0;
                CD34_LEDS.GetComponent<LEDcontroll>().SetGreenLED(true);
            }
        }
    }

    void TeachTimerFunction()
    {
        float TimeA = 0;
        float TimeB = 0;

        // Hold time of the current press.
        TimeA = Time.time - TeachButtonTimer;
        TimeB = Time.time - LEDFlashTimer;
        if (TeachButtonPressed == 2)
        {
            // Held 2–7 s gives the teach up window: yellow off and green blinking. Held 7–12 s
            // gives teach down with yellow on. Between 12 and 14 s no branch matches, so state 3
            // stays.
            if (TimeA > 2 && TimeA < 7)
            {
                SensorMenuState = 2; //for Teach UP
                CD34_LEDS.GetComponent<LEDcontroll>().SetYellowLED(false);
                if (TimeB > 0.5)
                {
                    CD34_LEDS.GetComponent<LEDcontroll>().SetGreenLED(true);
                    if (TimeB > 1)
                    {
                        LEDFlashTimer = Time.time;
                    }
                }
                else
                {
                    CD34_LEDS.GetComponent<LEDcontroll>().SetGreenLED(false);
                }
            }

            if (TimeA > 7 && TimeA < 12)
            {
                SensorMenuState = 3; //for Teach DOWN
                CD34_LEDS.GetComponent<LEDcontroll>().SetYellowLED(true);

                if (TimeB > 0.5)
                {
                    CD34_LEDS.GetComponent<LEDcontroll>().SetGreenLED(true);
                    if (TimeB > 1)
                    {
                        LEDFlashTimer = Time.time;
                    }
                }
                else
                {
                    CD34_LEDS.GetComponent<LEDcontroll>().SetGreenLED(false);
                }
            }

            // Example: releasing at 10 s or 13 s commits teach down, while releasing after 14 s
            // leaves error running.
            if (TimeA > 14)
            {
                SensorMenuState = 6; //go to to error mode
            }
        }

        // A release before 2 s leaves state 0 untouched, so a short tap only resets the button
        // state.
        if (TeachButtonPressed == 3) //in Teach Mode and button is released
        {
            if (SensorMenuState == 2)
            {
                SensorMenuState = 4; //for Teach UP
            }

            if (SensorMenuState == 3)
            {
                SensorMenuState = 5; //for Teach DOWN
            }
            TeachButtonPressed = 0;
        }
    }

    //pressed by button controller touch event system
    public void TeachInButtonPressed(bool Pressed)
    {
        if (Pressed)
        {
            // Only a press from idle starts a hold, so repeated pressed events do not restart the
            // timer.
            if (TeachButtonPressed == 0) 
            {
                TeachButtonTimer = Time.time;
                if (FluidAutoAnim)
                {
                    // SetFluidAutomaticAnim is a toggle, so it is called only while automatic mode
                    // is on, leaving it off.
                    SetFluidAutomaticAnim(); //turn off the fill and empty animation when teach mode is activated
                }

                TeachButtonPressed = 2;
            }
        }
        else
        {
            // A release counts only after a press has started a hold.
            if (TeachButtonPressed == 2)
            {
                TeachButtonPressed = 3;
            }
        }
    }

    public void ChangeFluid()
    {
        if (ActiveFluid == 0)
        {
            ActiveFluid = 1;

            Fluid1.SetActive(false);
            Fluid2.SetActive(true);
            // The newly shown tank receives the current speed and automatic setting, because the
            // toggles update only the tank active at the time. For FluidLevel2,
            // AutomaticFillAndEmptyTank also calls FillOrEmptyTank, which starts the next
            // animation when the tank rests full or empty.
            Fluid2.GetComponent<FluidLevel2>().SetPlayBackSpeed(FluidAnimSpeed);
            Fluid2.GetComponent<FluidLevel2>().AutomaticFillAndEmptyTank(FluidAutoAnim);
        }
        else
        {
            ActiveFluid = 0;

            Fluid1.SetActive(true);
            Fluid2.SetActive(false);
            Fluid1.GetComponent<FluidLevel>().SetPlayBackSpeed(FluidAnimSpeed);
            Fluid1.GetComponent<FluidLevel>().AutomaticFillAndEmptyTank(FluidAutoAnim);
        }
    }

    public void SetFluidAnimSpeed()
    {
        // Exactly 1 switches to 0.2 and shows the slow-motion marker; any other value returns to
        // 1.
        if (FluidAnimSpeed == 1)
        {
            FluidAnimSpeed = 0.2f;
            ButtonSlowMotionMarker.SetActive(true);
        }
        else
        {
            FluidAnimSpeed = 1;
            ButtonSlowMotionMarker.SetActive(false);
        }

        if (ActiveFluid == 0)
        {

            Fluid1.GetComponent<FluidLevel>().SetPlayBackSpeed(FluidAnimSpeed);
        }
        else
        {

            Fluid2.GetComponent<FluidLevel2>().SetPlayBackSpeed(FluidAnimSpeed);
        }
    }

    public void SetFluidAutomaticAnim()
    {
        if (FluidAutoAnim)
        {
            FluidAutoAnim = false;
            ButtonAutomaticMarker.SetActive(false);
        }
        else
        {
            FluidAutoAnim = true;
            ButtonAutomaticMarker.SetActive(true);
        }

        // Only the active tank is updated here; ChangeFluid passes the setting on when switching.
        if (ActiveFluid == 0)
        {
            Fluid1.GetComponent<FluidLevel>().AutomaticFillAndEmptyTank(FluidAutoAnim);
        }
        else
        {
            Fluid2.GetComponent<FluidLevel2>().AutomaticFillAndEmptyTank(FluidAutoAnim);
        }
    }

    public void ExitApp()
    {
        Application.Quit();
    }
}
