/*
 * Drives two simulated LEDs, each drawn as a lit and an unlit object. Each setter activates
 * exactly one of the pair, so both never show at once.
 */
using UnityEngine;

public class LEDcontroll : MonoBehaviour
{
    public GameObject LEDGreen_Off;
    public GameObject LEDYellow_Off;
    public GameObject LEDGreen_On;
    public GameObject LEDYellow_On;

    public void SetGreenLED(bool LEDstatus)
    {
        if(LEDstatus)
        {
            LEDGreen_On.SetActive(true);
            LEDGreen_Off.SetActive(false);
        }
        else
        {
            LEDGreen_On.SetActive(false);
            LEDGreen_Off.SetActive(true);
        }

    }

    public void SetYellowLED(bool LEDstatus)
    {
        if (LEDstatus)
        {
            LEDYellow_On.SetActive(true);
            LEDYellow_Off.SetActive(false);
        }
        else
        {
            LEDYellow_On.SetActive(false);
            LEDYellow_Off.SetActive(true);
        }
    }
}
