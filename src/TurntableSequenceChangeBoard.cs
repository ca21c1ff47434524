/*
 * Loads the sequence-change turntable from the server, then shows the current round's prize pool
 * with its VIP badge, time range and round title. It also claims that round's award and opens the
 * rules panel. loadOrdinary must finish first, because it sets corRound_, which AwardClick sends
 * as the turntable index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TurntableSequenceChangeBoard : TurntableBoard
{
    [SerializeField] protected Text title_;

    public override void Awake()
    {
        base.Awake();
    }

    public override IEnumerator loadOrdinary()
    {
        turnTableIndex_ = -99;
        trintableType_ = TrintableType.SequenceChange;
        getSequenceTurntableInfo request = new getSequenceTurntableInfo();
        yield return StartCoroutine(request.sync());
        // On a server error the coroutine ends before any field or UI element is updated.
        if (request.hasServerError)
        {
            yield break;
        }
        request.syncToMemory();
        isNeedFx_ = false;
        corRound_ = request.curRound;
        turnTableInfo_ = request.turnTableInfos;
        btnTransform_.gameObject.SetActive(false);
        activityId_ = request.activityId;
        timeTxt.text = string.Format("{0}至{1}", request.startTime, request.endTime);
        if (request.curRound > turnTableInfo_.Length)
        {
            request.curRound = turnTableInfo_.Length;
        }
        // The VIP badge shows only when the round's vipLevel is positive.
        if (turnTableInfo_[request.curRound - 1].vipLevel > 0)
        {
            vipImg.gameObject.SetActive(true);
            vipImg.sprite = CMM.current.ui.createSprite<VIPLevel>(turnTableInfo_[request.curRound - 1].vipLevel);
        }
        else
        {
            vipImg.gameObject.SetActive(false);
        }
        title_.text = string.Format("奖池{0}",request.curRound);
        StartCoroutine(loadItem(turnTableInfo_[request.curRound - 1]));
    }

    public override IEnumerator AwardClick()
    {
        getSequenceTurntableAward request = new getSequenceTurntableAward();
        request.turnTableIndex = corRound_;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            yield break;
        }
        request.syncToMemory();
        // The paoma value becomes true only when it equals 1.
        TurrableClick(request.resultId, request.itemGroup, request.paoma == 1);
    }

    public override void RuleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        //弹出规则
        LeagueRule rule = CMM.current.ui.show<LeagueRule>();
        rule.load(RuleType.SequenceChange);
        rule.setTitleText("转盘规则");
    }
}
