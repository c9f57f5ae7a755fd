using UnityEngine;

public class PlayActionFadeInOut : MonoBehaviour
{
    float AlphaValue;
    public int Running = 0;

    // Start is called before the first frame update
    void Start()
    {
        AlphaValue = 0;
        Running = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Running == 1) //fade in
        {
            GetComponent<CanvasGroup>().alpha = AlphaValue;
            AlphaValue += Time.deltaTime;

            if (AlphaValue > 1)
            {
                Running = 2;
                AlphaValue = 1;
            }
        }

        if (Running == 3) //fade out
        {
            GetComponent<CanvasGroup>().alpha = AlphaValue;
            AlphaValue -= Time.deltaTime/2; //devided by two to stretch time of fadeout

            if (AlphaValue < 0)
            {
                Running = 0;
                AlphaValue = 0;
            }
        }
    }
}
