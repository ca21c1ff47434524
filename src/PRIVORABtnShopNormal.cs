/*
 * Opens the shop board with a scale-in effect when this button is clicked, then waits until the
 * end of the frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABtnShopNormal : PRIVORAButtonClickBehaviour
{
    protected override IEnumerator SyncClick ()
    {
        CMM.current.ui.showScale<PRIVORAShopBoard>("Prefabs/UI/Shop/");
        yield return new WaitForEndOfFrame();
    }
}
