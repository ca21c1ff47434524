/*
 * Guide panel that closes itself once needGuide(20503) returns true in Update.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GuideStepTiaoGuo : GuideStepEvents
{

    void Awake()
    {

    }

    void Update()
    {
        if (GM.current.playerClub.needGuide(20503))
        {
            UIExtend.CCClose(transform, true);

        }
    }

}
