/*
 * Runs a message board whose button plays the click sound and then calls OnConfirm if one is
 * assigned; it does not close itself here.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TipsBoard : ServerErrorBoard
{
    public Action OnConfirm;
    public void setText(string msg)
    {
        text_.text = msg;
    }
    protected override void OnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if(OnConfirm != null)
        {
            OnConfirm();
        }
    }
}
