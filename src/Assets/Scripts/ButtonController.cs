/*
 * Fades and locks a group of UI buttons together. HideButtons and ShowButtons set each active
 * button's interactable flag at once and start a one-second coroutine per button that ramps the
 * alpha of its image and label. They also set the logo button's interactable flag, without fading
 * it. Inactive entries are skipped entirely.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonController : MonoBehaviour
{
    /// <summary>
    /// Each entry needs a Button and an Image on itself and a Text on itself or a child, because
    /// fadeButton reads all three.
    /// </summary>
    public List<GameObject> ButtonsToShowHide;
    public Button ButtonLogo;

    public bool ButtonActive = true;
    //#####################################################################

    public void HideButtons()
    {
        foreach (var button in ButtonsToShowHide)
        {
            if (button.activeSelf)
            {
                // Interactability is cut before the fade begins, so a dimming button ignores
                // clicks from its first frame.
                button.GetComponent<Button>().interactable = false;
                StartCoroutine(fadeButton(button.GetComponent<Button>(), false, 1.0f));
            }

        }
        ButtonLogo.interactable = false;
    }

    public void ShowButtons()
    {
        foreach (var button in ButtonsToShowHide)
        {
            if (button.activeSelf)
            {

                button.GetComponent<Button>().interactable = true;
                StartCoroutine(fadeButton(button.GetComponent<Button>(), true, 1.0f));
            }

        }
        ButtonLogo.interactable = true;
    }
    IEnumerator fadeButton(Button button, bool fadeIn, float duration)
    {
        float counter = 0f;
        float aIn; //default values for the button Fadein animation
        float aOut;

        // Fades run between 0.3 and 1.0 alpha, so buttons are never fully transparent. Each fade
        // starts from the fixed end value, not from the button's current alpha.
        if (fadeIn)
        {
            aIn = 0.3f;
            aOut = 1.0f;
        }
        else
        {
            aIn = 1.0f;
            aOut = 0.3f;
        }

        var buttonImage = button.GetComponent<Image>();
        var buttonText = button.GetComponentInChildren<Text>();

        if (!button.enabled)
        {
            button.enabled = true;
        }
        // Enable the Image component.
        if (!buttonImage.enabled)
        {
            buttonImage.enabled = true;
        }
        // Enable the Text component.
        if (!buttonText.enabled)
        {
            buttonText.enabled = true;
        }

        // RGB is captured once before the loop, so each frame changes only alpha.
        var buttonColor = buttonImage.color;
        var textColor = buttonText.color;

        var colorBlock = button.colors; //collecting the buttons color block

        while (counter < duration)
        {
            counter += Time.deltaTime;
            // Lerp clamps t to 1, so the last frame lands exactly on aOut even when counter
            // overshoots. For example, with duration 1 and 0.016 s frames, a fade-out's first
            // frame gives 1 - 0.7 * 0.016 ≈ 0.989.
            float alpha = Mathf.Lerp(aIn, aOut, counter / duration);

            if (button.transition == Selectable.Transition.None || button.transition == Selectable.Transition.ColorTint) //case A or B
            {
                buttonImage.color = new Color(buttonColor.r, buttonColor.g, buttonColor.b, alpha);
                buttonText.color = new Color(textColor.r, textColor.g, textColor.b, alpha);
            }
            else if (button.transition == Selectable.Transition.SpriteSwap) //case C
            {
                colorBlock.normalColor = new Color(colorBlock.normalColor.r, colorBlock.normalColor.g, colorBlock.normalColor.b, alpha);
                colorBlock.pressedColor = new Color(colorBlock.pressedColor.r, colorBlock.pressedColor.g, colorBlock.pressedColor.b, alpha);
                colorBlock.highlightedColor = new Color(colorBlock.highlightedColor.r, colorBlock.highlightedColor.g, colorBlock.highlightedColor.b, alpha);
                colorBlock.disabledColor = new Color(colorBlock.disabledColor.r, colorBlock.disabledColor.g, colorBlock.disabledColor.b, alpha);

                // ColorBlock is a struct, so the edited copy takes effect only once it is assigned
                // back.
                button.colors = colorBlock; //re-collect the buttons transition settings
                buttonImage.color = new Color(buttonColor.r, buttonColor.g, buttonColor.b, alpha);
                buttonText.color = new Color(textColor.r, textColor.g, textColor.b, alpha);
            }
            else
            {
                // An Animation transition lands here on every frame of the fade.
                Debug.LogError("Button Transition Type not Supported");
            }

            yield return null;
        }
    }
}
