/*
 * Hotspot variant of the turntable board. Awake updates the red-point state for this activity and
 * wires a ten-draw button that sets the ten flag and then runs the base click flow. loadOrdinary
 * fetches the hotspot info, stores the pools and activity id, and shows the ten-draw cost, time
 * window and luck before loading the first pool. AwardClick sends a ten-draw or single-draw
 * request based on the flag, refreshes the luck label from the reply and hands the result to the
 * base turntable handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATurntableHotspotBoard : PRIVORATurntableBoard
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
        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityTurntableHotspot);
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
        trintableType_ = PRIVORATrintableType.Hotspot;
        var request = new DFCgetHotspotTurntableInfo();
        yield return StartCoroutine(request.sync());
        if(request.hasServerError)
        {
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
            var request = new DFCgetHotspotTurntableTenAward();
            yield return StartCoroutine(request.sync());
            if (request.hasServerError)
            {
                yield break;
            }
            request.syncToMemory();
            // The ten-draw result goes into fields that the base TurrableTenClick is left to use,
            // and only the reward group is passed on.
            paoma_ = request.paoma;
            resultId_ = request.resultId;
            // The luck value is refreshed after every successful draw, whether single or ten.
            luckTxt.text = request.luck.ToString();
            TurrableTenClick(request.itemGroup);
        }
        else
        {
            var request = new DFCgetHotspotTurntableAward();
            yield return StartCoroutine(request.sync());
            if (request.hasServerError)
            {
                yield break;
            }
            request.syncToMemory();
            luckTxt.text = request.luck.ToString();
            // A paoma value of 1 becomes true for the base handler; any other value becomes false.
            TurrableClick(request.resultId, request.itemGroup,request.paoma == 1);
        }
    }
    public override void RuleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORARuleBoard board = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        board.load(PRIVORARuleType.Hotspot);
        board.setTitleText(DFCI.DFClocalize("转盘规则"));
    }

}
