using UnityEngine;

/// <summary>
/// Match guide overlay shown while guide 10001 is passed and 10002 is not (tactics). Closes itself once guide 10002 is passed.
/// </summary>
public class PRIVORAGuideStepZhanShuZLTP : MonoBehaviour
{
    void Update()
    {
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(10002))
        {
            UIDFCExtend.PRIVORAClose(transform);
        }
    }
}
