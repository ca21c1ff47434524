/*
 * Turntable board for the best-open-grade activity. loadOrdinary fetches turntable state from the
 * server and fills the shared base fields that SetTurnTableInfo and loadItemInfo then use.
 * AwardClick requests a spin result and passes it to TurrableClick, and RuleClick opens the
 * matching rule text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TurntableBestOpenGradeBoard : TurntableBoard
{
	public override void Awake()
	{
        base.Awake();
    }

	public override IEnumerator loadOrdinary()
	{
		this.turnTableIndex_ = -99;
		this.trintableType_ = TrintableType.BestOpenGrade;
		getBestTurntableInfo equip = new getBestTurntableInfo();
		yield return base.StartCoroutine(equip.sync());
        // On a server error it stops before any board field or text is changed.
        if (equip.hasServerError)
        {
            yield break;
        }
        equip.syncToMemory();
		this.corRound_ = equip.curRound;
		this.isNeedFx_ = true;
		this.turnTableInfo_ = equip.turnTableInfos;
		this.activityId_ = equip.activityId;
		this.timeTxt.text = string.Format("{0}至{1}", equip.startTime, equip.endTime);
		base.SetTurnTableInfo();
		// curRound is passed one lower, so round 3 loads item info for 2.
		this.loadItemInfo(equip.curRound - 1);
		yield break;
	}

	public override IEnumerator AwardClick()
	{
		getBestTurntableAward equip = new getBestTurntableAward();
		// Sends the stored index plus one, so an index of 0 goes out as 1.
		equip.turnTableIndex = this.turnTableIndex_ + 1;
        yield return base.StartCoroutine(equip.sync());
        if (equip.hasServerError)
        {
            yield break;
        }
        equip.syncToMemory();
        // A paoma value of 1 is passed as true, and any other value as false.
        base.TurrableClick(equip.resultId, equip.itemGroup, equip.paoma == 1);

        yield break;
	}

	public override void RuleClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		LeagueRule leagueRule = CMM.current.ui.show<LeagueRule>();
		leagueRule.load(RuleType.BestOpenGrade);
		leagueRule.setTitleText("转盘规则");
	}
}
