/*
 * Pause guide panel that closes itself on the frame needGuide(20402) first returns true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GuideStepPushPause : GuideStepEvents
{

    void Awake()
    {

    }

    void Update()
    {
        if (GM.current.playerClub.needGuide(20402))
        {
            UIExtend.CCClose(transform, true);

        }
    }

}
