/*
 * Steps through tutorial pages that sit as children of per-language child objects, showing one
 * page at a time. Start counts the pages under the first language child. Three refresh helpers
 * then run: one publishes the 1-based page number to MainScript and PlayActions, one resizes this
 * window to the visible page, and one shows the play-action button where the page list asks for
 * it. Next, Prev and language changes hide the current page before showing the new one, so
 * ActualPage and SelectedLanguage must always name the visible page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialTextChange : MonoBehaviour
{
    public GameObject MainScriptHolder, Content, PageOfPage;
    public GameObject PlayActionButton; public List<bool> PagesWithPlayAction;
    public List<string> Languages;
    public GameObject PlayActionScript;
    public GameObject ButtonFillEmpty, ButtonAutomatic, ButtonSlowMotion, ButtonChangeFluid;

    public int SelectedLanguage = 0;
    private int NumberOfPages = 0;
    private int ActualPage = 0;
    /// <summary>
    /// Screen position recorded in Start and restored after every resize.
    /// </summary>
    private Vector3 HomePos;

    //Enable When Start
    void Start()
    {
        HomePos = GetComponent<RectTransform>().position;
        // Only the first language child is counted, so each language child is expected to hold the
        // same number of pages.
        foreach (Transform child in transform.GetChild(0)) { NumberOfPages++; }
        UpdatePageOfPage();
        GetAndSetHeight();
        PlayActionHideShow();
    }

    //Update PageOfPage value when change tutorial page
    void UpdatePageOfPage()
    {
        // Shown 1-based: with 5 pages and ActualPage 0 the text reads "Page 1 of 5".
        PageOfPage.GetComponent<Text>().text = "Page " + (ActualPage + 1) + " of " + NumberOfPages;
        MainScriptHolder.GetComponent<MainScript>().TutorialTextActualPage = ActualPage + 1;
        PlayActionScript.GetComponent<PlayActions>().TutorialPageNumber = ActualPage + 1;
    }

    //Get the selected tutorial window size and set it then set position top left
    void GetAndSetHeight()
    {
        // Copies the size of the visible page onto this window.
        GetComponent<RectTransform>().sizeDelta = this.transform.GetChild(SelectedLanguage).GetChild(ActualPage).gameObject.GetComponent<RectTransform>().sizeDelta;
        GetComponent<RectTransform>().position = HomePos;
    }

    //Show or Hide the PlayAction button if the actual page needs one
    void PlayActionHideShow()
    {
        // Indexed by ActualPage, so the list needs an entry for each page.
        if (PagesWithPlayAction[ActualPage] == true) { PlayActionButton.SetActive(true); }
        else { PlayActionButton.SetActive(false); }
    }

    //Button Next
    public void NextPage()
    {
        if (ActualPage < NumberOfPages - 1)
        {
            // The old page is hidden before ActualPage changes, since the index still names it
            // here.
            transform.GetChild(SelectedLanguage).GetChild(ActualPage).gameObject.SetActive(false);
            transform.GetChild(SelectedLanguage).GetChild(ActualPage + 1).gameObject.SetActive(true);
            ActualPage = ActualPage + 1;
            UpdatePageOfPage();             //Update Index on Botton of Window
            GetAndSetHeight();              //Set new content height
            PlayActionHideShow();           //Show or hide PlayAction button
        }
    }

    //Button Prev
    public void PrevPage()
    {
        if (ActualPage > 0)
        {
            transform.GetChild(SelectedLanguage).GetChild(ActualPage).gameObject.SetActive(false);
            transform.GetChild(SelectedLanguage).GetChild(ActualPage - 1).gameObject.SetActive(true);
            ActualPage = ActualPage - 1;
            UpdatePageOfPage();
            GetAndSetHeight();
            PlayActionHideShow();
        }
    }

    //Change Language
    public void ChangeLanguage(int NewSelectedLanguage)
    {
        // Each of the four mode buttons holds one label child per language, swapped by the same
        // index as the pages.
        transform.GetChild(SelectedLanguage).GetChild(ActualPage).gameObject.SetActive(false);
        ButtonFillEmpty.transform.GetChild(SelectedLanguage).gameObject.SetActive(false);
        ButtonAutomatic.transform.GetChild(SelectedLanguage).gameObject.SetActive(false);
        ButtonSlowMotion.transform.GetChild(SelectedLanguage).gameObject.SetActive(false);
        ButtonChangeFluid.transform.GetChild(SelectedLanguage).gameObject.SetActive(false);
        SelectedLanguage = NewSelectedLanguage;
        transform.GetChild(SelectedLanguage).GetChild(ActualPage).gameObject.SetActive(true);
        ButtonFillEmpty.transform.GetChild(SelectedLanguage).gameObject.SetActive(true);
        ButtonAutomatic.transform.GetChild(SelectedLanguage).gameObject.SetActive(true);
        ButtonSlowMotion.transform.GetChild(SelectedLanguage).gameObject.SetActive(true);
        ButtonChangeFluid.transform.GetChild(SelectedLanguage).gameObject.SetActive(true);
        // The page index is unchanged, so only the window size needs refreshing.
        GetAndSetHeight();
    }
}
