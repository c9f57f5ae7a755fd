// Stand-in for Unity's UI package (UnityEngine.UI): Selectable, Button, Image, Text and ColorBlock.
// Nothing is drawn: they hold the state that the scripts set and the example shows.
namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
    }

    public class Selectable : Behaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }

        public bool interactable = true;
        public Transition transition = Transition.ColorTint;
        /// <summary>
        /// All zero here, while Unity's Selectable starts with ColorBlock.defaultColorBlock.
        /// </summary>
        public ColorBlock colors;
    }

    public class Button : Selectable
    {
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0, 0, 0, 1);
    }
}
