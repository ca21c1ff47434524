/*
 * Shows the gold-card event period and a button that opens the elite match board. The period is
 * fetched once in Start. The button checks the player's progress before opening the board and
 * closing the enclosing AllActivityBoard.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OutCardBoard : MonoBehaviour
{
    [SerializeField]
    private Button goBtn_;
    [SerializeField]
    private Text time;

    void Start()
    {
        goBtn_.onClick.AddListener(goClick);
        StartCoroutine(reload());
    }

    void goClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The progress gate applies only while isCurrentNormalLevel_ is true: big id 2 with club
        // level 7 opens the board, and level 6 shows the message. When the flag is false, the
        // board opens without checks.
        if (CCGlobalVariable.isCurrentNormalLevel_ && GM.current.playerClub.getCurrentOpenCareerBigId() > 1 && GM.current.playerClub.level >= 7)
        {
            CMM.current.ui.show<EliteCarrerMatchBoard>();
            GetComponentInParent<AllActivityBoard>().transform.CCClose(true);
        }
        else if (!CCGlobalVariable.isCurrentNormalLevel_)
        {
            CMM.current.ui.show<EliteCarrerMatchBoard>();
            GetComponentInParent<AllActivityBoard>().transform.CCClose(true);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("要通关世巡赛且等级达到7级以上才能开启精英赛！"), 1.5f);
        }
    }

    IEnumerator reload()
    {
        GetGoldCardOutInfoWrapper activity = new GetGoldCardOutInfoWrapper();
        activity.activityId = WrapperBase.EVERY_DAY_GET_OUT_GOLD_CARD; ;
        
        yield return StartCoroutine(activity.sync());

        if (activity.hasServerError)
        {
            yield break;
        }
        activity.syncToMemory();
        // An endTimeType of 1 hides the period text instead of filling it.
        if (activity.endTimeType == 1)
        {
            time.gameObject.SetActive(false);
        }
        else
        {
            time.text = activity.startTime + " 至 " + activity.endTime;
        }

        yield return new WaitForEndOfFrame();
    }
}
