/*
 * A common confirm board that plays the red packet award sound on Start.
 */
using UnityEngine;

public class RedPocketActiveCommonConfirmBoard : CommonConfirmBoard
{
    string audio_ = "Audio/redPackageAward";
    public virtual void Start()
    {
        CMM.current.playSoundEffect(audio_);
    }
}
