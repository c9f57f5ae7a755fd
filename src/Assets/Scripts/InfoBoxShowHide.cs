/*
 * Shows or hides the object it sits on, keeping no other state.
 */
using UnityEngine;

public class InfoBoxShowHide : MonoBehaviour
{
    void Start()
    {
        
    }

    public void ShowInfoBox()
    {
        gameObject.SetActive(true);
    }

    public void HideInfoBox()
    {
        gameObject.SetActive(false);
    }
}
