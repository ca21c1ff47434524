/*
 * Fills the card section of the guild league result board with one item per card and animates each
 * card's experience bar. IECardsExps is a coroutine: it raises the board's isLoadCardsExpsData_
 * flag, then lays out the delivery's match cards and then the club's nowCardIds cards on one
 * shared two-column grid, fading items in 0.05 s apart. Each item runs its own
 * startProgressAnimation coroutine, which steps the bar through every level gained and can set the
 * board's isFx flag and play the item's level-up effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using DG.Tweening;
using Object = UnityEngine.Object;
using System;

public class GuildLeagueResultLeft : MonoBehaviour {

	[SerializeField]
	protected RectTransform cardExpsRealContent_;
	[SerializeField]
	protected GuildLeagueResultBoard guildLeagueResultBoard_;

	//球员经验进度动画
	public System.Collections.IEnumerator IECardsExps()
	{
		guildLeagueResultBoard_.isLoadCardsExpsData_ = true;

		PlayerClubData playerClub = GM.current.playerClub;
		var defualtCards = GM.current.getDelivery<FinishSocietyMatchWrapper> ().cards;

		//球员的数据
		if(defualtCards != null)
		{
			var statisticPostionSourcePostion = new Vector2(226.4f, -22f);
			var statisticPostionOriginPostion = new Vector2(448, -28);
			int countPostion = 2;
			//播放 "球员经验动画" 
			var prefabAnalysisItem = CMM.current.ui.createPrefab<GameResultCardItem>();

			for(int i = 0; i < defualtCards.Length; i++)
			{
				//保存了所有的: 进球数/卡片数据/
				var wrapperItem = defualtCards[i];

				// Goals come from the match baller whose data id matches; with no such baller, the
				// per-card statistics dictionary is used, but only for ids listed in
				// originalCardIds; otherwise the count stays 0.
				var ballerData = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == wrapperItem.id);
				int goalCounts = 0;
				if(ballerData != null)
				{
					goalCounts = ballerData.statisticData.goalCount;
				}
				else
				{
					for (int j = 0, count = GM.current.playerClub.originalCardIds.Count; j < count; j++) {
						
						var cardId = GM.current.playerClub.originalCardIds [j];
						if (cardId == wrapperItem.id && CoreGameManager.current.teamA.dicMatchStatisticsData_.ContainsKey (cardId)) {
							goalCounts = CoreGameManager.current.teamA.dicMatchStatisticsData_ [cardId].goalCount;
						}
					}
				}

				// Cards missing from the club are skipped, but positions use i, so a skipped
				// card's grid slot stays empty.
				var card = playerClub.cards.FirstOrDefault (a => a.id == wrapperItem.id);
				if(card == null)
				{
					continue;
				}

				var item = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, prefabAnalysisItem);
				item.loadData (card, goalCounts);
				// card holds the values before the match and wrapperItem the values after, so the
				// bar runs from the old exp and level to the new ones.
				StartCoroutine (startProgressAnimation<CardLevel>(item, item.expsLoadingBar, item.LV, wrapperItem.exp, card.exp,  wrapperItem.level, card.level));

				var pos = item.transform as RectTransform;
				// Two columns 448 apart, each row 28 lower: i = 3 gives column 1, row 1, so (226.4
				// + 448, -22 - 28) = (674.4, -50).
				pos.anchoredPosition = statisticPostionSourcePostion + new Vector2((i%countPostion * statisticPostionOriginPostion.x),i/countPostion * statisticPostionOriginPostion.y);
				pos.CCSetAllAlpha(0);
				pos.runAction(new CCFadeAllTo(1,0.1f));

				yield return new WaitForSeconds(0.05f);
			}
		}

		//球员预备的卡片

		if(playerClub.nowCardIds.Count > 0)
		{
			
			// Slots continue after the lineup slots, so reserve items follow the lineup items on
			// the grid.
			var statisticPostionSourcePostion = new Vector2(226.4f, -22f);
			var statisticPostionOriginPostion = new Vector2(448, -28);
			int countPostion = 2;
			//播放 "球员经验动画" 
			var prefabAnalysisItem = CMM.current.ui.createPrefab<GameResultCardItem>();
			var playerNowCards = playerClub.nowCardIds.Count;
			for(int i = 0; i < playerNowCards; i++)
			{
				//保存了所有的: 进球数/卡片数据/
				var changeCardId = playerClub.nowCardIds [i];

				var ballerData = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);
				int goalCounts = 0;
				if(ballerData != null)
				{
					goalCounts = ballerData.statisticData.goalCount;
				}

				var card = playerClub.cards.FirstOrDefault (a => a.id == changeCardId);
				if(card == null)
				{
					continue;
				}

				var item = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, prefabAnalysisItem);
				item.loadData (card, goalCounts);
				// Old and new exp and level are the same card values, so the loop runs one pass
				// and the bar only shows current progress with no level-up.
				StartCoroutine (startProgressAnimation<CardLevel>(item, item.expsLoadingBar, item.LV, card.exp, card.exp,  card.level, card.level));

				var pos = item.transform as RectTransform;
				int slot = i + (defualtCards != null ? defualtCards.Length : 0);
				pos.anchoredPosition = statisticPostionSourcePostion + new Vector2((slot%countPostion * statisticPostionOriginPostion.x),slot/countPostion * statisticPostionOriginPostion.y);
				pos.CCSetAllAlpha(0);
				pos.runAction(new CCFadeAllTo(1,0.1f));

				yield return new WaitForSeconds(0.05f);
			}
		}
	}

	private IEnumerator startProgressAnimation<T> (GameResultCardItem cardItem, CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel ,new()
	{
		// A currentExp of -99 is treated as 0 before any bar value is set.
		if (currentExp == -99) {
			currentExp = 0;
		}

		int newLevel;
		lvText.text = "LV" + oldLevel.ToString ();
		var clubLevels = CCEntityFactory.createBySource<T> ();
		int i = 0;
		T currentEntiyLevel;
		do
		{
			// Each pass handles one level, from oldLevel up to currentLevel; a level with no row
			// in the T table ends the animation with the full-level text and a full bar.
			newLevel = oldLevel + i;
			currentEntiyLevel = clubLevels.FirstOrDefault (a => { return a.id == newLevel; });

			if(currentEntiyLevel == null)
			{
				loadingBar.setText (l.localize("已满级"));
				loadingBar.value = 1;
				yield break;
			}

			lvText.text = "LV" + currentEntiyLevel.id.ToString ();

			// This compares oldExp on every pass, so a starting exp at or above a level's
			// levelUpExp also stops with a full bar.
			if(newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
			{
				loadingBar.setText  (l.localize("已满级"));
				loadingBar.value = 1;
				yield break;
			}

			//当前的进度
			loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
			if(i == 0)
			{
				yield return new WaitForSeconds(0.25f);
			}
			var target = currentExp;
			var origin = oldExp;

			// Example: oldLevel 3, oldExp 40, currentLevel 5, currentExp 20 runs three passes:
			// level 3 fills 40 to its levelUpExp, level 4 fills 0 to its levelUpExp and sets the
			// board's isFx, level 5 goes 0 to 20.
			if(newLevel < currentLevel)
			{
				target = currentEntiyLevel.levelUpExp;
				if(newLevel != oldLevel)
				{
					guildLeagueResultBoard_.isFx = true;
					origin = 0;
				}
			}
			else if(newLevel != oldLevel)
			{
				origin = 0;
			}

			yield return StartCoroutine(loadingBar.setAnimationValue(target, origin, currentEntiyLevel.levelUpExp));

			i = i + 1;
		}while(currentLevel > newLevel);
		// The effect plays only when the last level shown is above the starting level; either
		// yield break above skips it.
		if(currentEntiyLevel.id > oldLevel)
		{
			cardItem.loadFX ();
		}
	}
}
