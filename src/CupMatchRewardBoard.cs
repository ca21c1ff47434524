/*
 * Fills a scroll content area with reward rows, adding one row per frame: either one
 * CupMatchRewardItem per cup round from 6 down to the club's start round, or one
 * GuildMatchRuleRewardItem per tactician reward entry. Each load clears the previous rows first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CupMatchRewardBoard : CCMaskBehaviour
{
	[SerializeField] protected RectTransform contentTrans_;

	public void LoaData(bool isGuild = false)
	{
		StartCoroutine(Reload(isGuild) );
	}

	IEnumerator Reload(bool isGuild)
	{
		UIExtend.CCRemoveAllChildren(contentTrans_);
		if(GM.current.playerClub.cupMatchSetting.winAwards != null)
		{
			// Counts down so the highest round is added first, and rounds at or below zero are
			// skipped.
			for(var i = 6;i>=GM.current.playerClub.cupMatchSetting.startRound;i--)
			{
				if(i <= 0) continue;
				var item = CMM.current.ui.show<CupMatchRewardItem>(contentTrans_);
				// Guild rows pass 0 as the score value instead of a worldRankWinScores entry.
				if(isGuild == true)
				{
					item.loadData(i,GM.current.playerClub.cupMatchSetting.winAwards[i],0,true);
				}
				else
				{
					item.loadData(i,GM.current.playerClub.cupMatchSetting.winAwards[i],GM.current.playerClub.cupMatchSetting.worldRankWinScores[i]);
				}
				yield return new WaitForEndOfFrame();
			}
		}
	}


	public void loadTacticianData()
	{
		StartCoroutine(IELoadTactician());
	}

	IEnumerator IELoadTactician()
	{
		UIExtend.CCRemoveAllChildren(contentTrans_);
		var list = GM.current.playerClub.tacticianRewardList;
		if(list != null)
		{
			for(var i = 0; i < list.Length; i++)
			{
				CMM.current.ui.show<GuildMatchRuleRewardItem>(contentTrans_).onload(list[i]);
				yield return new WaitForEndOfFrame();
			}
		}
	}
}
