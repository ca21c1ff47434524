/*
 * Hotspot turntable, built like the fixed-grade board but with hotspot requests and rules.
 * loadOrdinary loads the event data, the ten-spin cost from the first entry, the time range and
 * the luck value into base-class state. AwardClick picks the ten-spin or single-spin request from
 * istrintableTen_, which TenClick sets before calling Click. It then passes the result to the base
 * handlers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TurntableHotspotBoard : TurntableBoard
{
    [SerializeField]
    protected Button ConfirmTenButton_;
    [SerializeField]
    protected TurntableRewardItemCell tenCell;
    [SerializeField]
    protected Text tenCellTxt;
    [SerializeField]
    protected Text luckTxt;
    #region UnityMethod       
    public override void Awake()
    {
        base.Awake();
        ConfirmTenButton_.onClick.AddListener(TenClick);
    }
    void TenClick()
    {
        istrintableTen_ = true;
        Click();
    }

    #endregion

    /// <summary>
    /// If the server reports an error, nothing is changed. Otherwise turnTableInfo_ must have at
    /// least one entry, since index 0 supplies the ten-spin cost and the item layout.
    /// </summary>
    public override IEnumerator loadOrdinary()
    {
        turnTableIndex_ = -99;
        trintableType_ = TrintableType.Hotspot;
        var request = new getHotspotTurntableInfo();
        yield return StartCoroutine(request.sync());

        if (request.hasServerError)
        {
            yield break;
        }
        request.syncToMemory();
        isNeedFx_ = true;
        corRound_ = 0;
        turnTableInfo_ = request.turnTableInfos;
        activityId_ = request.activityId;
        tenCell.loadData(turnTableInfo_[0].consumeTenItemGroup.groupItems[0]);
        tenCell.Changecount();
        timeTxt.text = string.Format("{0}至{1}", request.startTime, request.endTime);
         luckTxt.text = request.luck.ToString();
        StartCoroutine(loadItem(turnTableInfo_[0]));

    }

    /// <summary>
    /// On the ten-spin path, paoma_ and resultId_ are kept on fields for the base class. On the
    /// single path they are passed directly, with paoma converted to a bool.
    /// </summary>
    public override IEnumerator AwardClick()
        {
        if (istrintableTen_)
        {
            var request = new getHotspotTurntableTenAward();
            yield return StartCoroutine(request.sync());
            if (request.hasServerError)
            {
                yield break;
            }
            request.syncToMemory();
            paoma_ = request.paoma;
            resultId_ = request.resultId;
            TurrableTenClick(request.itemGroup);
        }
        else
        {
            var request = new getHotspotTurntableAward();
            yield return StartCoroutine(request.sync());
            if (request.hasServerError)
            {
                yield break;
            }
            request.syncToMemory();
            TurrableClick(request.resultId, request.itemGroup, request.paoma == 1);
        }
    }
    /// <summary>
    /// Opens the rules page for the hotspot rule type.
    /// </summary>
    public override void RuleClick()
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            var load = CMM.current.ui.show<LeagueRule>();
            load.load(RuleType.Hotspot);
            load.setTitleText("转盘规则");

        }
}
