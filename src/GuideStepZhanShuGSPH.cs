/*
 * Guide panel with no behaviour of its own beyond closing once needGuide(20406) returns true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GuideStepZhanShuGSPH : GuideStepEvents
{

    void Awake()
    {

    }

    void Update()
    {
        if (GM.current.playerClub.needGuide(20406))
        {
            UIExtend.CCClose(transform, true);

        }
    }

}
