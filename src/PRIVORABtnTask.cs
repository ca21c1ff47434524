/*
 * Button that opens the task board and lights a red dot while any daily, main or limited task is
 * flagged as new or ready to collect. On click it first removes everything under
 * CMM.current.uiStay if the player is between certain guide steps, then shows PRIVORATaskBoard.
 * The red dot is checked again each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PRIVORABtnTask : PRIVORAButtonClickBehaviour, IDFCRedPoint
{
    [SerializeField]
    private Image redImage;
    [SerializeField]
    private GameObject GuideFx;

    protected override IEnumerator SyncClick()
    {
        // Between guide steps 1013 and 1106, or between 1106 and 1108, all children of uiStay are
        // removed before the board opens.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1013) &&
            !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106))
        {
            UIDFCExtend.PRIVORARemoveAllChildren(CMM.current.uiStay.transform);
        }
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106) &&
            !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1108))
        {
            UIDFCExtend.PRIVORARemoveAllChildren(CMM.current.uiStay.transform);
        }
        CMM.current.ui.show<PRIVORATaskBoard>("Prefabs/UI/Task/");
        yield return new WaitForEndOfFrame();
    }

    void OnEnable()
    {
        ShowRedPoint();
    }

    public void ShowRedPoint(bool fromServer = false)
    {
        var cLevel = DFCGM.current.PRIVORAPlayerClub.level;

        if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.TaskDailyNew) ||
            DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.TaskMainNew) ||
            DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.TaskLimitNew)||
            DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.TaskDailyRecive) ||
            DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.TaskMainRecive) ||
            DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.TaskLimitRecive))
        {
            // SetActive is only called when the dot's state actually changes.
            if (!redImage.gameObject.activeSelf)
                redImage.gameObject.SetActive(true);
        }
        else
        {
            if (redImage.gameObject.activeSelf)
                redImage.gameObject.SetActive(false);
        }
    }
}
