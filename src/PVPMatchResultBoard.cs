/*
 * Builds the results screen for a PVP match from the pending ArenaSettlementWrapper delivery, the
 * player's club and the match manager's goal times. Awake stores the opponent lineup and wires the
 * confirm button, so it must run before loadData, which starts an animated fill of both clubs'
 * names, badges, scores, possession, goal markers, result effect, club experience and money.
 * Player cards and reward items load once through loadOutputData, and analysis rows load once
 * through loadAnalysisData; the isLoad flags stop a second load. switchBoard toggles between these
 * views, with a busy flag against overlapping clicks. Confirming syncs and clears the delivery,
 * resets the club's pvp state and loads the community scene.
 */
using System.Collections;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// PVP比赛结果页
/// </summary>
public class PVPMatchResultBoard : MonoBehaviour 
{
    [SerializeField]
    protected Image clubImageOur_ = null;

    [SerializeField]
    protected Text clubNameOur_ = null;

    [SerializeField]
    protected Text scoreOur_ = null;

    [SerializeField]
    protected Image clubImageVS_ = null;

    [SerializeField]
    protected Text clubNameVS_ = null;

    [SerializeField]
    protected Text scoreVS_ = null;

    /// <summary>
    /// 球会等级文本
    /// </summary>
    [SerializeField]
    protected Text clubLV_ = null;

    /// <summary>
    /// 球会经验动态条
    /// </summary>
    [SerializeField]
    protected CCLoadingBar clubExps_ = null;

    /// <summary>
    /// 金币
    /// </summary>
    [SerializeField]
    protected Text money_ = null;

    /// <summary>
    /// 球员经验内容
    /// </summary>
    [SerializeField]
    protected RectTransform cardExpsRealContent_ = null;

    /// <summary>
    /// 输出内容
    /// </summary>
    [SerializeField]
    protected RectTransform outputs_ = null;

    /// <summary>
    /// 分析数据内容
    /// </summary>
    [SerializeField]
    protected RectTransform analysisRealContent_ = null;

    /// <summary>
    /// 转场按钮文本
    /// </summary>
    [SerializeField]
    protected Text analysisButtonText_ = null;

    /// <summary>
    /// 转场按钮
    /// </summary>
    [SerializeField]
    protected Button analysisButton_ = null;

    /// <summary>
    /// 确定按钮父物体
    /// </summary>
    [SerializeField]
    protected RectTransform confirmButton_ = null;

    /// <summary>
    /// 星星图片
    /// </summary>
    [SerializeField]
    protected Image[] stars_ = null;

    /// <summary>
    /// 星星粒子
    /// </summary>
    [SerializeField]
    protected GameObject[] starsParticleSystem_ = null;

    /// <summary>
    /// 结果文字粒子
    /// </summary>
    [SerializeField]
    protected GameObject[] resultImageWordFx_ = null;
    /// <summary>
    /// 粒子
    /// </summary>
    [SerializeField]
    protected GameObject GuideFX_ = null;

    [SerializeField]
    protected Text teamNameOur_ = null;

    [SerializeField]
    protected Text teamNameVS_ = null;

    [SerializeField]
    protected Text ballControlOur_ = null;

    [SerializeField]
    protected Text ballControlVs_ = null;

    [SerializeField]
    protected Text clubNameA_ = null;

    [SerializeField]
    protected Text clubNameB_ = null;

    [SerializeField]
    protected Text closerTime_ = null;

    [SerializeField]
    protected Transform line;

    /// <summary>
    /// Opponent lineup read in Awake; its badge and club name fill the VS side of the board.
    /// </summary>
    protected PVPTeam pvpTeam_ = null;

    /// <summary>
    /// 是否已加载支出数据
    /// </summary>
    bool isLoadOutputData_ = false;

    /// <summary>
    /// 是否已加载分析数据
    /// </summary>
    bool isLoadAnalysisData_ = false;

    /// <summary>
    /// 是否显示球员经验内容
    /// </summary>
    bool isCardExpsContentShow = true;

    /// <summary>
    /// 切换面板是否繁忙
    /// </summary>
    bool isSwitchBoardBusy = false;


    void Awake()
    {
        pvpTeam_ = GM.current.playerClub.pvpLineup;
        // The confirm button is the Button on the confirmButton_ object, wired once here to
        // confirmClick.
        confirmButton_.GetComponent<Button>().onClick.AddListener(confirmClick);
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    public void loadData()
    {
        // Runs as a coroutine because the fill waits between steps before the confirm button
        // appears.
        StartCoroutine(loadDataByAniamtion());
    }


    /// <summary>
    /// 以动画形式加载数据
    /// </summary>
    /// <returns></returns>
    IEnumerator loadDataByAniamtion()
    {
        // The confirm button stays hidden and the switch button stays disabled until the fill has
        // waited 0.25 seconds further down.
        confirmButton_.gameObject.SetActive(false);
        analysisButton_.interactable = false;
        UIExtend.CCFindInParents<GameResultItem>(transform);
        var delivery = GM.current.getDelivery<ArenaSettlementWrapper>();
        // Energy and level are read here and passed on to the level-up board at the end.
        int energy = delivery.energy;
        int level = delivery.level;
        //球会1
        //球会信息
        ClubTeamLogo clubLogoData = CCEntityFactory.create<ClubTeamLogo>(GM.current.playerClub.badgeId);
        clubImageOur_.sprite = CMM.current.ui.createSprite<ClubAvatar>(clubLogoData.resId);
        clubNameOur_.text = GM.current.playerClub.name;

        teamNameOur_.text = GM.current.playerClub.name;
        clubNameA_.text = GM.current.playerClub.name;

        //比分
        scoreOur_.text = delivery.ourGoal.ToString();
        closerTime_.text = "90'";
        // Possession is stored as a fraction and shown as a whole percent, so 0.534 is shown as
        // "53%".
        ballControlOur_.text = $"{delivery.our.getValue<float>("ballRate")*100:f0}%";
        ballControlVs_.text = $"{delivery.their.getValue<float>("ballRate")*100:f0}%";
        foreach (var item in CoreGameManager.current.matchScoreTimeTeamA)
        {
            // Each goal time of our team gets one ball marker on the timeline, placed in the upper
            // row at y 12.5.
            GameBall go = CMM.current.ui.show<GameBall>(line);
            go.transform.SetParent(line);
            // Maps a goal time onto the line's local x; a goal at half of showGameTime lands at
            // 250 + 110 - 305 = 55, one at time 0 at -195 and one at the full time at 305.
            var x = 500 * item / CoreGameManager.current.showGameTime + 110 - 305;// 355 - 50 = 305
            Vector3 localPosition = new Vector3(x, 12.5f, 0);
            go.transform.localPosition = localPosition;
        }
        foreach (var item in CoreGameManager.current.matchScoreTimeTeamB)
        {
            GameBall go = CMM.current.ui.show<GameBall>(line);
            go.transform.SetParent(line);
            var x = 500 * item / CoreGameManager.current.showGameTime + 110 - 305;// 355 - 50 = 305
            // The opponent's goals use the same mapping but sit in the lower row at y -12.5.
            Vector3 localPosition = new Vector3(x, -12.5f, 0);
            go.transform.localPosition = localPosition;
        }


        


        // Only a strictly higher score plays the win sound; a draw plays the same sound as a loss.
        if (delivery.ourGoal > delivery.npcGoal)
        {
            CMM.current.playSoundEffectBackup1("Audio/winGame");
            CMM.current.soundEffect.volume = 1;
        }
        else
        {
            CMM.current.playSoundEffectBackup1("Audio/failGame");
            CMM.current.soundEffect.volume = 1;
        }
        //球会2
        //球会信息
        var vsClubLogoData = CCEntityFactory.create<ClubTeamLogo>(pvpTeam_.badgeId);
        clubImageVS_.sprite = CMM.current.ui.createSprite((ClassType)vsClubLogoData.resType, vsClubLogoData.resId);
        clubNameVS_.text = pvpTeam_.clubName;
        //比分
        scoreVS_.text = delivery.npcGoal.ToString();

        clubNameB_.text = pvpTeam_.clubName;
        teamNameVS_.text = pvpTeam_.clubName;
        //结果判定
        resultImageWordFx_[0].gameObject.SetActive(false);
        resultImageWordFx_[1].gameObject.SetActive(false);
        resultImageWordFx_[2].gameObject.SetActive(false);
        //奖励星星判定
        int conclusion = delivery.ourGoal - delivery.npcGoal;
        // Every star image is hidden here and none is switched back on in this method.
        foreach (var item in stars_)
        {
            item.gameObject.SetActive(false);
        }
        // Goal difference picks the effect: index 0 for a win, 2 for a draw and 1 for a loss, so
        // 2-2 gives difference 0 and shows effect 2.
        if (conclusion > 0)
        {
            resultImageWordFx_[0].gameObject.SetActive(true);
        }
        else if (conclusion == 0)
        {
            resultImageWordFx_[2].gameObject.SetActive(true);
        }
        else
        {

            resultImageWordFx_[1].gameObject.SetActive(true);
        }
        PlayerClubData playerClubData = GM.current.playerClub;
        // Delivery values are passed as the new experience and level and playerClub values as the
        // old ones; confirmOK only syncs the delivery later, so both are still distinct here.
        StartCoroutine(startProgressAnimation<ClubLevel>(clubExps_, clubLV_,
                                                         delivery.exp,
                                                         playerClubData.exp,
                                                         delivery.level,
                                                         playerClubData.level));

        //金币动画(变化量)

        var moneyChange = delivery.money - playerClubData.money;
        CCAnimationExtend.startProgressAnimation(money_, 0, moneyChange, 10, 0.04f);


        // The flag is set inside loadOutputData, so switchBoard cannot start a second copy
        // afterwards.
        if (!isLoadOutputData_)
            StartCoroutine(loadOutputData());

        yield return new WaitForSeconds(0.25f);

        confirmButton_.gameObject.SetActive(true);
        confirmButton_.localScale = Vector3.zero;
        // The button is scaled from zero to full size over 0.1 seconds so it pops in.
        confirmButton_.runAction(new CCScaleTo(1, 0.1f));
        // isCardExpsContentShow starts true, so this first call switches to the analysis view and
        // starts its load.
        StartCoroutine(switchBoard());
        analysisButton_.interactable = true;
        // A level higher in the delivery than in the club opens the level-up board with the
        // delivery's level and energy.
        if (delivery.level > GM.current.playerClub.level)
        {
            CMM.current.ui.show<ClubLevelUpBoard>().loadData(level, energy, true);
        }
    }

    /// <summary>
    /// 加载输出数据
    /// </summary>
    /// <returns></returns>
    IEnumerator loadOutputData()
    {
        // Set before any waiting, so a switchBoard call during the staggered load sees the list as
        // loaded.
        isLoadOutputData_ = true;
        var delivery = GM.current.getDelivery<ArenaSettlementWrapper>();
		var playerClubData = GM.current.playerClub;

		//球员经验--------------------------------------------
		//原始卡
		var ourCards = GM.current.playerClub.getTeamALineupCards();
        if (ourCards != null)
        {
			Vector2 startPos = new Vector2(226.4f, -22);
            Vector2 stepPos = new Vector2(448, -28);
            int length = 2;

            // One prefab template is made per list and each row is instantiated from it.
            var cardExpsItem = CMM.current.ui.createPrefab<GameResultCardItem>();
            for (int i = 0; i < ourCards.Length; i++)
            {
                

                var wrapperItem = ourCards[i];
 

				// Goals are read from the match baller whose data id matches the card id.
				Baller baller = CoreGameManager.current.teamA.ballers.FirstOrDefault((Baller a) => {
					return a.data.id == wrapperItem.id;
				});
                int goalCount = 0;
				if (baller != null)
				{
                    goalCount = baller.statisticData.goalCount;

				}
				else
                {
					// Without a baller, the card id is looked up among original card ids and, when
					// present, its goals come from teamA's stored match statistics; otherwise it
					// stays 0.
					for (int j = 0, len = GM.current.playerClub.originalCardIds.Count; j < len; j++)
                    {
						var originalId = GM.current.playerClub.originalCardIds[j];
                        if (originalId == wrapperItem.id && CoreGameManager.current.teamA.dicMatchStatisticsData_.ContainsKey(originalId))
                        {
							goalCount = CoreGameManager.current.teamA.dicMatchStatisticsData_[originalId].goalCount;
						}
					}
				}


                var entity = UniLinq.Enumerable.FirstOrDefault<Card>(playerClubData.cards, (Card a) => {
                    return a.id == wrapperItem.id;
                });
                // A card missing from the club's cards is skipped, yet i still advances, so its
                // grid slot stays empty.
                if (entity == null) continue;

                var resultCardItem = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, cardExpsItem);
                resultCardItem.loadData(entity, goalCount);

                // Card experience runs from the club's held value to the lineup's value, and a
                // level gained triggers the card's effect at the end.
                StartCoroutine(startProgressAnimation<CardLevel>(resultCardItem, resultCardItem.expsLoadingBar, resultCardItem.LV,
                            wrapperItem.exp, entity.exp, wrapperItem.level, entity.level));
                var card = resultCardItem.transform as RectTransform;
                // Two columns with rows 28 units lower; i = 3 gives column 1 and row 1, so (226.4
                // + 448, -22 - 28) = (674.4, -50).
                card.anchoredPosition = startPos + new Vector2((i % length) * stepPos.x, (i / length) * stepPos.y);
                card.CCSetAllAlpha(0);
                card.runAction(new CCFadeAllTo(1, 0.1f));
                // Each row waits 0.05 seconds so the rows fade in one after another.
                yield return new WaitForSeconds(0.05f);
            }
        }

        //替补卡
        if (GM.current.playerClub.nowCardIds.Count > 0)
        {
			Vector2 startPos = new Vector2(226.4f, -22);
			Vector2 stepPos = new Vector2(448, -28);
			int length = 2;

			var cardExpsItem = CMM.current.ui.createPrefab<GameResultCardItem>();
            // These ids are shown after the starting cards in the same grid.
            var changeCards= GM.current.playerClub.nowCardIds;
            int count = GM.current.playerClub.nowCardIds.Count;
            for (int i = 0; i < count; i++)
            {
				int changeCardId = changeCards[i];
				Baller baller = CoreGameManager.current.teamA.ballers.FirstOrDefault((Baller a) => {
					return a.data.id == changeCardId;
				});
				int goalCount = 0;
				if (baller != null)
				{
                    // Unlike starting cards, there is no fallback to stored statistics here, so an
                    // id without a baller shows 0 goals.
                    goalCount =  baller.statisticData.goalCount;
				}
				var entity = UniLinq.Enumerable.FirstOrDefault<Card>(playerClubData.cards, (Card a) => {
					return a.id == changeCardId;
				});
				if (entity == null) continue;

				var resultCardItem = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, cardExpsItem); 
				resultCardItem.loadData(entity, goalCount);
				// Passing the card's own experience and level as both old and new keeps the bar on
				// one level, so no level-up effect plays.
				StartCoroutine(startProgressAnimation<CardLevel>(resultCardItem, resultCardItem.expsLoadingBar, resultCardItem.LV,
						   entity.exp, entity.exp, entity.level, entity.level));
				var card = resultCardItem.transform as RectTransform;
				// Substitutes continue after the starting cards' slots from the same start
				// position.
				int slot = i + (ourCards != null ? ourCards.Length : 0);
				// With 11 starting cards the first substitute takes slot 11, column 1 and row 5,
				// at (674.4, -162).
				card.anchoredPosition = startPos + new Vector2((slot % length) * stepPos.x, (slot / length) * stepPos.y);
				card.CCSetAllAlpha(0);
				card.runAction(new CCFadeAllTo(1, 0.1f));
				yield return new WaitForSeconds(0.05f);
			}
        }

        //输出数据-------------------------------------------
        if (delivery.items != null)
        {
            // Reward items are listed in delivery order, each after a 0.05-second wait.
            for (int i = 0; i < delivery.items.Length; i++)
            {
                var item = delivery.items[i];
                var outputItem = CMM.current.ui.show<GameResultItem>(outputs_);
                outputItem.loadData(item);
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    /// <summary>
    /// 加载分析数据
    /// </summary>
    /// <returns></returns>
    IEnumerator loadAnalysisData()
    {
        // Set first, like the output flag, so switchBoard never starts a second load.
        isLoadAnalysisData_ = true;
        var data = GM.current.getDelivery<ArenaSettlementWrapper>();
        // Without both teams' statistics no rows are built, yet the flag stays set, so the view
        // remains empty.
        if (data != null && data.our!=null && data.their!=null)
        {
            Vector2 startPos = new Vector2(0, 111);
            Vector2 stepPos = new Vector2(0, -37);
            // With one column, i % 1 is always 0, so x stays 0 and only y moves: row i sits at 111
            // - 37 × i, so row 2 is at 37.
            int length = 1;

            var analysisItem = CMM.current.ui.createPrefab<GameResultAnalysisItem>();

            // Row order follows the key order of MatchData.NameKeys, and each key's entry there is
            // the row's label.
            string[] keys = MatchData.NameKeys.Keys.ToArray();
            for (int i = 0; i < keys.Length; i++)
            {
                var key = keys[i];
                string value1;
                string value2;
                // Float statistics are rates shown as percent; the rest are counts shown as whole
                // numbers.
                if (data.our.isType<float>(key))
                {
                    value1 = $"{data.our.getValue<float>(key)*100:f0}%";
                    value2 = $"{data.their.getValue<float>(key)*100:f0}%";
                }
                else
                {
                    value1 = $"{data.our.getValue<int>(key)}";
                    value2 = $"{data.their.getValue<int>(key)}";
                }


                var item = CMM.current.ui.show<GameResultAnalysisItem>(analysisRealContent_, analysisItem);
                item.loadData(MatchData.NameKeys[key], value1, value2);
                // Even rows have their background switched off, which alternates the stripes.
                if (i % 2 == 0)
                    item.bgEnable = false;
                var playerInfo = item.transform as RectTransform;
                playerInfo.anchoredPosition = startPos + new Vector2((i % length) * stepPos.x, (i / length) * stepPos.y);
                playerInfo.CCSetAllAlpha(0);
                playerInfo.runAction(new CCFadeAllTo(1, 0.1f));
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    /// <summary>
    /// 球员经验条动画
    /// </summary>
    /// <returns></returns>
    IEnumerator startProgressAnimation<T>(GameResultCardItem cardItem, CCLoadingBar loadingBar, Text lvText,
                                          float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        // Starts from the old level and walks up one level entry per loop pass until currentLevel
        // is reached.
        lvText.text = "LV" + oldLevel.ToString();
        T[] clubLevels = CCEntityFactory.createBySource<T>();
        int i = 0;
        int newLevel;
        T currentEntiyLevel;
        do
        {
            newLevel = oldLevel + i;
            currentEntiyLevel = UniLinq.Enumerable.FirstOrDefault<T>(clubLevels, (T a) => {
                return a.id == newLevel;
            });
            // No table entry for the level means the bar shows the max-level text full and the
            // walk stops.
            if ((object)currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            lvText.text = "LV" + currentEntiyLevel.id.ToString();
            // Old experience already at or above the level's threshold is also shown as max level
            // and stops.
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            // Only the first pass waits 0.25 seconds before animating, so later levels follow each
            // other at once.
            if (i == 0)
                yield return new WaitForSeconds(0.25f);
            float toExp = currentExp;
            float fromExp = oldExp;
            // Worked pass for old level 3 with 40 experience and new level 5 with 20: level 3
            // fills from 40 to its threshold, level 4 from 0 to its threshold and level 5 from 0
            // to 20, then 5 > 5 ends the loop.
            if (newLevel < currentLevel)
            {
                toExp = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                    fromExp = 0;
            }
            else if (newLevel != oldLevel)
                fromExp = 0;
            // Each level's fill is awaited, so the levels animate one after another.
            yield return StartCoroutine(loadingBar.setAnimationValue(toExp, fromExp, currentEntiyLevel.levelUpExp));
            i++;
        } while (currentLevel > newLevel);

        // The card's effect plays only when the last level shown is above the starting level.
        if (currentEntiyLevel.id > oldLevel)
            cardItem.loadFX();
    }

    /// <summary>
    /// 球会经验条动画
    /// </summary>
    /// <returns></returns>
    IEnumerator startProgressAnimation<T>(CCLoadingBar loadingBar, Text lvText,
                                          float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        lvText.text = "LV" + oldLevel.ToString();
        T[] clubLevels = CCEntityFactory.createBySource<T>();
        int i = 0;
        int newLevel;
        do
        {
            newLevel = oldLevel + i;
            T currentEntiyLevel = UniLinq.Enumerable.FirstOrDefault<T>(clubLevels, (T a) => {
                return a.id == newLevel;
            });
            if ((object)currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            lvText.text = "LV" + currentEntiyLevel.id.ToString();
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            if (i == 0)
                yield return new WaitForSeconds(0.25f);
            float toExp = currentExp;
            float fromExp = oldExp;
            if (newLevel < currentLevel)
            {
                toExp = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                    fromExp = 0;
            }
            else if (newLevel != oldLevel)
                fromExp = 0;
            yield return StartCoroutine(loadingBar.setAnimationValue(toExp, fromExp, currentEntiyLevel.levelUpExp));
            i++;
        } while (currentLevel > newLevel);
    }

    /// <summary>
    /// 切换面板
    /// </summary>
    /// <returns></returns>
    public IEnumerator switchBoard()
    {
        // The click sound plays before the busy check, so it is heard even when the switch is
        // ignored.
        CMM.current.playSoundEffect("Audio/hitButton");
        if (isSwitchBoardBusy) yield break;
        isSwitchBoardBusy = true;
        // The button text always names the view a further click would show.
        if (isCardExpsContentShow)
        {
            isCardExpsContentShow = false;
            analysisButtonText_.text = l.localize("战利品");
            yield return new WaitForSeconds(0.1f);
            // Each view's data loads only on its first visit; later switches reuse the rows
            // already built.
            if (!isLoadAnalysisData_)
                StartCoroutine(loadAnalysisData());
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            isCardExpsContentShow = true;
            analysisButtonText_.text = l.localize("数据统计");
            yield return new WaitForSeconds(0.1f);
            if (!isLoadOutputData_)
                StartCoroutine(loadOutputData());
            yield return new WaitForSeconds(0.5f);

        }
        // Released after about 0.6 seconds, which is the span in which clicks are ignored.
        isSwitchBoardBusy = false;

    }

    /// <summary>
    /// 确定按钮的点击事件
    /// </summary>
    public void confirmClick()
    {
        // The sound plays right away while the coroutine waits for the end of the frame.
        StartCoroutine(confirmOK());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// 确定点击OK
    /// </summary>
    /// <returns></returns>
    public IEnumerator confirmOK()
    {
        // Waiting for the end of the frame lets the current frame finish before the delivery is
        // committed.
        yield return new WaitForEndOfFrame();

        var delivery = GM.current.getDelivery<ArenaSettlementWrapper>();
        // The delivery is synced before it is cleared, since clearing discards it, and a missing
        // delivery skips both steps.
        if (delivery != null)
        {
            delivery.syncToMemory();
            GM.current.clearDelivery();
        }

        CMM.current.ui.show<LoadingBoard>();

        // Leaves time for the loading board to show before the state reset and scene load.
        yield return new WaitForSeconds(0.7f);


		// Resets the club's pvp state strings and start flag before the community scene loads.
		GM.current.playerClub.pvpState = "";
		GM.current.playerClub.pvp_gamestart = false;
		GM.current.playerClub.pvp_waitstate = "";

		CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }
}
