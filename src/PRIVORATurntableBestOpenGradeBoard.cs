/*
 * Adapts the base turntable board to one activity type. On wake it updates the player's red point
 * state for that activity. loadOrdinary fetches the round and turntable data, stores them in
 * base-class fields and refreshes the UI. AwardClick sends the current index to the server and
 * passes the result to the base spin handling. The rule button opens the rule board for this type.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATurntableBestOpenGradeBoard : PRIVORATurntableBoard {

    public override void Awake()
    {
        base.Awake();
        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityTurntableBestOpen);
    }

    public override IEnumerator loadOrdinary()
    {
        // The index is reset before new data arrives. AwardClick later sends this field plus one.
        turnTableIndex_ = -99;
        trintableType_ = PRIVORATrintableType.BestOpenGrade;
        var getTurntableInfo = new DFCgetBestTurntableInfo();
        yield return StartCoroutine(getTurntableInfo.sync());
        if (getTurntableInfo.hasServerError)
        {
            yield break;
        }
        getTurntableInfo.syncToMemory();
        corRound_ = getTurntableInfo.curRound;
        isNeedFx_ = true;
        turnTableInfo_ = getTurntableInfo.turnTableInfos;
        activityId_ = getTurntableInfo.activityId;
        // Start time fills {0} and end time fills {1} in the localized format.
        timeTxt.text = string.Format(DFCI.DFClocalize("{0}至{1}"),
            getTurntableInfo.startTime, getTurntableInfo.endTime);
        SetTurnTableInfo();
        // The round is passed minus one, so round 1 selects item index 0.
        loadItemInfo(getTurntableInfo.curRound - 1);
    }


    public override IEnumerator AwardClick()
    {
        var apday = new DFCgetBestTurntableAward();
        // The server index is one higher than the stored one, so a stored 2 sends 3.
        apday.turnTableIndex = turnTableIndex_ + 1;
        yield return StartCoroutine(apday.sync());
        if (apday.hasServerError)
        {
            yield break;
        }
        apday.syncToMemory();
        // Only a paoma value of exactly 1 becomes true, and any other value becomes false.
        TurrableClick(apday.resultId,apday.itemGroup, apday.paoma == 1);
    }

    public override void RuleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var rule = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        rule.load(PRIVORARuleType.BestOpenGrade);
        rule.setTitleText(DFCI.DFClocalize("转盘规则"));
    }
}
