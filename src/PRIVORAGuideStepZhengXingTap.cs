using UnityEngine;

/// <summary>
/// Fetter guide overlay shown after guides 10403 and 10404 (tap the formation). Closes itself once guide 10405 is passed.
/// </summary>
public class PRIVORAGuideStepZhengXingTap : MonoBehaviour
{
    void Update()
    {
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(10405))
        {
            UIDFCExtend.PRIVORAClose(transform);
        }
    }
}
