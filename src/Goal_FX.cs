/*
 * Each time the object is enabled, it plays the goal sound once without looping and starts a
 * camera shake of strength 1.1.
 */
using UnityEngine;

public class Goal_FX : MonoBehaviour
{
    public CCCameraShake cCCameraShake;
    void OnEnable()
    {
        CMM.current.playSoundEffectBackup5("Audio/goal_fx");
        CMM.current.soundEffectBackup5.loop = false;
        cCCameraShake.shake = 1.1f;
    }
}
