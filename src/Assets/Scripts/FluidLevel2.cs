using UnityEngine;
using UnityEngine.UI;

public class FluidLevel2 : MonoBehaviour
{
    public float LevelIndicatorPos = 420;
    public GameObject LevelIndicator;
    public GameObject BtnFillOrEmptyTank;
    public bool AutomaticFillAndEmpty = false;
    public GameObject PlayActionScriptHolder;
    public GameObject TutorialTextChange;
    public int SelectedLanguage;

    Vector3 LevelIndicatorStartPos;
    public int TankStatus = 1; //0=fill , 1=empty , 2=empty ,3= fill

    void Start()
    {
        LevelIndicatorStartPos = LevelIndicator.transform.localPosition;
        BtnFillOrEmptyTank.SetActive(false);
    }

    void Update()
    {
        // Sens indicator on fluid surface
        LevelIndicatorStartPos.y = LevelIndicatorPos;
        LevelIndicator.transform.localPosition = LevelIndicatorStartPos;

        // Get selected Language
        SelectedLanguage = TutorialTextChange.GetComponent<TutorialTextChange>().SelectedLanguage;
    }

    void EmptyingEnded() //function called by the empty animation clip
    {        
        TankStatus = 2; //after emptying tank is in max empty state

        //filling button is displayed only when automatic fill and empty is off
        if (AutomaticFillAndEmpty)
        {
            this.FillOrEmptyTank();  //auto fill up the tank
        }
        else
        {
            //Show fill tank text
            BtnFillOrEmptyTank.transform.GetChild(SelectedLanguage).GetChild(0).GetComponent<Text>().enabled = true;
            BtnFillOrEmptyTank.transform.GetChild(SelectedLanguage).GetChild(1).GetComponent<Text>().enabled = false;

            BtnFillOrEmptyTank.SetActive(true); //activate fill button
        }
    }

    void FillingEnded() //function called by the fill animation clip
    {
        TankStatus = 0; //after filling tank is in max fill up state
                        //empty button is displayed only when automatic fill and empty is off
        if (AutomaticFillAndEmpty)
        {
            this.FillOrEmptyTank(); //auto empty the tank
        }
        else
        {
            //Show empty tank text
            BtnFillOrEmptyTank.transform.GetChild(SelectedLanguage).GetChild(0).GetComponent<Text>().enabled = false;
            BtnFillOrEmptyTank.transform.GetChild(SelectedLanguage).GetChild(1).GetComponent<Text>().enabled = true;

            BtnFillOrEmptyTank.SetActive(true); //activate empty button
        }
    }

    //gui button function FillOrEmptyButtonClick
    public void FillOrEmptyTank()
    {
        if (TankStatus == 2) //case 2 is tank empty and play filling animation
        {
            gameObject.GetComponent<Animator>().Play("Fluid2_Filling");
            if (!PlayActionScriptHolder.GetComponent<PlayActions>().PlayActionActive)
            {
                BtnFillOrEmptyTank.SetActive(false); //deactivate fill button
            }
            TankStatus = 3;
        }
        if (TankStatus == 0) //case 0 is tank full and play emptying animation
        {
            gameObject.GetComponent<Animator>().Play("Fluid2_Emptying");
            if (!PlayActionScriptHolder.GetComponent<PlayActions>().PlayActionActive)
            {
                BtnFillOrEmptyTank.SetActive(false); //deactivate empty button
            }
            TankStatus = 1;

        }
    }

    //force Filling of the tank
    public void ForceFilling()
    {
        gameObject.GetComponent<Animator>().Play("Fluid2_Filling");
        TankStatus = 3;
        BtnFillOrEmptyTank.SetActive(false);
    }

    //Force Emptying of the Tank
    public void ForceEmptying()
    {
        gameObject.GetComponent<Animator>().Play("Fluid2_Emptying");
        TankStatus = 1;
        BtnFillOrEmptyTank.SetActive(false);
    }

    public void AutomaticFillAndEmptyTank(bool NewValue)
    {
        AutomaticFillAndEmpty = NewValue;
        FillOrEmptyTank();
    }

    public void SetPlayBackSpeed(float NewSpeed)
    {
        gameObject.GetComponent<Animator>().speed = NewSpeed;
    }
}
