/*
 * Update prompt with tip and message texts. Confirming plays the button sound and passes a fixed
 * download address to CCSDKManager.current.downloadNewVersion. The board stays open and has no
 * guard against repeated clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAUpdateConfirmBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text Tip_;
    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected Button OnConfirmButton_;
    [SerializeField]
    protected Text buttonText_;
    void Start()
    {
        OnConfirmButton_.onClick.AddListener(Click);
    }
    protected void Click()
    {
        // The click runs inside a coroutine, which then waits for the end of the frame.
        StartCoroutine(SyncClick());
    }
    protected IEnumerator SyncClick()
    {
        OnClick();
        yield return new WaitForEndOfFrame();
    }
    public void setText(string msg)
    {
        text_.text = msg;
    }
    public void setTip(string tip)
    {
        Tip_.text = tip;
    }
    protected void OnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        string url = "https://patch.example/gt/app.apk";
        CCSDKManager.current.downloadNewVersion(url);
    }
}
