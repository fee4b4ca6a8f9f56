/*
 * A single popup panel that shows either a toast or a yes/no hint with labels and callbacks given
 * by the caller. Showing either mode activates the panel and hides the other mode's object. Every
 * click handler deactivates the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PromitView : MonoBehaviour
{
    public Text ToastText;
    public Text HintText;
    public Text YesBtnText;
    public Text NoBtnText;

    public GameObject ToastObj;
    public GameObject HintObj;

    public Action YesAct;
    public Action NoAct;
    
    public void Hint(string msg , Action yes , Action no , string yesText , string noText)
    {
        gameObject.SetActive(true);

        HintText.text = msg;

        YesAct = yes;
        NoAct = no;

        YesBtnText.text = yesText;
        NoBtnText.text = noText;

        ToastObj.gameObject.SetActive(false);
        HintObj.gameObject.SetActive(true);
    }

    public void Toast(string msg)
    {
        gameObject.SetActive(true);

        ToastText.text = msg;

        HintObj.gameObject.SetActive(false);
        ToastObj.gameObject.SetActive(true);
    }

    public void ClickOk()
    {
        gameObject.SetActive(false);
    }

    public void ClickYes()
    {
        gameObject.SetActive(false);
        // The panel is hidden before the callback runs, so the callback can reopen it. Hint must
        // have set YesAct first, because it is invoked without a null check.
        YesAct();
    }

    public void ClickNo()
    {
        gameObject.SetActive(false);
        // As with ClickYes, NoAct must have been set by Hint before this runs.
        NoAct();
    }
}
