/*
 * A match UI button that lets one team's coach fire a card skill a limited number of times.
 * loadData looks up the coach's skill in the first baller's coachSkills to get its index, AI class
 * name and buff duration, then sets the starting state. LateUpdate runs a state machine:
 * WaitingForKickStart becomes Ready at kick-off, and after a use WaitingForSkillCD becomes Ready
 * again, or Done once uses run out. In Ready it polls the skill's conditions, and for team B it
 * calls Click itself. Click checks the guide lock, remaining uses, tip type, cooldown and
 * readiness, then invokes the skill, runs hard-coded side effects, shows the coach speech and
 * starts the cooldown. Some skills force a defence tactic for a while, and LateUpdate restores it
 * afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACoachSkillButtonsItem : MonoBehaviour
{
	//教练头像
	public Image coachImg;
	public Image qualityImg;
	public Image qualityTypeImg;
	//教练按钮
	public Text skillName;
	public Text useTimesText;
	public Button clickBtn;
	public CanvasGroup canvasGroup;
	//cd
	public Image progress;

	//教练AI
	int skillIndex = -1;
	/// <summary>
	/// "NoAI" is a sentinel: Click only looks up a coach skill AI when loadData replaced it with
	/// the behavior's class name.
	/// </summary>
	string className = "NoAI";
	PRIVORACoachSkill privoraCoachSkill_;
	//教练卡片
	PRIVORACoach coach_;
	/// <summary>
	/// Assigned only in the Ready branch of LateUpdate, so Click refuses the skill until the match
	/// has reached that state at least once.
	/// </summary>
	PRIVORABaller exeBaller_;
	PRIVORACoachTipType coachTipTyp;
	/// <summary>
	/// Defence tactic saved before a skill forces Bus or FrontCourt, so LateUpdate can put it back
	/// when the timer runs out.
	/// </summary>
	PRIVORATacticsDefenseType newTacticsDefendIdBackup;
	/// <summary>
	/// True when the skill's condition allows a use; Click clears it after each use and
	/// setSkillStateReady clears it when the cooldown ends.
	/// </summary>
	bool isCanTap = false;

	public GameObject skillMemo;
	public Text skillMemoText;
	public GameObject pressFX;
	public GameObject cdFX;
	public GameObject tapFX;

	public GameObject tapFX2;
	public Image cdFXimg;

	int useTimes = 0;
	/// <summary>
	/// Remaining cooldown in seconds; -1 means no cooldown is running, and Click rejects any press
	/// while it is above 0.
	/// </summary>
	float skillCDTime = -1f;
	float maxSkillCDTime = 10f;
	Vector3 initPos;
	/// <summary>
	/// Countdown for a forced tactic, reset to maxDetalTime when it expires; loadData overwrites
	/// both values with the first buff's duration.
	/// </summary>
	float detalTime = 10f;
	float maxDetalTime = 10f;
	/// <summary>
	/// Seconds the novice guide lock lasts before LateUpdate lifts it and opens guide step 509.
	/// </summary>
	float guideTime = 3f;

	PRIVORATeam teamData_;
	bool isTeamA;
	bool isTeamB;

	void Awake()
	{
		clickBtn.onClick.AddListener(Click);
	}

	//设置数据
	public void loadData(PRIVORACoach coach, PRIVORATeam teamData, PRIVORACoach[] allCoachs)
	{
		this.coach_ = coach;
		this.teamData_ = teamData;
		int id = DFCGM.current.PRIVORAPlayerClub.getCoachHeadIcon(coach);
		coachImg.sprite = CMM.current.ui.createSprite("CoachSkillHeadIcon/", id);
		qualityImg.sprite = CMM.current.ui.createSprite("CoachSkillQuality/", (int)coach_.quality);
		qualityTypeImg.sprite = CMM.current.ui.createSprite("CoachSkillQuality/", (int)coach_.quality + 100);
		// A skill id of 0 or less means the coach has no skill: the button is disabled, marked
		// Forbit and left grey, and the rest of the setup is skipped.
		if(coach_.skillId > 0) 
		{
			PRIVORACardSkill tmpSkill = PRIVORAEntityFactory.create<PRIVORACardSkill>(coach_.skillId);
			//开球阶段后，寻找关联
			PRIVORABaller baller = teamData_.ballers[0];
			if(baller != null)
			{
				for(int i = 0; i < baller.data.coachSkills.Length; i++)
				{
					if(baller.data.coachSkills[i].id == coach_.skillId)
					{
						skillIndex = i;
						PRIVORACardSkill card = baller.data.coachSkills[i];
						if(card != null && card.currentExeBehavior != null && card.currentExeBehavior.behavior != null)
						{
							className = card.currentExeBehavior.behavior.className;
						}
						if(card != null && card.buffs.Length > 0) 
						{
							// Both timers take the first buff's duration, so a buff lasting 8
							// seconds keeps a forced tactic for 8 seconds.
							detalTime = maxDetalTime = card.buffs[0].buff.duration;
						}
						break;
					}
				}
			}
			coachTipTyp = coach.coachTipTyp;
			skillName.text = tmpSkill.name;
			skillMemoText.text = tmpSkill.memo;
			maxSkillCDTime = tmpSkill.cdTime;
			useTimes = DFCGM.current.PRIVORAPlayerClub.getUseTime(coach, allCoachs);
			useTimesText.text = useTimes.ToString();
		}
		else
		{
			clickBtn.interactable = false;
			skillState = PRIVORACoachSkillState.Forbit;
			setButtonGrey();
			return;
		}
		// The button starts dimmed, and the Ready polling raises it to full alpha once the tap
		// condition holds.
		setButtonGrey();
		if(coachTipTyp == PRIVORACoachTipType.Normal)
		{
			skillState = PRIVORACoachSkillState.WaitingForKickStart;
		}
		else if(coachTipTyp == PRIVORACoachTipType.Repeat)
		{
			skillState = PRIVORACoachSkillState.Forbit;
		}
		checkGuide509cdTime();
		// Start position of the cooldown effect image, which playReadyAnimator returns to before
		// each sweep.
		initPos = new Vector3(cdFXimg.transform.localPosition.x, cdFXimg.transform.localPosition.y, 0f);

		// These flags pick the LateUpdate branch; if the team is neither A nor B, the Ready state
		// never enables or fires the skill.
		isTeamA = (teamData_ == PRIVORACoreGameManager.current.teamA);
		isTeamB = (teamData_ == PRIVORACoreGameManager.current.teamB);
		tapFX.gameObject.SetActive(false);
	}

	/// <summary>
	/// Empties the cooldown fill and dims the button to 30% alpha.
	/// </summary>
	void setButtonGrey()
	{
		progress.fillAmount = 0f;
		canvasGroup.alpha = 0.3f;
	}

	bool isExe = false;
	/// <summary>
	/// The checks run in a fixed order: guide lock, uses left, Repeat tip type, cooldown, then
	/// match readiness. Each failure shows a message and returns before any use is spent.
	/// </summary>
	void Click()
	{
		if(isExe)
		{
			return;
		}

		if(DFCGM.current.PRIVORAPlayerClub.LockCoachSkillGuide)
		{
			//显示提示：
			CMM.current.ui.showSingletonMessage("新手引导后开放", 1.5f);
			CMM.current.playSoundEffect("Audio/Qualify/waringEffect");
			isExe = false;
			return;
		}

		if(useTimes <= 0)
		{
			CMM.current.ui.showSingletonMessage("教练技能次数已用尽", 1.5f);
			CMM.current.playSoundEffect("Audio/Qualify/waringEffect");
			isExe = false;
			return;
		}

		// Any running ready sweep is stopped and hidden as soon as the press gets past the lock
		// and use-count checks.
		cdFXimg.transform.stopAllAction();
		cdFX.gameObject.SetActive(false);

		if(coachTipTyp == PRIVORACoachTipType.Repeat)
		{
			//显示提示：
			CMM.current.ui.showSingletonMessage("相同教练技能只能使用一个", 1.5f);
			CMM.current.playSoundEffect("Audio/Qualify/waringEffect");
			isExe = false;
			return;
		}

		if(skillCDTime > 0) 
		{
			//显示提示：
			CMM.current.ui.showSingletonMessage("技能在准备中...", 1.5f);
			CMM.current.playSoundEffect("Audio/Qualify/waringEffect");
			isExe = false;
			return;
		}

		if(coachTipTyp == PRIVORACoachTipType.Normal)
		{
			//判断是否在比赛中
			if(exeBaller_ != null)
			{
				//判断AI状态
				if(skillIndex > -1)
				{
					PRIVORACardSkill card = exeBaller_.data.coachSkills[skillIndex];
					if(card != null)
					{
						//非Ready执行提示)
						if(!isCanTap)
						{
							CMM.current.ui.showSingletonMessage(card.enMemo, 1.5f);
							CMM.current.playSoundEffect("Audio/Qualify/waringEffect");
							isExe = false;
							return;
						}
						exeBaller_.tryInvokingCoachSkillAI(card);

						//AI调用
						if(!className.Equals("NoAI"))
						{
							DFCAI<PRIVORABaller> ai = exeBaller_.findCoachSkillAI(className);
							if(ai != null)
							{
								if(ai.noBody)
								{
									ai.executeWithoutBody(exeBaller_);
								}
								else
								{
									ai.executeState = DFCAIExecuteState.ReadyForExecuting;
								}
							}
						}

						//////HardCode
						//氮气补充能量
						if(card.id == 4001 || card.id == 4101 || card.id == 4201 || card.id == 4301 || card.id == 4401)
						{
							PRIVORAGamePoint gamePoint = PRIVORACoreGameManager.current.gamePoint;
							int count = Mathf.FloorToInt(exeBaller_.data.skillPoint * (1f + exeBaller_.data.addPointSpeedPer / 100f));
							for(int i = 0; i < count; i++) 
							{
								PRIVORAGamePointFly fly = CMM.current.ui.show<PRIVORAGamePointFly>("Prefabs/UI/CoreGame/", this.transform);
								fly.transform.SetParent(gamePoint.transform);
								fly.LoadData(Vector3.zero, i);
							}
						}
						//吕布盾爆发
						if(card.id == 4004 || card.id == 4104 || card.id == 4204 || card.id == 4304 || card.id == 4404)
						{
							if(PRIVORACoreGameManager.current.receivingBaller != null) 
							{
								PRIVORACoreGameManager.current.receivingBaller.showBuffFX("40042", 5f);
							}
						}
						//倍斯王子
						if(card.id == 4006 || card.id == 4106 || card.id == 4206 || card.id == 4306 || card.id == 4406)
						{
							// Starts at index 1, so it skips ballers[0], and shows the buff effect
							// on players placed at LW, RW or ST.
							for(int i = 1; i < teamData_.ballers.Length; i++)
							{
								PRIVORABaller b = teamData_.ballers[i];
								if(b.formationPosInfo.cardPosition == PRIVORACardPostion.LW
									|| b.formationPosInfo.cardPosition == PRIVORACardPostion.RW
									|| b.formationPosInfo.cardPosition == PRIVORACardPostion.ST)
								{
									b.showBuffFX("40042", 5f);
								}
							}
						}
						//英格兰后卫总教练退场
						if(card.id == 4009 || card.id == 4109 || card.id == 4209 || card.id == 4309 || card.id == 4409)
						{
							//击球后切换战术
							teamData_.data.lineup.isCoachTacticChanging = 1;
							newTacticsDefendIdBackup = teamData_.data.lineup.newTacticsDefendId;
							teamData_.data.lineup.newTacticsDefendId = PRIVORATacticsDefenseType.Bus;
							isCheckTimeForTactics = true;
						}
						//哈里.凯恩执行
						if(card.id == 4010 || card.id == 4110 || card.id == 4210 || card.id == 4310 || card.id == 4410)
						{
							//击球后切换战术
							teamData_.data.lineup.isCoachTacticChanging = 1;
							newTacticsDefendIdBackup = teamData_.data.lineup.newTacticsDefendId;
							teamData_.data.lineup.newTacticsDefendId = PRIVORATacticsDefenseType.FrontCourt;
							isCheckTimeForTactics = true;
						}
						
					}
					else
					{
						//显示提示：
						CMM.current.ui.showSingletonMessage("相同教练技只能在正常比赛中使用", 1.5f);
						isExe = false;
						return;
					}
				}
				else
				{
					//显示提示：
					CMM.current.ui.showSingletonMessage("相同教练技只能在正常比赛中使用", 1.5f);
					isExe = false;
					return;
				}
			}
			else
			{
				//显示提示：
				CMM.current.ui.showSingletonMessage("相同教练技只能在正常比赛中使用", 1.5f);
				isExe = false;
				return;
			}
		}
		else
		{
			//显示提示：
			CMM.current.ui.showSingletonMessage("相同教练技能不可用", 1.5f);
			isExe = false;
			return;
		}

		if(isTeamA)
		{
			// Any speech already shown for this team is closed first, so each team shows at most
			// one coach speech.
			if(PRIVORACoreGameManager.current.activeFlyingText_CoachTeamA != null)
			{
				PRIVORACoreGameManager.current.activeFlyingText_CoachTeamA.closeNow();
				PRIVORACoreGameManager.current.activeFlyingText_CoachTeamA = null;
			}

			CMM.current.playSoundEffectBackup2("Audio/Qualify/shizihou");
			var tmpChat = CMM.current.ui.show<PRIVORAActiveFlyingText_Coach_TeamA>("Prefabs/UI/CoreGame/");
			tmpChat.loadData(coach_, skillName.text);
			PRIVORACoreGameManager.current.activeFlyingText_CoachTeamA = tmpChat;
		}
		else if(isTeamB)
		{
			if(PRIVORACoreGameManager.current.activeFlyingText_CoachTeamB != null)
			{
				PRIVORACoreGameManager.current.activeFlyingText_CoachTeamB.closeNow();
				PRIVORACoreGameManager.current.activeFlyingText_CoachTeamB = null;
			}
			// Team B's speech is not shown during the Celebrate state.
			if(PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Celebrate)
			{
				var tmpChat2 = CMM.current.ui.show<PRIVORAActiveFlyingText_Coach_TeamB> ("Prefabs/UI/CoreGame/");
				tmpChat2.loadData(coach_, skillName.text);
				PRIVORACoreGameManager.current.activeFlyingText_CoachTeamB = tmpChat2;
			}
		}

		// The press effect is shown only for team A and hides itself after a 1-second delay.
		if(isTeamA) {
			pressFX.transform.stopAllAction();
			pressFX.SetActive(true);
			CCFiniteTimeAction action1 = new CCDelayTime(1f);
			CCFiniteTimeAction action2 = new CCCallFunc(() =>
				{
					pressFX.gameObject.SetActive(false);
				});
			CCFiniteTimeAction seqAction = new CCSequence(action1, action2);
			pressFX.transform.runAction(seqAction);
		}

		useTimes--;
		useTimesText.text = useTimes.ToString();

		isCanTap = false;
		// With no uses left the button stays grey as Done; otherwise the cooldown starts from a
		// full fill at full alpha.
		if(useTimes <= 0)
		{
			setButtonGrey();
			skillState = PRIVORACoachSkillState.Done;
		}
		else
		{
			skillCDTime = maxSkillCDTime;
			progress.fillAmount = 1f;
			canvasGroup.alpha = 1f;
			skillState = PRIVORACoachSkillState.WaitingForSkillCD;
		}
		tapFX2.gameObject.SetActive(false);
		// This closes guide step 510 if the novice guide for skill 4302 is still open.
		closeGuide509();
		isExe = false;
	}

	bool isCheckTimeForTactics = false;
	PRIVORACoachSkillState skillState = PRIVORACoachSkillState.WaitingForKickStart;

	void LateUpdate()
	{
		if(isCheckTimeForTactics)
		{
			// When the countdown ends, a tactic the player set in the meantime takes priority;
			// otherwise the saved tactic is restored unless it was None.
			detalTime -= CMM.current.deltaTime;
			if(detalTime < 0)
			{
				isCheckTimeForTactics = false;
				detalTime = maxDetalTime;
				teamData_.data.lineup.isCoachTacticChanging = 0;
				if(teamData_.data.lineup.newSettingTacticsDefendId != PRIVORATacticsDefenseType.None) {
					teamData_.data.lineup.newTacticsDefendId = teamData_.data.lineup.newSettingTacticsDefendId;
					teamData_.data.lineup.newSettingTacticsDefendId = PRIVORATacticsDefenseType.None;
				} else if(newTacticsDefendIdBackup != PRIVORATacticsDefenseType.None) {
					teamData_.data.lineup.newTacticsDefendId = newTacticsDefendIdBackup;
				}
			}
		}

		if(DFCGM.current.PRIVORAPlayerClub.LockCoachSkillGuide) {
			guideTime -= CMM.current.deltaTime;
			if(guideTime < 0) {
				DFCGM.current.PRIVORAPlayerClub.LockCoachSkillGuide = false;
				checkGuide509();
			}
		}

		// States that no branch handles, such as Forbit and Done, fall through and do nothing.
		if(skillState == PRIVORACoachSkillState.None)
		{
			return;
		}
		else if(skillState == PRIVORACoachSkillState.WaitingForKickStart)
		{
			//开始比赛
			if(PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickStart)
			{
				skillState = PRIVORACoachSkillState.Ready;
				return;
			}
		}
		else if(skillState == PRIVORACoachSkillState.WaitingForSkillCD)
		{
			if(skillCDTime > 0)
			{
				skillCDTime -= CMM.current.deltaTime;
				// The fill shows the share of cooldown left; with 4 of 10 seconds left it is 0.4.
				// At 0 or below the button goes back to Ready.
				var percent = skillCDTime / maxSkillCDTime;
				if(percent <= 0)
				{
					skillState = PRIVORACoachSkillState.Ready;
					setSkillStateReady();
					return;
				}
				progress.fillAmount = percent;
			}
			else
			{
				skillState = PRIVORACoachSkillState.Ready;
				setSkillStateReady();
				return;
			}
		}
		else if(skillState == PRIVORACoachSkillState.Ready)
		{
			//PRIVORA:获取数据
			if(teamData_.ballers[0] != null)
			{
				if(skillIndex > -1)
				{
					// exeBaller_ is refreshed from ballers[0] on every Ready frame.
					exeBaller_ = teamData_.ballers[0];
					PRIVORACardSkill privoraCoachSkill = exeBaller_.data.coachSkills[skillIndex];

					//自己 策略使用的条件
					if(isTeamA)
					{
						if(privoraCoachSkill != null) 
						{
							if(privoraCoachSkill.tapAICondition != null) 
							{
								// For team A, the tap condition enables the button and plays the
								// ready sweep once; when the condition lapses, the button dims
								// again.
								if(privoraCoachSkill.tapAICondition.ready(exeBaller_, exeBaller_.currentExeAI, null))
								{
									if(!isCanTap && coachTipTyp == PRIVORACoachTipType.Normal)
									{
										isCanTap = true;
										canvasGroup.alpha = 1f;
										playReadyAnimator();
									} 
								}
								else
								{
									if(isCanTap)
									{
										isCanTap = false;
										canvasGroup.alpha = 0.3f;
										if(tapFX2.gameObject.activeSelf)
										{
											tapFX2.gameObject.SetActive(false);
										}
									}
								}
								//策略使用
								if(isCanTap) 
								{
									// While the button is tappable, the trigger condition shows
									// the tapFX2 hint, unless guide tips are locked.
									if(privoraCoachSkill.triggerAICondition.ready(exeBaller_, exeBaller_.currentExeAI, null))
									{
										if(!DFCGM.current.PRIVORAPlayerClub.LockCoachSkillGuideTips && !tapFX2.gameObject.activeSelf) 
										{
											tapFX2.gameObject.SetActive(true);
										}
									}
									else
									{
										if(tapFX2.gameObject.activeSelf)
										{
											tapFX2.gameObject.SetActive(false);
										}
									}
								}
							}
						}
					} 
					else if(isTeamB) 
					{
						//执行判定
						if(privoraCoachSkill != null) 
						{
							if(privoraCoachSkill.triggerAICondition != null)
							{
								// Team B has no player input: once the trigger condition holds,
								// the skill is marked tappable and fired through Click right away.
								if(privoraCoachSkill.triggerAICondition.ready(exeBaller_, exeBaller_.currentExeAI, null))
								{
									if(!isCanTap && coachTipTyp == PRIVORACoachTipType.Normal)
									{
										isCanTap = true; 
										Click();
									} 
								}

							}
						}
					}
				} 
			}
		}
	}

	/// <summary>
	/// Goes back to a dim, empty button; the Ready polling makes it tappable again once the
	/// condition holds.
	/// </summary>
	void setSkillStateReady()
	{
		progress.fillAmount = 0f;
		isCanTap = false;
		canvasGroup.alpha = 0.3f;
	}

	//ready运行转动动画
	void playReadyAnimator()
	{
		cdFXimg.transform.localPosition = initPos;
		cdFX.gameObject.SetActive(true);
		CCFiniteTimeAction action1 = new CCMoveTo(new Vector3(cdFXimg.transform.localPosition.x * -1f, cdFXimg.transform.localPosition.y, 0), 0.6f);
		CCFiniteTimeAction action2 = new CCCallFunc(() =>
			{
				cdFX.gameObject.SetActive(false);
			});
		CCFiniteTimeAction seqAction = new CCSequence(action1, action2);
		cdFXimg.transform.runAction(seqAction);
	}

	/// <summary>
	/// Cancels the guide effect actions, clears the playing flag and sets the effect's fade to 0.
	/// </summary>
	void stopGuideAnimator()
	{
		isGuidePlaying = false;
		tapFX.transform.stopAllAction();
		CCFiniteTimeAction cCFadeAllTo = new CCFadeAllTo(0f, 0f);
		tapFX.transform.runAction(cCFadeAllTo);
	}

	bool isGuidePlaying = false;
	/// <summary>
	/// Fades the tap effect in, waits 0.2 seconds and fades it out; it does nothing when weak
	/// guidance is off or a run is already playing.
	/// </summary>
	void playGuideAnimator()
	{
		if(!DFCGM.current.showFunctionWeakGuidance)
		{
			return;
		}
		if(isGuidePlaying)
		{
			return;
		}
		isGuidePlaying = true;

		CCFiniteTimeAction action1 = new CCFadeAllTo(1f, 1f);
		CCFiniteTimeAction action2 = new CCDelayTime(0.2f);
		CCFiniteTimeAction action3 = new CCFadeAllTo(0f, 1f);
		CCFiniteTimeAction action4 = new CCCallFunc(() =>
			{
				isGuidePlaying = false;
			});
		CCFiniteTimeAction seqAction = new CCSequence(action1, action2, action3, action4);
		tapFX.transform.runAction(seqAction);
	}

	/// <summary>
	/// In a novice match where guide 510 is not passed and the coach's skill is 4302, this locks
	/// the skill and its hints until guideTime runs out.
	/// </summary>
	void checkGuide509cdTime() 
	{
		if(DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Novice) {
			if(!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideQualify1MatchTapCoachSkill510)) {
				if(coach_.skillId > 0 && coach_.skillId == 4302) {
					DFCGM.current.PRIVORAPlayerClub.LockCoachSkillGuide = true;
					DFCGM.current.PRIVORAPlayerClub.LockCoachSkillGuideTips = true;
				}
			}
		}
	}

	/// <summary>
	/// Opens guide step 509: pauses the game with time scale 0, hides the camera button, shows
	/// speech node 509 and puts a tap effect under this button.
	/// </summary>
	void checkGuide509()
	{
		if(DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Novice) {
			if(!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideQualify1MatchTapCoachSkill509)) {
				if(coach_.skillId > 0 && coach_.skillId == 4302) {
					DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideQualify1MatchTapCoachSkill509);
					PRIVORACoreGameManager.current.hideCameraButton();
					PRIVORACoreGameManager.current.setTimeScale(0f);

					var nodeId = (new int[]{509});
					CMM.current.ui.show<PRIVORAGuideCommonMatchSpeak>("Prefabs/UI/Guide/").loadData(nodeId);

					tapFX_ = CMM.current.ui.show<PRIVORAGuideStepJiaoLianJiNengTapFX>("Prefabs/UI/Guide/", this.transform);

				}
			}
		}
	}

	private PRIVORAGuideStepJiaoLianJiNengTapFX tapFX_;

	/// <summary>
	/// Undoes checkGuide509: closes guide 510, restores time scale and camera button, closes the
	/// tap effect and unlocks the guide tips.
	/// </summary>
	void closeGuide509()
	{
		if(DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Novice) {
			if(!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideQualify1MatchTapCoachSkill510)) {
				if(coach_.skillId > 0 && coach_.skillId == 4302) {
					DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideQualify1MatchTapCoachSkill510);
					PRIVORACoreGameManager.current.resetTimeScale();
					PRIVORACoreGameManager.current.resumeCameraButton();
					if(tapFX_ != null)
					{
						UIDFCExtend.PRIVORAClose(tapFX_.transform, true);
					}
					DFCGM.current.PRIVORAPlayerClub.LockCoachSkillGuideTips = false;
				}
			}
		}
	}

	/// <summary>
	/// Shows the skill description from half scale and scales it with an ease-back action.
	/// </summary>
	public void showSkillMemo()
	{
		skillMemo.transform.localScale = Vector3.one * 0.5f;
		skillMemo.gameObject.SetActive(true);
		skillMemo.transform.runAction(new CCEaseBackOut(new CCScaleTo(1f, 0.2f)));
	}

	public void closeSkillMemo()
	{
		skillMemo.gameObject.SetActive(false);
	}
}
