/*
 * Fixed-grade turntable. loadOrdinary fetches the event data and fills the shared base-class
 * state, the ten-spin cost, the time range and the luck value. AwardClick sends either the
 * ten-spin or the single-spin award request. TenClick sets istrintableTen_ before calling the base
 * Click, and AwardClick reads that flag to pick the request.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
 
public class TurntableFixedGradeBoard : TurntableBoard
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
        /// Only the first turntable entry is used, for the ten-spin cost and the item layout. An
        /// empty list fails on the index. The base fields are set only after a successful request.
        /// </summary>
        public override IEnumerator loadOrdinary()
        {
            turnTableIndex_ = -99;
            trintableType_ = TrintableType.FixedGrade;
            var request = new getFixedTurntableInfo();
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
            // Joins the start and end times into one label.
            timeTxt.text = string.Format("{0}至{1}", request.startTime, request.endTime);
        luckTxt.text = request.luck.ToString();
        StartCoroutine(loadItem(turnTableInfo_[0]));
        }

       /// <summary>
       /// The ten-spin result stores paoma_ and resultId_ on fields before calling
       /// TurrableTenClick. The single spin passes them as arguments instead, with paoma equal to 1
       /// as the flag.
       /// </summary>
       public override IEnumerator AwardClick()
       {
        if (istrintableTen_)
        {
            var request = new getFixedTurntableTenAward();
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
            var request = new getFixedTurntableAward();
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
        /// Opens the rules page for the fixed-grade rule type, with a turntable title.
        /// </summary>
        public override void RuleClick()
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            var load = CMM.current.ui.show<LeagueRule>();
            load.load(RuleType.FixedGrade);
            load.setTitleText("转盘规则");

        }
}
