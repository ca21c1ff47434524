/*
 * Cup match button: a click opens the young cup match board through showScale, then waits a frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnCupMatch : CCButtonClickBehaviour
{
    protected override IEnumerator SyncClick()
    {
        CMM.current.ui.showScale<YoungCupMatchBoard>();
        yield return new WaitForEndOfFrame();
    }
}
