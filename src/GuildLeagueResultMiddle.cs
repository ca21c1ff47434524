/*
 * Fills the middle of the guild league result board: loadData writes both club names, and the
 * loadAnalysisData coroutine raises the board's isLoadAnalysisData_ flag and adds one fading-in
 * row per MatchData.NameKeys entry, 0.05 s apart, comparing our and their values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using DG.Tweening;
using Object = UnityEngine.Object;
using System;


public class GuildLeagueResultMiddle : MonoBehaviour {
	[SerializeField]
	protected GuildLeagueResultBoard guildLeagueResultBoard_;
	[SerializeField]
	protected Text teamNameOur_;
	[SerializeField]
	protected Text teamNameVS_;
	//比赛数据分析
	[SerializeField]
	protected RectTransform analysisRealContent_;

	public void loadData(OpponentSocietyClub opponentClub_, FinishSocietyMatchWrapper wrapper)
	{
		//工会名字
		teamNameOur_.text = GM.current.playerClub.name;
		teamNameVS_.text = opponentClub_.matchSocietyClub.name;
	}
	public System.Collections.IEnumerator loadAnalysisData()
	{
		guildLeagueResultBoard_.isLoadAnalysisData_ = true;
		//比赛数据分析
		var clubMatchDetail = GM.current.getDelivery<FinishSocietyMatchWrapper>();
		// Rows are added only when the delivery and both its our and their sides exist.
		if(clubMatchDetail != null && clubMatchDetail.our != null && clubMatchDetail.their != null)
		{
			var posionStatisticSource = new Vector2(0f, 111);
			var posionStatisticOrigin = new Vector2(0, -37);
			int postionCount = 1;

			var analysisKeys = MatchData.NameKeys.Keys.ToArray();

			//播放 "比赛数据分析" 
			var prefabAnalysisItem = CMM.current.ui.createPrefab<GameResultAnalysisItem>();
			for(int i = 0; i < analysisKeys.Length; i++)
			{
				var key = analysisKeys[i];
				string ourValue; string theirValue;

				if (clubMatchDetail.our.isType<float> (key)) 
				{
					// Float stats are shown as percentages clamped to 0 to 100 with no decimals:
					// 0.456 gives "46%", -0.2 gives "0%".
					var ourVal = clubMatchDetail.our.getValue<float>(key) * 100;
					//溢出范围，转110%显示为 100%
					if(ourVal > 100)
					{
						ourVal =  100;
					}
					else if (ourVal < 0)
					{
						ourVal = 0;
					}
					var theirVal = clubMatchDetail.their.getValue<float>(key) * 100;
					//溢出范围，转110%显示为 100%
					if(theirVal > 100)
					{
						theirVal =  100;
					}
					else if (theirVal < 0)
					{
						theirVal = 0;
					}
					ourValue = string.Format ("{0:f0}%", ourVal);
					theirValue = string.Format ("{0:f0}%", theirVal);
				} 
				else 
				{
					// Other stats are read as ints and shown as plain numbers.
					ourValue = string.Format ("{0}", clubMatchDetail.our.getValue<int>(key));
					theirValue = string.Format ("{0}", clubMatchDetail.their.getValue<int>(key));
				}

				var item = CMM.current.ui.show<GameResultAnalysisItem>(analysisRealContent_, prefabAnalysisItem);
				item.loadData (MatchData.NameKeys [key], ourValue, theirValue);
				// Rows 0, 2, 4 and so on have their background off, giving alternating rows.
				if(i % 2 == 0)
				{
					item.bgEnable = false;
				}
				var pos = item.transform as RectTransform;
				// One column: x stays 0 and each row sits 37 lower, so row 2 is at y = 111 - 74 =
				// 37.
				pos.anchoredPosition = posionStatisticSource + new Vector2((i%postionCount * posionStatisticOrigin.x),i/postionCount * posionStatisticOrigin.y);
				pos.CCSetAllAlpha(0);
				pos.runAction(new CCFadeAllTo(1,0.1f));

				yield return new WaitForSeconds(0.05f);
			}
		}
	}
}
