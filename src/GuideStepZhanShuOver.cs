/*
 * Guide panel that checks guide 20408 each frame and closes itself when needGuide returns true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GuideStepZhanShuOver : GuideStepEvents
{

    void Awake()
    {

    }

    void Update()
    {
        if (GM.current.playerClub.needGuide(20408))
        {
            UIExtend.CCClose(transform, true);

        }
    }

}
