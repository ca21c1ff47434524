/*
 * Handles the side switch at half time, the timeout, hiding and restoring UI around the result
 * screens, the result panels for several match types, a mid-match tactics refresh, field geometry
 * helpers and applying skill buffs to ballers. In the second half, modifyTeamFieldDatas flips each
 * team's forward sign, sets attack directions from the club's pvp state, and mirrors every baller
 * through modifyScope. closeBackGround and openBackGround are a pair that share bgMonoBehaviours
 * and mySettings: the first hides UI and saves three display flags, and the second restores them.
 * addBuffs sends a buff wrapper to one of two appliers; both pick their targets through
 * getBuffBallers and then add effects, buffs and energy changes to each target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public partial class PRIVORACoreGameManager : MonoBehaviour, IDFCFixedUpdateDispatcher
{
	/// <summary>
	/// Nothing changes in the first half. In the second half both teams are mirrored. A pvp state
	/// of "loseserver" reverses the directions, so in that state team A attacks left to right
	/// instead of right to left.
	/// </summary>
	void modifyTeamFieldDatas(PRIVORAMatchTimeState timeState)
	{
		if (timeState == PRIVORAMatchTimeState.FirstHalf)
		{

		}
		else if (timeState == PRIVORAMatchTimeState.SecondHalf)
		{
			// Multiplying by -1 turns a forward sign of +1 into -1, so any math that depends on
			// forward now points at the other goal.
			teamA.attackForward = teamA.attackForward * -1;
			teamB.attackForward = teamB.attackForward * -1;

			if (DFCGM.current.PRIVORAPlayerClub.pvpState!="loseserver")
			{
				teamA.directionOfAttack = PRIVORADirectionOfAttack.FromRightToLeft;
				teamB.directionOfAttack = PRIVORADirectionOfAttack.FromLeftToRight;
			}
			else
			{
				teamA.directionOfAttack = PRIVORADirectionOfAttack.FromLeftToRight;
				teamB.directionOfAttack = PRIVORADirectionOfAttack.FromRightToLeft;
			}

			PRIVORABaller[] ballersA = teamA.ballers;
			PRIVORABaller[] ballersB = teamB.ballers;

			PRIVORAFormationPosInfo[] tableTowerFormationInfosA = DFCGM.current.PRIVORAPlayerClub.teamDataA.lineup.formation.positions;
			PRIVORAFormationPosInfo[] tableTowerFormationInfosB = DFCGM.current.PRIVORAPlayerClub.teamDataB.lineup.formation.positions;

			// Mirrors both squads in place, team A first, then team B.
			modifyScope(ballersA, tableTowerFormationInfosA);
			modifyScope(ballersB, tableTowerFormationInfosB);
		}
	}

	/// <summary>
	/// Reflects each baller's activity box and formation spot through the pitch centre by negating
	/// coordinates, and skips null slots. The corners are swapped as well as negated, so the box
	/// stays ordered: leftBottom (-10,0,-20) and rightTop (10,0,5) become (-10,0,-5) and (10,0,20).
	/// </summary>
	void modifyScope(PRIVORABaller[] ballers, PRIVORAFormationPosInfo[] positions)
	{
		for (int j = 0, count = ballers.Length; j < count; j++)
		{
			PRIVORABaller baller = ballers[j];
			if (baller != null)
			{
				// The old leftBottom is saved here because the next line overwrites leftBottom
				// before rightTop is rebuilt from it.
				Vector3 tmpRightTop = baller.scopeOfActivities.leftBottom;
				baller.scopeOfActivities.leftBottom = baller.scopeOfActivities.rightTop * -1;
				baller.scopeOfActivities.rightTop = tmpRightTop * -1;
				baller.scopeOfActivities.X1 *= -1;
				baller.scopeOfActivities.X2 *= -1;
				baller.scopeOfActivities.X3 *= -1;
				baller.scopeOfActivities.X4 *= -1;
				baller.scopeOfActivities.Y1 *= -1;
				baller.scopeOfActivities.Y2 *= -1;
				baller.scopeOfActivities.Y3 *= -1;
				baller.scopeOfActivities.Y4 *= -1;
				// Both formation positions get the mirrored point with y forced to 0, so (3,1,-12)
				// becomes (-3,0,12). setTableFormationPosition then receives this new value.
				baller.dynamicFormationPosition = baller.formationPosition = new Vector3(-baller.formationPosition.x, 0, -baller.formationPosition.z);
				baller.setTableFormationPosition(baller.formationPosition);
			}
		}
	}

	/// <summary>
	/// Re-initialises both teams with fixed directions (A right to left, B left to right), then
	/// swaps the teamA and teamB references held by current. After the call, the team built as A is
	/// reachable as teamB.
	/// </summary>
	public void modifyTeamAttackDirection()
	{
		teamA.modify("PRIVORATeamA",teamAData, PRIVORADirectionOfAttack.FromRightToLeft);
		teamB.modify("PRIVORATeamB",teamBData, PRIVORADirectionOfAttack.FromLeftToRight);

		//交换数据
		PRIVORATeam tmpTeam = current.teamA;
		current.teamA = current.teamB;
		current.teamB = tmpTeam;
	}

	/// <summary>
	/// Decides whether play counts as an attack on the defended goal. The ball must be in the same
	/// half as defensingGoalmouthCenterPoint. After that, any listed set piece, a started shot or a
	/// flying ball returns true, and so does normal play under the conditions below.
	/// </summary>
	private bool isAttacking()
	{
		// Dividing z by its absolute value gives the side as +1 or -1. For example, a goal at
		// z=-52.5 gives -1 and a ball at z=10 gives 1, so the method returns false.
		int goalSide = (int)(defensingGoalmouthCenterPoint.z / Mathf.Abs(defensingGoalmouthCenterPoint.z));
		int ballSide = (int)(current.football.transform.position.z / Mathf.Abs(current.football.transform.position.z));
		if (goalSide != ballSide)//如果进攻方向不一样
		{
			return false;
		}
		if (matchState == PRIVORAMatchState.CornerKick || matchState == PRIVORAMatchState.CornerKickNext)
		{
			return true;
		}
		else if (matchState == PRIVORAMatchState.FreeKick)
		{
			return true;
		}
		else if (matchState == PRIVORAMatchState.Fouls || matchState == PRIVORAMatchState.Fouling)
		{
			return true;
		}
		else if (matchState == PRIVORAMatchState.PenaltyKick)
		{
			return true;
		}
		else if (matchState == PRIVORAMatchState.LineHandBall)
		{
			return true;
		}
		else if (matchState == PRIVORAMatchState.GoalKick)
		{
			return true;
		}
		else if (football.shootStarting == true)
		{
			return true;
		}
		else if (current.isFlying() == true)
		{
			return true;
		}
		else if (matchState == PRIVORAMatchState.Normal)
		{
			// In normal play the attack continues if the attacking team is unchanged since the
			// last check, or if the last holder was a goalkeeper.
			if (lastAttackingTeam == currentAttackingTeam)
			{
				return true;
			}
			else if (lastHoldingBaller != null && lastHoldingBaller.positionType == PRIVORACardPostionMini.GK)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Jumps straight to the end of the match. It sets the end states, turns off forced speed-up
	/// and resets the time scale before starting the timeout sequence, whose countdown uses scaled
	/// frame time.
	/// </summary>
	public void skipTimeOut()
	{
		timeState = PRIVORAMatchTimeState.MatchEnd;
		matchState = PRIVORAMatchState.Timeout;
		current.forceSpeedup = false;
		current.resetTimeScale();
		timeOut();
	}

	/// <summary>
	/// Runs realTimeOut as a coroutine on this manager.
	/// </summary>
	public void timeOut()
	{
		StartCoroutine(realTimeOut());
	}

	/// <summary>
	/// Both lists are cleared first, so only the state from the latest call is kept. Every active
	/// child of the UI root is hidden and remembered, except the four named boards. The three
	/// display flags are saved, then switched off.
	/// </summary>
	public void closeBackGround()
	{
		bgMonoBehaviours.Clear();
		mySettings.Clear();
		// The loop stops at childCount-1, so the root's last child is never examined or hidden.
		for (int i = 0; i < CMM.current.ui.rootRectTrans.childCount-1; i++)
		{
			if (CMM.current.ui.rootRectTrans.GetChild(i) != null && CMM.current.ui.rootRectTrans.GetChild(i).gameObject.activeSelf)
			{
				if (CMM.current.ui.rootRectTrans.GetChild(i).name.Equals("PRIVORAGamePoint"))
				{ continue; }
				if (CMM.current.ui.rootRectTrans.GetChild(i).name.Equals("PRIVORAScoreBoard"))
				{ continue; }

				if (CMM.current.ui.rootRectTrans.GetChild(i).name.Equals("PRIVORACoachSkillButtons"))
				{ continue; }

				if (CMM.current.ui.rootRectTrans.GetChild(i).name.Equals("PRIVORALineupBoard(Clone)"))
				{ continue; }

				bgMonoBehaviours.Add(CMM.current.ui.rootRectTrans.GetChild(i));
				CMM.current.ui.rootRectTrans.GetChild(i).gameObject.SetActive(false);
			}
		}

		// The order matters: openBackGround reads these back as indices 0 (slow camera), 1
		// (celebrate camera) and 2 (yellow card).
		mySettings.Add(DFCGM.current.showSlowCamera);
		mySettings.Add(DFCGM.current.showCelebrateCamera);
		mySettings.Add(DFCGM.current.showYellowCard);

		DFCGM.current.showSlowCamera = false;
		DFCGM.current.showCelebrateCamera = false;
		DFCGM.current.showYellowCard = false;
	}
	/// <summary>
	/// Reactivates hidden transforms that are still inactive. Half-time boards, flying texts, the
	/// change board and the goal effect, matched by clone name, stay hidden. Destroyed objects
	/// compare equal to null in Unity and are skipped.
	/// </summary>
	public void openBackGround()
	{
		for (int i = 0; i < bgMonoBehaviours.Count; i++)
		{
			if (bgMonoBehaviours[i] != null && !bgMonoBehaviours[i].gameObject.activeSelf)
			{
				if (bgMonoBehaviours[i].name.Equals("PRIVORAFirstHalfStart(Clone)"))
				{ continue; }
				if (bgMonoBehaviours[i].name.Equals("PRIVORAFirstHalfEnd(Clone)"))
				{ continue; }
				if (bgMonoBehaviours[i].name.Equals("PRIVORASecondHalfStart(Clone)"))
				{ continue; }
				if (bgMonoBehaviours[i].name.Equals("PRIVORASecondHalfEnd(Clone)"))
				{ continue; }
				if (bgMonoBehaviours[i].name.Equals("PRIVORAActiveFlyingText_TeamA(Clone)"))
				{ continue; }
				if (bgMonoBehaviours[i].name.Equals("PRIVORAActiveFlyingText_TeamB(Clone)"))
				{ continue; }
				if (bgMonoBehaviours[i].name.Equals("PRIVORAActiveFlyingText_Book_TeamA(Clone)"))
				{ continue; }
				if (bgMonoBehaviours[i].name.Equals("PRIVORAActiveFlyingText_Book_TeamB(Clone)"))
				{ continue; }
				if (bgMonoBehaviours[i].name.Equals("PRIVORAChangeTeamBallerBoard(Clone)"))
				{ continue; }
				if (bgMonoBehaviours[i].name.Equals("PRIVORAGoal_FX(Clone)"))
				{ continue; }

				bgMonoBehaviours[i].gameObject.SetActive(true);
			}
		}
		bgMonoBehaviours.Clear();

		// The flags are restored only when at least three were saved, so calling this without a
		// prior closeBackGround leaves them unchanged.
		if (mySettings != null && mySettings.Count >= 3)
		{
			DFCGM.current.showSlowCamera = mySettings[0];
			DFCGM.current.showCelebrateCamera = mySettings[1];
			DFCGM.current.showYellowCard = mySettings[2];
		}
		mySettings.Clear();
	}

	/// <summary>
	/// Counts down 5 seconds of scaled frame time, one frame per yield, with the Timeout state set,
	/// then runs doWhenSecondHalfEnd and waits for it to finish.
	/// </summary>
	IEnumerator realTimeOut()
	{
		float waitTime = 5f;
		matchState = PRIVORAMatchState.Timeout;
		while (waitTime>0)
		{
			waitTime -= Time.deltaTime;
			yield return null;
		}
		// The match ends with the second-half-end board, as the half time ends with the first-half-end one.
		yield return StartCoroutine(doWhenSecondHalfEnd());
	}

	//设置新的跑位点
	public void SetLineupNewTacticsAttack()
	{
		// Guide, practice, novice, custom and tower matches never refresh tactics. Every other
		// match type starts the refresh coroutine.
		if(currentMatchType != PRIVORAMatchType.FetterGuide && currentMatchType != PRIVORAMatchType.Practice &&
		currentMatchType != PRIVORAMatchType.Novice && currentMatchType != PRIVORAMatchType.Costom &&
			currentMatchType != PRIVORAMatchType.Tower)
		StartCoroutine(SetLineupNewTacticsAttackId());
	}

	/// <summary>
	/// After a 3-second wait, loads new formation data for the current match id and applies it to
	/// team A. The data comes from the club when both teamMatch and teamGroup are set, and from the
	/// server otherwise. The lineup positions are replaced, and each card in positionCard is
	/// matched to a baller by id to refresh its skills, base values and card model. The outer loop
	/// runs once, because fist is cleared right after the wait.
	/// </summary>
	public IEnumerator SetLineupNewTacticsAttackId()
	{
		if (DFCGM.current.PRIVORAPlayerClub.currentMatch != null)
		{
			int id = DFCGM.current.PRIVORAPlayerClub.currentMatch.id;
			bool fist = true;
			while (fist)
            {
				yield return new WaitForSeconds(3.0f);
				fist = false;
				FormationData data = null;
				PRIVORAFormationPosInfo[] tableTowerFormationInfosA = null;
				PRIVORAFormationPosInfo[] tableTowerFormationInfosB = null;
				bool isNotRe = true;
				if (DFCGM.current.PRIVORAPlayerClub.teamMatch != null && DFCGM.current.PRIVORAPlayerClub.teamGroup != null)
					data = DFCGM.current.PRIVORAPlayerClub.getNewTacticsData(id);
				else
				{
					data = null;
					// Repeats the request until one returns without an error. Each failure logs
					// and retries at once, so the coroutine stays here while requests keep
					// failing.
					while (isNotRe)
					{

						string subUrl = "/api/v2.service/gettacks/";
						string MatchId = id.ToString();
						string MatchCompleteUrl = CCM.REALSERVER + subUrl + MatchId;
						WWW www = new WWW(MatchCompleteUrl);
						yield return www;
						if (www.error == null)
						{
							JsonData jsonData = JsonMapper.ToObject(www.text);
							// Element 1 of the response is keyed by the match id and holds the
							// tactics as a JSON string, which is parsed a second time into
							// FormationData.
							string attack = jsonData[1][MatchId].ToString();
							JsonData tacticsJson = JsonMapper.ToObject(attack);
							data = new FormationData(tacticsJson);
							isNotRe = false;
						}
						else
						{
							Debug.LogError("服务器连接不好 重连");
						}
					}
				}
				if (data != null)
				{
					tableTowerFormationInfosA = data.positions;
				}
				if (tableTowerFormationInfosA != null)
				{
					DFCGM.current.PRIVORAPlayerClub.teamDataA.lineup.formation.positions = tableTowerFormationInfosA;
					// Uses normalBallers when it is set, and the full ballers array otherwise.
					PRIVORABaller[] lineupBallers = teamA.normalBallers;

					if(lineupBallers == null)
                    {
						lineupBallers = teamA.ballers;
					}
					Dictionary<int, Card> posCard = DFCGM.current.PRIVORAPlayerClub.teamDataA.lineup.positionCard;
					var cardSkillTrainingLevel = DFCGM.current.PRIVORAPlayerClub.cardSkillTrainingLevel;
					foreach (Card item in posCard.Values)
					{
						bool isHaveCard = false;
						if (lineupBallers != null)
							for (int i = 0; i < lineupBallers.Length; i++)
							{
								if (lineupBallers[i] != null)
								{
									// A baller without a card model ends the scan for this card,
									// so later slots are not checked.
									if (lineupBallers[i].cardModel == null)
									{
										break;
									}
									if (posCard.Count > 0)
									{
										if (item.id == lineupBallers[i].cardModel.mid)
										{
											// Skill levels are copied by index, so entry c of
											// cardSkillTrainingLevel sets the level of skill c.
											for (int c = 0; c < cardSkillTrainingLevel.Count; c++)
											{
												lineupBallers[i].cardModel.skills[c].activeSkillLevel = cardSkillTrainingLevel[c].Value;
											}
											lineupBallers[i].data.networkData.updateBaseValue(item);
											// A fresh model is built from the card but keeps the
											// old slotIndex, so the baller keeps its slot.
											CardModel cardModel = item.toSoloCard();
											cardModel.slotIndex = lineupBallers[i].cardModel.slotIndex;
											lineupBallers[i].cardModel = cardModel;
											isHaveCard = true;
										}
										string skillNames = "";
										foreach (var cardSkill in lineupBallers[i].cardSkills)
										{
											skillNames = skillNames + "/" + cardSkill.skillName;
										}
										if (CMM.current.getDebugState())
											Debug.LogWarning(lineupBallers[i].cardModel.name + "替换技能后的球员技能" + skillNames);
									}
								}
							}
						if (posCard.Count == 0) { break; }
						if (!isHaveCard && CMM.current.getDebugState())
						{ Debug.LogError(item.name + item.id + "木有"); }
					}


				}
				else
				{
					Debug.LogErrorFormat("");
				}

				yield return 0;
			}
		}
		else
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Starts the qualifying result coroutine on this manager.
	/// </summary>
	public void startQualifyingMatchResultPanel()//试炼赛战斗完成后的结算层
	{
		StartCoroutine(qualifyingMatchResultPanel());
	}

	//资格赛结算层
	public IEnumerator qualifyingMatchResultPanel()
	{
		string subUrl = "/api/v2.service/performqualifyingmatch/";
		string MatchId = DFCGM.current.PRIVORAPlayerClub.currentMatch.id.ToString();
		string MatchComplete = "/247926";
		string MatchCompleteUrl = CCM.REALSERVER + subUrl + MatchId + MatchComplete;
		WWW www = new WWW(MatchCompleteUrl);

		GameObject resultPanelPrefab = null;

		resultPanelPrefab = CMM.resourceManager.Load<GameObject>(AssetPath.resultPanelPath);
		Transform uiRoot = GameObject.Find("UI Root").transform;
		resultPanelPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
		resultPanelPrefab.transform.parent = uiRoot;
		DFCIResultPanel resultPanel = resultPanelPrefab.GetComponent<DFCIResultPanel>();


		StartCoroutine(resultPanel.initResultPanel());

		yield break;
	}

	//训练赛完成回调事件相关
	public void startPracticeMatchResultPanel()//资格赛战斗完成后的结算层 练习赛战斗
	{
		StartCoroutine(practiceMatchResultPanel());
	}
	//训练赛结算层
	public IEnumerator practiceMatchResultPanel()
	{
		string subUrl = "/api/v2.service/performqualifyingmatch/";
		string MatchId = DFCGM.current.PRIVORAPlayerClub.currentMatch.id.ToString();
		string MatchComplete = "/247926";
		string MatchCompleteUrl = CCM.REALSERVER + subUrl + MatchId + MatchComplete;
		WWW www = new WWW(MatchCompleteUrl);

		yield return www;
		if (www.error == null)
		{
			JsonData jsonData = JsonMapper.ToObject(www.text);
			//action, views, update_start, update_end, update_objects, errno, error, timespent
			string actionWww = jsonData["result"]["action"].ToString();
			// The single view string is wrapped as a one-element views array.
			string viewsWww = jsonData["result"]["view"].ToString();
			string errno = jsonData["errno"].ToString();
			string error = jsonData["error"].ToString();

			JsonData updateStartJson = jsonData["result"]["updates"];
			JsonData updateEndJson = jsonData["result"]["updates_end"];
			//cards - updates
			JsonData updateObjectsJson = jsonData["result"]["updates"]["cards"];
			string timespent = jsonData["timespent"].ToString();
			NewGetResultView getResultClass = new NewGetResultView();
			getResultClass.action = actionWww;
			getResultClass.views = new[] { viewsWww };
			getResultClass.update_start = updateStartJson;
			getResultClass.update_end = updateEndJson;
			getResultClass.update_objects = updateObjectsJson;
			getResultClass.errno = errno;
			getResultClass.error = error;
			getResultClass.timespent = timespent;

			GameObject resultPanelPrefab = null;

			resultPanelPrefab = CMM.resourceManager.Load<GameObject>(AssetPath.resultPanelPath);
			Transform uiRoot = GameObject.Find("UI Root").transform;
			resultPanelPrefab.transform.localScale = new Vector3(1, 1, 1);
			resultPanelPrefab.transform.parent = uiRoot;
			DFCIResultPanel resultPanel = resultPanelPrefab.GetComponent<DFCIResultPanel>();


			StartCoroutine(resultPanel.initResultPanel());
		}
	}

	//爬塔赛完成回调事件相关
	public void startTowerMatchResultPanel()//资格赛战斗完成后的结算层 爬塔练习赛战斗
	{
		StartCoroutine(towerMatchResultPanel());
	}
	//爬塔赛结算层
	public IEnumerator towerMatchResultPanel()
	{
		string subUrl = "/api/v2.service/performqualifyingmatch/";
		string MatchId = DFCGM.current.PRIVORAPlayerClub.currentMatch.id.ToString();
		string MatchComplete = "/247926";
		string MatchCompleteUrl = CCM.REALSERVER + subUrl + MatchId + MatchComplete;
		WWW www = new WWW(MatchCompleteUrl);

		yield return www;
		if (www.error == null)
		{
			JsonData jsonData = JsonMapper.ToObject(www.text);
			//action, views, update_start, update_end, update_objects, errno, error, timespent
			string actionWww = jsonData["result"]["action"].ToString();
			string viewsWww = jsonData["result"]["view"].ToString();
			string errno = jsonData["errno"].ToString();
			string error = jsonData["error"].ToString();

			JsonData updateStartJson = jsonData["result"]["updates"];
			JsonData updateEndJson = jsonData["result"]["updates_end"];
			//cards - updates
			JsonData updateObjectsJson = jsonData["result"]["updates"]["cards"];
			string timespent = jsonData["timespent"].ToString();
			NewGetResultView getResultClass = new NewGetResultView();
			getResultClass.action = actionWww;
			getResultClass.views = new[] { viewsWww };
			getResultClass.update_start = updateStartJson;
			getResultClass.update_end = updateEndJson;
			getResultClass.update_objects = updateObjectsJson;
			getResultClass.errno = errno;
			getResultClass.error = error;
			getResultClass.timespent = timespent;
			GameObject resultPanelPrefab = null;

			resultPanelPrefab = CMM.resourceManager.Load<GameObject>(AssetPath.resultPanelPath);
			Transform uiRoot = GameObject.Find("UI Root").transform;
			resultPanelPrefab.transform.localScale = new Vector3(1, 1, 1);
			resultPanelPrefab.transform.parent = uiRoot;
			DFCIResultPanel resultPanel = resultPanelPrefab.GetComponent<DFCIResultPanel>();


			StartCoroutine(resultPanel.initResultPanel());
		}
	}

	/// <summary>
	/// Starts the newbie result coroutine on this manager.
	/// </summary>
	public void startGuideMatchResultPanel()//训练赛战斗完成后的结算层
	{
		StartCoroutine(guideeMatchResultPanel());
	}

	//新手结算层
	public IEnumerator guideeMatchResultPanel()
	{
		string subUrl = "/api/v2.service/performtrainingmatch/";
		string MatchId = DFCGM.current.PRIVORAPlayerClub.currentMatch.id.ToString();
		string MatchComplete = "/247926";
		string MatchCompleteUrl = CCM.REALSERVER + subUrl + MatchId + MatchComplete;
		WWW www = new WWW(MatchCompleteUrl);
		NewGetResultView getResultClass = new NewGetResultView();
		getResultClass.action = "FinishNewbiePlayerTrainingMatch";
		// Writing views[0] and views[1] requires NewGetResultView to start with a views array of
		// at least two entries.
		getResultClass.views[0] = "GuideProgressUpdateView";
		getResultClass.views[1] = "TraningDoneView";
		getResultClass.errno = "0";
		getResultClass.error = "none";
		getResultClass.timespent = "20";
		GameObject guideMatchResultPanelPrefab = null;
		guideMatchResultPanelPrefab = CMM.resourceManager.Load<GameObject>(AssetPath.guideMatchResultPanelPath);
		Transform uiRoot = GameObject.Find("UI Root").transform;
		guideMatchResultPanelPrefab.transform.localScale = new Vector3(1, 1, 1);
		guideMatchResultPanelPrefab.transform.parent = uiRoot;
		PRIVORAGuideMatchResultPanel guideMatchResultPanel = guideMatchResultPanelPrefab.GetComponent<PRIVORAGuideMatchResultPanel>();
		yield return new WaitForSeconds(3f);
		guideMatchResultPanel.StartCoroutine(guideMatchResultPanel.initResultPanel(getResultClass));
		yield return 0;
	}

	/// <summary>
	/// Starts the fetter result coroutine on this manager.
	/// </summary>
	public void startGuideFetterResultPanel()//Fetter战斗完成后的结算层
	{
		StartCoroutine(guideFetterResultPanel());
	}

	//新手Fetter结算层
	public IEnumerator guideFetterResultPanel()
	{
		string subUrl = "/api/v2.service/performfettermatch/";
		string MatchId = DFCGM.current.PRIVORAPlayerClub.currentMatch.id.ToString();
		string MatchComplete = "/247926";
		string MatchCompleteUrl = CCM.REALSERVER + subUrl + MatchId + MatchComplete;
		WWW www = new WWW(MatchCompleteUrl);

		GameObject guideFetterMatchResultPanelPrefab = null;
		guideFetterMatchResultPanelPrefab = CMM.resourceManager.Load<GameObject>(AssetPath.guideFetterResultPanelPath);
		Transform uiRoot = GameObject.Find("UI Root").transform;
		guideFetterMatchResultPanelPrefab.transform.localScale = new Vector3(1, 1, 1);
		guideFetterMatchResultPanelPrefab.transform.parent = uiRoot;
		PRIVORAGuideFetterResultPanel guideFetterResultPanel = guideFetterMatchResultPanelPrefab.GetComponent<PRIVORAGuideFetterResultPanel>();

		StartCoroutine(guideFetterResultPanel.initResultPanel());

		yield break;
	}

	/// <summary>
	/// Starts the custom result coroutine on this manager.
	/// </summary>
	public void startCustomResultPanel()//训练赛战斗完成后的结算层
	{
		StartCoroutine(customResultPanel());
	}

	//新手结算层
	public IEnumerator customResultPanel()
	{
		NewGetResultView getResultClass = new NewGetResultView();
		getResultClass.action = "FinishNewbiePlayerTrainingMatch";
		getResultClass.views[0] = "GuideProgressUpdateView";
		getResultClass.views[1] = "TraningDoneView";
		getResultClass.errno = "0";
		getResultClass.error = "none";
		getResultClass.timespent = "20";
		GameObject guideMatchResultPanelPrefab = null;
		guideMatchResultPanelPrefab = CMM.resourceManager.Load<GameObject>(AssetPath.guideMatchResultPanelPath);
		Transform uiRoot = GameObject.Find("UI Root").transform;
		guideMatchResultPanelPrefab.transform.localScale = new Vector3(1, 1, 1);
		guideMatchResultPanelPrefab.transform.parent = uiRoot;
		PRIVORAGuideMatchResultPanel guideMatchResultPanel = guideMatchResultPanelPrefab.GetComponent<PRIVORAGuideMatchResultPanel>();
		yield return new WaitForSeconds(3f);
		guideMatchResultPanel.StartCoroutine(guideMatchResultPanel.initResultPanel(getResultClass));
		yield return 0;
	}

	public void dosyncteam(int[] l)
	{
	}

	/// <summary>
	/// Drops the current_ reference when this component is destroyed.
	/// </summary>
	void OnDestroy()
	{
		current_ = null;
	}

	/// <summary>
	/// Assumes a field centred on the origin, with width along x and length along z. Points on the
	/// edges count as inside, and y is ignored. With width 68 and length 105, (34,0,-52.5) is
	/// inside and (34.1,0,0) is outside.
	/// </summary>
	public bool isInField(Vector3 pos)
	{
		if (Mathf.Abs(pos.x) <= DFCGM.current.field.Width * 0.5f && Mathf.Abs(pos.z) <= DFCGM.current.field.Length * 0.5f)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns a uniform random point anywhere on the pitch at height 0.1. The float Range includes
	/// both ends.
	/// </summary>
	public Vector3 createRandomPositionAtStadium()
	{
		return new Vector3(UnityEngine.Random.Range(-DFCGM.current.field.Width * 0.5f, DFCGM.current.field.Width * 0.5f), 0.1f, UnityEngine.Random.Range(-DFCGM.current.field.Length * 0.5f, DFCGM.current.field.Length * 0.5f));
	}

	/// <summary>
	/// Returns the world point in screen pixels for the camera held by switchCameras.current; z is
	/// the distance from that camera.
	/// </summary>
	public Vector3 convertToCanvasPosition(Vector3 wolrdPos)
	{
		return switchCameras.current.WorldToScreenPoint(wolrdPos);
	}

	/// <summary>
	/// Calls preAddBuff with the wrapper on each target from getBuffBallers, and does nothing when
	/// it returns null.
	/// </summary>
	public void preAddBuffs(PRIVORABaller currentBaller, PRIVORABaller nextBaller, DFCBUFFWrapper buffWrapper, PRIVORACardSkill cardSkill)
	{
		PRIVORABaller[] bufBallers = getBuffBallers(currentBaller, nextBaller, buffWrapper, cardSkill);
		if (bufBallers != null)
		{
			for (int i = 0; i < bufBallers.Length; i++)
			{
				PRIVORABaller baller = bufBallers[i];
				baller.preAddBuff(buffWrapper);
			}
		}
	}

	/// <summary>
	/// Applies one wrapper to every target. It checks foundSkill only when needFoundSkillEffect is
	/// set, and plays the caster's skill effect only when showEffect is also set. Every target gets
	/// the buff effect. Unless preInit is set, each target also stores a clone of the buff and gets
	/// a property-specific change, so preInit limits the call to effects.
	/// </summary>
	public void addBuffsOneBuffWrapper(PRIVORABaller currentBaller, PRIVORABaller nextBaller, DFCBUFFWrapper buffWrapper, PRIVORACardSkill cardSkill, bool showEffect, bool preInit, bool needFoundSkillEffect)
	{
		PRIVORABaller[] bufBallers = getBuffBallers(currentBaller, nextBaller, buffWrapper, cardSkill);
		if (bufBallers != null)
		{
			bool foundSkill = false;
			if (needFoundSkillEffect)
			{
				foundSkill = currentBaller.foundSkill(cardSkill);
			}
			if (foundSkill)
			{
				if (showEffect)
				{
					// int.Parse throws when fxId is not a whole number, which stops the rest of
					// this method.
					int skillFxId = int.Parse(cardSkill.fxId);
					currentBaller.addSkillEffect(currentBaller, cardSkill);
				}
			}
			for (int i = 0; i < bufBallers.Length; i++)
			{
				PRIVORABaller baller = bufBallers[i];
				if (baller == currentBaller)
				{
					baller.addBuffEffect(currentBaller, baller, buffWrapper, preInit);
				}
				else
				{
					baller.addBuffEffect(currentBaller, baller, buffWrapper, preInit);
				}

				if (!preInit)
				{
					// Buff 11611 is neither stored nor acted on for a baller whose
					// isSkillKuangFeng returns true.
					if ((buffWrapper.buff.id == 11611 && baller.isSkillKuangFeng()))
					{

					}
					else
					{
						// A clone is stored, so each baller holds its own wrapper rather than the
						// shared one.
						baller.addBuff(buffWrapper.clone());
						baller.showBuffFlyingText(buffWrapper);
						switch (buffWrapper.buff.cardPropertyId)
						{
							// Property 21 adds energyAdd to energy, or subtracts it when the buff
							// is minus. It is skipped when forbitNormalEnergyAddPer is strictly
							// between 0 and 1.5: a value of 1 blocks it, while 0 or 2 does not.
							case 21:
								if (!((baller.data.forbitNormalEnergyAddPer > 0) && (baller.data.forbitNormalEnergyAddPer < 1.5f)))
								{
									float energyChange = baller.data.energyAdd;
									PRIVORABloodChangeType changeType = PRIVORABloodChangeType.ADD;
									if (buffWrapper.buff.isMinus)
									{
										changeType = PRIVORABloodChangeType.DECREASE;
									}
									baller.modifyEnergy(changeType, energyChange, false);
								}
								break;
							// Property 28 changes both max energy and current energy by
							// scoreExtraDemand, and the sign of that value picks ADD or DECREASE.
							case 28:
								{
									float energyChange = baller.data.scoreExtraDemand;
									PRIVORABloodChangeType changeType = PRIVORABloodChangeType.ADD;
									if (energyChange < 0)
										changeType = PRIVORABloodChangeType.DECREASE;
									baller.modifyMaxEnergy(energyChange);
									baller.modifyEnergy(changeType, energyChange, false);
								}
								break;
							case 40:
								break;
							// Property 64 adds a percentage of current energy. With
							// normalEnergyAddPer 20 and energy 50, it adds 20/100*50 = 10, and a
							// negative percentage decreases energy instead. It uses the same block
							// window as property 21 and logs when blocked.
							case 64:
								if (!((baller.data.forbitNormalEnergyAddPer > 0) && (baller.data.forbitNormalEnergyAddPer < 1.5f)))
								{
									float energyChange = baller.data.normalEnergyAddPer / 100 * baller.data.energy;
									PRIVORABloodChangeType changeType = PRIVORABloodChangeType.ADD;
									if (energyChange < 0)
										changeType = PRIVORABloodChangeType.DECREASE;
									baller.modifyEnergy(changeType, energyChange, false);
								}
								else
								{
									Debug.Log(currentBaller.data.name + " add to " + baller.data.name+" forbit ");
								}
								break;
							// Property 311 adds a shield worth hpSheildPer percent of energy to
							// hpValue and records it in hpExtValue. isAddSheild311 makes this
							// happen once per baller, so later 311 buffs don't stack.
							case 311:
								{
									var shieldValue = (baller.data.hpSheildPer / 100) * baller.data.energy;
									if (shieldValue > 0 && !baller.isAddSheild311)
									{
										baller.hpValue += shieldValue;
										baller.hpExtValue = shieldValue;
										baller.isAddSheild311 = true;
									}
								}
								break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Handles property 20 by expanding it into ten copies with property ids 1 through 10, each a
	/// shallow-copied buff in a cloned wrapper, and adds all ten to every target. The caster gets
	/// the buff effect only when its skill effect was not found, and any target gets effects only
	/// when showEffect is set.
	/// </summary>
	public void addBuffsMoreBuffWrappers(PRIVORABaller currentBaller, PRIVORABaller nextBaller, DFCBUFFWrapper buffWrapper, PRIVORACardSkill cardSkill, bool showEffect, bool preInit, bool needFoundSkillEffect)
	{
		List<DFCBUFFWrapper> buffWrappers = new List<DFCBUFFWrapper>();
		if (buffWrapper.buff.cardPropertyId.Equals(20))
		{
			for (int j = 1; j <= 10; j++)
			{
				// ShallowCopy lets each copy carry its own cardPropertyId without changing the
				// original buff.
				PRIVORABuff buff = buffWrapper.buff.ShallowCopy();
				buff.cardPropertyId = j;
				DFCBUFFWrapper wrapper = buffWrapper.clone();
				wrapper.buff = buff;
				buffWrappers.Add(wrapper);
			}
		}
		PRIVORABaller[] bufBallers = getBuffBallers(currentBaller, nextBaller, buffWrapper, cardSkill);
		if (bufBallers != null)
		{
			bool foundSkill = false;
			if (needFoundSkillEffect)
			{
				foundSkill = currentBaller.foundSkill(cardSkill);
			}
			if (foundSkill)
			{
				if (showEffect)
				{
					currentBaller.addSkillEffect(currentBaller, cardSkill);
				}
			}
			for (int i = 0; i < bufBallers.Length; i++)
			{
				PRIVORABaller baller = bufBallers[i];
				if (baller == currentBaller)
				{
					if (!foundSkill)
					{
						if (showEffect)
						{
							baller.addBuffEffect(currentBaller, baller, buffWrapper, preInit);
						}
					}
				}
				else
				{
					if (showEffect)
					{
						baller.addBuffEffect(currentBaller, baller, buffWrapper, preInit);
					}
				}
				if (!preInit)
				{
					DFCBUFFWrapper[] wrappers = buffWrappers.ToArray();
					for (int j = 0, wrappersCount = wrappers.Length; j < wrappersCount; j++)
					{
						DFCBUFFWrapper wrapper = wrappers[j];
						baller.addBuff(wrapper.clone());
						// The flying text and the property switch read the original wrapper, not
						// the copy being added.
						baller.showBuffFlyingText(buffWrapper);
						switch (buffWrapper.buff.cardPropertyId)
						{
							case 21:
								{
									float energyChange = baller.data.energyAdd;
									PRIVORABloodChangeType changeType = PRIVORABloodChangeType.ADD;
									if (energyChange < 0)
										changeType = PRIVORABloodChangeType.DECREASE;
									// Unlike addBuffsOneBuffWrapper, these energy changes pass
									// true as the last argument and skip the
									// forbitNormalEnergyAddPer check.
									baller.modifyEnergy(changeType, energyChange, true);
								}
								break;
							case 64:
								{
									float energyChange = baller.data.normalEnergyAddPer / 100 * baller.data.energy;
									PRIVORABloodChangeType changeType = PRIVORABloodChangeType.ADD;
									if (energyChange < 0)
										changeType = PRIVORABloodChangeType.DECREASE;
									baller.modifyEnergy(changeType, energyChange, true);
								}
								break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sends property id 20 to the ten-way expansion and every other id to the single-wrapper path;
	/// both receive the same arguments.
	/// </summary>
	public void addBuffs(PRIVORABaller currentBaller, PRIVORABaller nextBaller, DFCBUFFWrapper buffWrapper, PRIVORACardSkill cardSkill, bool showEffect, bool preInit, bool needFoundSkillEffect)
	{
		if (buffWrapper.buff.cardPropertyId.Equals(20))
		{
			addBuffsMoreBuffWrappers(currentBaller, nextBaller, buffWrapper, cardSkill, showEffect, preInit, needFoundSkillEffect);
		}
		else
		{
			addBuffsOneBuffWrapper(currentBaller, nextBaller, buffWrapper, cardSkill, showEffect, preInit, needFoundSkillEffect);
		}
	}

}
