/*
 * Main-screen button that opens the activity panel and shows a badge when any activity
 * notification is pending. The badge is refreshed on every enable and through the IDFCRedPoint
 * ShowRedPoint call, and a click opens PRIVORAAllActivityBoard scaled in from the Active prefab
 * folder.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 炫彩主界面活动按钮
/// </summary>
public class PRIVORABtnActivity : PRIVORAButtonClickBehaviour, IDFCRedPoint
{
    [SerializeField]
    private UnityEngine.UI.Image redImage;
    [SerializeField]
    private GameObject GuideFx;
    void OnEnable()
    {
        ShowRedPoint();
    }

    public void ShowRedPoint(bool fromServer = false)
    {
        int level = DFCGM.current.PRIVORAPlayerClub.level;
        // The entry button shows a badge if any event notification flag is set. Keep this list in
        // step with the tab badges in PRIVORAAllActivityBoard.
        if (
            PRIVORAGlobalVariable.current.notifySevenDaySign ||
            PRIVORAGlobalVariable.current.notifySign ||
            PRIVORAGlobalVariable.current.notifyFirstRecharge ||
            PRIVORAGlobalVariable.current.notifyFirstRecharge648 ||
            PRIVORAGlobalVariable.current.notifyGrowthFund ||
            PRIVORAGlobalVariable.current.notifySevenDayRecharge ||
            PRIVORAGlobalVariable.current.notifyAccumulatedRecharge ||
            PRIVORAGlobalVariable.current.notifyAccumulatedCost ||
            PRIVORAGlobalVariable.current.notifyTurntableFixed ||
            PRIVORAGlobalVariable.current.notifyTurntableBestOpen ||
            PRIVORAGlobalVariable.current.notifyTurntableSequenceChange ||
            PRIVORAGlobalVariable.current.notifyTurntableHotspot)
        {
            // SetActive is called only when the badge state actually changes.
            if (!redImage.gameObject.activeSelf)
            {
                redImage.gameObject.SetActive(true);
            }
        }
        else
        {
            if (redImage.gameObject.activeSelf)
            {
                redImage.gameObject.SetActive(false);
            }
        }
    }

    protected override IEnumerator SyncClick()
    {
        // Opens the panel, then waits until the end of the frame before the coroutine finishes.
        CMM.current.ui.showScale<PRIVORAAllActivityBoard>("Prefabs/UI/Active/");
        yield return new WaitForEndOfFrame();
    }

}
