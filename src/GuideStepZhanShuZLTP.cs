/*
 * Guide panel closed by its own Update on the first frame needGuide(20404) is true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GuideStepZhanShuZLTP : GuideStepEvents
{

    void Awake()
    {

    }
    void Update()
    {
        if (GM.current.playerClub.needGuide(20404))
        {
            UIExtend.CCClose(transform, true);

        }
    }

}
