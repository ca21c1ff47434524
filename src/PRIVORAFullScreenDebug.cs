/*
 * Each click either hides or shows the first eight children of the UI root transform, depending on
 * a flag. The flag records which of the two states was applied last.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class PRIVORAFullScreenDebug : PRIVORAClickAndKeyshotBehaviour
{
    /// <summary>
    /// Starts true, so the first click hides the children.
    /// </summary>
    private bool isDisplayButtons_ = true;
    /// <summary>
    /// Number of leading root children that are toggled, counted from index 0.
    /// </summary>
    private int hideCount_ = 8;
    protected override IEnumerator SyncClick()
    {
        if (isDisplayButtons_){
            isDisplayButtons_ = false;
            for (int i = 0; i < hideCount_; i++){
                CMM.current
                    .ui
                    .rootRectTrans
                    .GetChild(i)
                    .gameObject
                    .SetActive(false);
            }
        }
        else {
            isDisplayButtons_ = true;
            for (int i = 0; i < hideCount_; i++) {
                CMM.current
                    .ui
                    .rootRectTrans
                    .GetChild(i)
                    .gameObject
                    .SetActive(true);
            }
        }

        yield return new WaitForEndOfFrame();
    }
}
