using UnityEngine;

/// <summary>
/// Match guide overlay shown after guide 10003 (end of the tactics steps). Closes itself once guide 10004 is passed.
/// </summary>
public class PRIVORAGuideStepZhanShuOver : MonoBehaviour
{
    void Update()
    {
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(10004))
        {
            UIDFCExtend.PRIVORAClose(transform);
        }
    }
}
