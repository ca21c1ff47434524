/*
 * Fixed-grade variant of the turntable board. Awake updates the red-point state for this activity
 * and wires a ten-draw button that sets the ten flag and then runs the base click flow.
 * loadOrdinary fetches the activity info, stores the pools and activity id, and shows the ten-draw
 * cost, time window and luck value before loading the first pool. AwardClick chooses the ten-draw
 * or single-draw request by the flag and passes the server result to the base turntable handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATurntableFixedGradeBoard : PRIVORATurntableBoard
{
    [SerializeField]
    protected Button ConfirmTenButton_;
    [SerializeField]
    protected PRIVORATurntableRewardItemCell tenCell ;
    [SerializeField]
    protected Text tenCellTxt;
    [SerializeField]
    protected Text luckTxt;

    public override void Awake() {
        base.Awake();
        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityTurntableFixed);
        ConfirmTenButton_.onClick.AddListener(TenClick);
    }

    void TenClick()
    {
        // AwardClick reads this flag to pick the ten-draw request, so it is set before Click runs.
        istrintableTen_ = true;
        Click();
    }
	public override IEnumerator loadOrdinary()
    {
        //是否循环动画
        turnTableIndex_ = -99;
        trintableType_ = PRIVORATrintableType.FixedGrade;
        var request = new DFCgetFixedTurntableInfo();
        yield return StartCoroutine(request.sync());
        if(request.hasServerError)
        {
            // On a server error the stored pools, activity id and labels are left as they were.
            yield break;
        }
        request.syncToMemory();
        isNeedFx_ = true;
        corRound_ = 0;
        turnTableInfo_ = request.turnTableInfos;
        activityId_ = request.activityId;
        // The cost shown is the first item of the first pool's ten-draw consume group.
        tenCell.loadData(turnTableInfo_[0].consumeTenItemGroup.groupItems[0], true,false);
        tenCell.Changecount();
        timeTxt.text = string.Format("{0}至{1}", request.startTime , request.endTime );
        luckTxt.text = request.luck.ToString();
        StartCoroutine(loadItem(turnTableInfo_[0]));
    }
  

    public override IEnumerator AwardClick()
    {
        if (istrintableTen_)
        {
            var request = new DFCgetFixedTurntableTenAward();
            yield return StartCoroutine(request.sync());
            if (request.hasServerError)
            {
                yield break;
            }
            request.syncToMemory();
            // The ten-draw path stores paoma_ and resultId_ in fields before calling the base
            // handler. The single draw passes them as arguments, with a paoma of 1 meaning true.
            paoma_ = request.paoma;
            resultId_ = request.resultId;
            TurrableTenClick(request.itemGroup);
        }
        else
        {
            var request = new DFCgetFixedTurntableAward();
            yield return StartCoroutine(request.sync());
            if (request.hasServerError)
            {
                yield break;
            }
            request.syncToMemory();
            TurrableClick(request.resultId, request.itemGroup,request.paoma == 1);
        }
    }
    /// <summary>
    /// Opens the shared rule board set to the fixed-grade rules with a localized title.
    /// </summary>
    public override void RuleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORARuleBoard board = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        board.load(PRIVORARuleType.FixedGrade);
        board.setTitleText(DFCI.DFClocalize("转盘规则"));
    }
}
