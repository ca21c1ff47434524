/*
 * Runs a message board whose button plays the click sound and starts downloading the new app
 * version through CCSDKManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UpdateTipsBoard : ServerErrorBoard
{
    public void setText(string msg)
    {
        text_.text = msg;
    }
    protected override void OnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        CCSDKManager.current.downloadNewVersion("https://download.example/app/client.apk");
    }
}
