/*
 * Drives the task menu button. When allowed, the click may record guide 578 on the server, then
 * sets playerClub.flagOfTask from club level, daily task data and a pending goto flag before
 * opening TaskBoard. Update raises a red dot and a guide effect from global flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using GFDataCenter;


public class BtnTask : CCButtonClickBehaviour
{
    [SerializeField] Image redImage;
    [SerializeField]  GameObject GuideFx;
    protected override IEnumerator SyncClick()
    {
        // The click does nothing unless guide 204 still reports as needed.
        if (!GM.current.playerClub.needGuide(204))
            yield break;

        if (GM.current.playerClub.needGuide(574) && !GM.current.playerClub.needGuide(578))
        {
            GuideNotForceWrapper p = new GuideNotForceWrapper();
            p.guideIds = "578";
            yield return StartCoroutine(p.sync());
            if (p.hasServerError)
                yield break;
            p.syncToMemory();
            p = null;
        }

        // Choose flagOfTask: below level 2 it is 1 with no request. Otherwise it is 0, raised to 2
        // when the daily data reports isNewSeven 1, and finally forced to 1 if flagOfTaskGoto was
        // 1, which is then consumed. E.g. level 5, isNewSeven 1 and goto 1 ends at 1, with goto
        // reset to 0.
        if (GM.current.playerClub.level < 2)
        {
            GM.current.playerClub.flagOfTask = 1;
        }
        else
        {
            GM.current.playerClub.flagOfTask = 0;
            TaskDailyWrapper p = new TaskDailyWrapper();
            yield return StartCoroutine(p.sync());
            if (p.hasServerError)
                yield break;
            p.syncToMemory();
            if (p.isNewSeven == 1)
                GM.current.playerClub.flagOfTask = 2;

            if (GM.current.playerClub.flagOfTaskGoto == 1)
            {
                GM.current.playerClub.flagOfTask = 1;
                GM.current.playerClub.flagOfTaskGoto = 0;
            }
            p = null;
        }

        GM.current.resetLastShowBoard();
        var task = CMM.current.ui.show<TaskBoard>();

        yield return new WaitForEndOfFrame();
    }

	void Update()
	{
        if (GM.current.playerClub.level >= 2)
        {
            if (CCGlobalVariable.notifyTaskDaily || CCGlobalVariable.notifyTaskLimit || CCGlobalVariable.notifyTaskMain || CCGlobalVariable.notifyUnLockNewTask)
            { 
			    if (!redImage.gameObject.activeSelf)
			    {
				    redImage.gameObject.SetActive(true);
			    }
            }
        }

        if (GM.current.playerClub.needGuide(574) && !GM.current.playerClub.needGuide(578))
        {
            GuideFx.gameObject.SetActive(true);
        }
		
	}

    private void OnEnable()
    {
        GuideFx.gameObject.SetActive(false);
        redImage.gameObject.SetActive(false);
    }
}
