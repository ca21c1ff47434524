/*
 * Click handler whose only action is waiting for the end of the frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BtnBeach : CCButtonClickBehaviour
{

    protected override IEnumerator SyncClick()
    {
        yield return new WaitForEndOfFrame();
    }
}
