/*
 * Mirrors a teach-in button and one relay on a schematic by swapping paired open and closed
 * images, and passes the button state on to MainScript.
 */
using UnityEngine;

public class SchematicsController : MonoBehaviour
{
    //Main script access
    public GameObject MainScriptHolder;

    //Control Button 1 - Teach In
    public GameObject ImgTeachButtonOpen, ImgTeachButtonClosed;

    //Relay 1 - Water valve
    public GameObject ImgRelay1Open, ImgRelay1Closed, ImgBulb1;

    //Button Handler
    public void TeachIn(bool State)
    {
        // Pressed shows the closed image and tells MainScript true; released reverses both.
        if (State) { ImgTeachButtonOpen.SetActive(false); ImgTeachButtonClosed.SetActive(true); MainScriptHolder.GetComponent<MainScript>().TeachInButtonPressed(true); }
        else { ImgTeachButtonOpen.SetActive(true); ImgTeachButtonClosed.SetActive(false); MainScriptHolder.GetComponent<MainScript>().TeachInButtonPressed(false); }
    }

    //Relay Handler
    public void Relay1(bool State)
    {
        // The bulb image follows the closed relay image, lit only while the relay is closed.
        if (State) { ImgRelay1Open.SetActive(false); ImgRelay1Closed.SetActive(true); ImgBulb1.SetActive(true); }
        else { ImgRelay1Open.SetActive(true); ImgRelay1Closed.SetActive(false); ImgBulb1.SetActive(false); }
    }
}
