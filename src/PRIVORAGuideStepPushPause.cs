using UnityEngine;

/// <summary>
/// Match guide overlay shown after guide 10000 (push pause). Closes itself once guide 10001 is passed.
/// </summary>
public class PRIVORAGuideStepPushPause : MonoBehaviour
{
    void Update()
    {
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(10001))
        {
            UIDFCExtend.PRIVORAClose(transform);
        }
    }
}
