/*
 * Sequence-change turntable board built on PRIVORATurntableBoard. loadOrdinary fetches the current
 * round, fills the shared base fields and loads that round's prizes. AwardClick then draws for the
 * stored round and hands the result to TurrableClick. Both coroutines stop quietly on a server
 * error, before any state or UI changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORATurntableSequenceChangeBoard : PRIVORATurntableBoard
{
    [SerializeField]
    protected Text title_;

    public override void Awake()
    {
        base.Awake();
        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityTurntableSequenceChange);
    }

    public override IEnumerator loadOrdinary()
    {
        // Resets the base's index and type first, so base logic sees this board as the
        // sequence-change variant before any reply arrives.
        turnTableIndex_ = -99;
        trintableType_ = PRIVORATrintableType.SequenceChange;

        var btn = new DFCgetSequenceTurntableInfo();
        yield return StartCoroutine(btn.sync());

        if (btn.hasServerError)
        {
            yield break;
        }

        btn.syncToMemory();

        isNeedFx_ = false;
        // Stored before the clamp below, so corRound_ keeps the server's round as sent back, and
        // AwardClick uses that value.
        corRound_ = btn.curRound;
        turnTableInfo_ = btn.turnTableInfos;
        btnTransform_.gameObject.SetActive(false);

        activityId_ = btn.activityId;
        timeTxt.text = string.Format(DFCI.DFClocalize("{0}至{1}"), btn.startTime, btn.endTime);

        // Clamps to the last slot set, e.g. curRound 5 with 3 entries becomes 3 and reads
        // turnTableInfo_[2].
        if (btn.curRound > turnTableInfo_.Length)
        {
            btn.curRound = turnTableInfo_.Length;
        }

        // Rounds are 1-based, hence the minus one; the VIP icon appears only for a positive
        // vipLevel.
        if (turnTableInfo_[btn.curRound - 1].vipLevel > 0)
        {
            vipImg.gameObject.SetActive(true);
            vipImg.sprite = CMM.current.ui.createSprite<DFCVIPLevel>(turnTableInfo_[btn.curRound - 1].vipLevel);
        }
        else
        {
            vipImg.gameObject.SetActive(false);
        }
        title_.text = DFCI.DFClocalize("奖池") + btn.curRound;
        StartCoroutine(loadItem(turnTableInfo_[btn.curRound - 1]));
    }

    public override IEnumerator AwardClick()
    {
        var btn = new DFCgetSequenceTurntableAward();
        btn.turnTableIndex = corRound_;
        yield return StartCoroutine(btn.sync());
        if (btn.hasServerError)
        {
            yield break;
        }

        btn.syncToMemory();
        // paoma is turned into a bool by equality with 1, so any other value passes false.
        TurrableClick(btn.resultId, btn.itemGroup, btn.paoma == 1);
    }

    public override void RuleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var board = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        board.load(PRIVORARuleType.SequenceChange);
        board.setTitleText(DFCI.DFClocalize("转盘规则"));
    }
}
