/*
 * Shows up to three star conditions for a match and keeps them current while the match runs, in
 * Guide, Carrer, EliteCarrer and YoungCup matches only. loadStarLimitInfo reads three
 * comma-separated condition strings from a table entity chosen by match type and passes each one
 * to setStarInfo. setStarInfo sets a per-rule flag, lights or clears that condition's star effect,
 * adds to the club's youngStars tally and writes the label. Update then polls team statistics
 * every frame and re-runs loadStarLimitInfo only when a value watched by a flagged rule changes.
 * The same Update shows a skip button once all three stars are lit, and in most other match types
 * when team A leads by three goals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeamStatisticData : MonoBehaviour
{
	[SerializeField] protected Image[] starConditionsImg_;
	[SerializeField] protected Text[] starConditionsText_;
	[SerializeField] protected GameObject[] starFx_;
	/// <summary>
	/// Snapshots of team statistics as last seen by Update. setStarInfo judges every rule except
	/// rule 2 on these copies, not on the live values, so a snapshot must be refreshed before
	/// loadStarLimitInfo runs.
	/// </summary>
	private int oldPassNumber;
	private float oldPassSuccessRate;
	private int oldShootNumber;
	private int oldShootInGoalAreaNumber;
	private int oldTeamAScore;
	private int oldTeamBScore;
	private float oldBallRate;
	private int oldInterceptNumber;
	private int oldRuleBreakNumber;
	/// <summary>
	/// Each flag turns true once setStarInfo has handled a condition with that rule id. Update
	/// polls a statistic only while its rule's flag is set, so the flags stay false until
	/// loadStarLimitInfo has run at least once.
	/// </summary>
	private bool flagOfRule1_;
	private bool flagOfRule2_;
	private bool flagOfRule3_;
	private bool flagOfRule4_;
	private bool flagOfRule5_;
	private bool flagOfRule6_;
	private bool flagOfRule7_;
	private bool flagOfRule8_;
	private bool flagOfRule9_;
	private bool flagOfRule10_;
	private bool flagOfRule11_;
	/// <summary>
	/// Effects that have already added to youngStars. An effect that turns off and back on is not
	/// counted a second time.
	/// </summary>
	private readonly HashSet<GameObject> countedStarFx_ = new HashSet<GameObject>();
	[SerializeField] protected Button hideButton_;
	[SerializeField] protected Button showButton_;
	[SerializeField] protected Button conditionSkipButton_;
	/// <summary>
	/// Cleared by Update when all three stars are lit and set again by setStarInfo whenever a
	/// condition fails.
	/// </summary>
	private bool flagOfConditionSkip_ = true;
	protected bool isShow_ = true;
	/// <summary>
	/// Fixed local position used by notCareerHide to park the panel.
	/// </summary>
	private Vector3 hidePos = new Vector3(-2000f, -128f, 0f);
	/// <summary>
	/// endPos is the panel's shown position, captured in Start. startPos is the same point moved
	/// 313 units left, and hide slides the panel there.
	/// </summary>
	private Vector3 endPos;
	private Vector3 startPos;

	private void Start()
	{
		// The anchored position is a Vector2, so the z of endPos is 0.
		this.endPos = ((RectTransform)base.transform).anchoredPosition;
		this.startPos = this.endPos - new Vector3(313f, 0f, 0f);
		// Resets the tally before any condition is evaluated, so only stars lit during this match
		// are counted.
		GM.current.playerClub.youngStars = 0;
		if (this.conditionSkipButton_ != null)
			this.conditionSkipButton_.gameObject.SetActive(false);
		// Same match-type test as OnEnable and Update. Other match types park the panel, but the
		// object stays active, so Update still runs the lead-based skip-button logic for them.
		if (CoreGameManager.currentMatchType == MatchType.Guide ||
		    CoreGameManager.currentMatchType == MatchType.Carrer ||
		    CoreGameManager.currentMatchType == MatchType.EliteCarrer ||
		    CoreGameManager.currentMatchType == MatchType.YoungCup)
			base.gameObject.SetActive(true);
		else
			this.notCareerHide();
		// The first evaluation sets the rule flags. Without it, Update would never poll anything.
		if (CoreGameManager.current.teamA != null)
			this.loadStarLimitInfo();
		this.hideButton_.onClick.AddListener(new UnityEngine.Events.UnityAction(this.hide));
		this.showButton_.onClick.AddListener(new UnityEngine.Events.UnityAction(this.show));
		this.showButton_.transform.gameObject.SetActive(false);
		// Star images start black. Nothing in this component changes their color afterwards.
		for (int i = 0, count = this.starConditionsImg_.Length; i < count; i++)
			((Graphic)this.starConditionsImg_[i]).color = Color.black;
		// A second call does not double-count a star that the first call already lit, because the
		// effect is already active and is already in countedStarFx_.
		this.loadStarLimitInfo();
	}

	private void OnEnable()
	{
		// Runs each time the object is enabled, so a panel re-enabled in another match type is
		// parked again.
		if (CoreGameManager.currentMatchType == MatchType.Guide ||
		    CoreGameManager.currentMatchType == MatchType.Carrer ||
		    CoreGameManager.currentMatchType == MatchType.EliteCarrer ||
		    CoreGameManager.currentMatchType == MatchType.YoungCup)
		{
			base.gameObject.SetActive(true);
			return;
		}
		this.notCareerHide();
	}

	private void Update()
	{
		// Raises team B's shot counts to at least its goal count. For example, score 2 with
		// shootNumber 1 makes shootNumber 2.
		if (CoreGameManager.current.teamB != null)
		{
			if (CoreGameManager.current.teamB.score >
			    CoreGameManager.current.teamB.teamStatisticData.shootInGoalAreaNumber)
				CoreGameManager.current.teamB.teamStatisticData.shootInGoalAreaNumber =
					CoreGameManager.current.teamB.score;
			if (CoreGameManager.current.teamB.score >
			    CoreGameManager.current.teamB.teamStatisticData.shootNumber)
				CoreGameManager.current.teamB.teamStatisticData.shootNumber = CoreGameManager.current.teamB.score;
		}

		if (CoreGameManager.current.teamA != null)
		{
			if (CoreGameManager.currentMatchType == MatchType.Guide ||
			    CoreGameManager.currentMatchType == MatchType.Carrer ||
			    CoreGameManager.currentMatchType == MatchType.EliteCarrer ||
			    CoreGameManager.currentMatchType == MatchType.YoungCup)
			{
				// Team A gets the same clamping, and each clamped value is copied into its
				// snapshot straight away, so the rule 3 and rule 11 checks below see no change for
				// that value.
				if (CoreGameManager.current.teamA.score >
				    CoreGameManager.current.teamA.teamStatisticData.shootInGoalAreaNumber)
				{
					CoreGameManager.current.teamA.teamStatisticData.shootInGoalAreaNumber =
						CoreGameManager.current.teamA.score;
					this.oldShootInGoalAreaNumber =
						CoreGameManager.current.teamA.teamStatisticData.shootInGoalAreaNumber;
				}

				if (CoreGameManager.current.teamA.score >
				    CoreGameManager.current.teamA.teamStatisticData.shootNumber)
				{
					CoreGameManager.current.teamA.teamStatisticData.shootNumber =
						CoreGameManager.current.teamA.score;
					this.oldShootNumber = CoreGameManager.current.teamA.teamStatisticData.shootNumber;
				}

				// Completed passes can't exceed attempts. Raises passNumber to passSuccessNumber
				// and snapshots it.
				if (CoreGameManager.current.teamA.teamStatisticData.passSuccessNumber >
				    CoreGameManager.current.teamA.teamStatisticData.passNumber)
				{
					CoreGameManager.current.teamA.teamStatisticData.passNumber =
						CoreGameManager.current.teamA.teamStatisticData.passSuccessNumber;
					this.oldPassNumber = CoreGameManager.current.teamA.teamStatisticData.passNumber;
				}

				// Rules 1 and 5 depend on both scores, so both snapshots are refreshed together
				// before re-evaluating.
				if (this.flagOfRule1_)
				{
					if (this.oldTeamBScore != CoreGameManager.current.teamB.score ||
					    this.oldTeamAScore != CoreGameManager.current.teamA.score)
					{
						this.oldTeamBScore = CoreGameManager.current.teamB.score;
						this.oldTeamAScore = CoreGameManager.current.teamA.score;
						this.loadStarLimitInfo();
					}
				}

				// Refreshes only team B's score snapshot. Rule 2 itself reads the live team B
				// score.
				if (this.flagOfRule2_)
					if (this.oldTeamBScore != CoreGameManager.current.teamB.score)
					{
						this.oldTeamBScore = CoreGameManager.current.teamB.score;
						this.loadStarLimitInfo();
					}

				if (this.flagOfRule3_)
					if (this.oldShootInGoalAreaNumber !=
					    CoreGameManager.current.teamA.teamStatisticData.shootInGoalAreaNumber)
					{
						this.oldShootInGoalAreaNumber =
							CoreGameManager.current.teamA.teamStatisticData.shootInGoalAreaNumber;
						this.loadStarLimitInfo();
					}

				if (this.flagOfRule4_)
					if (this.oldTeamAScore != CoreGameManager.current.teamA.score)
					{
						this.oldTeamAScore = CoreGameManager.current.teamA.score;
						this.loadStarLimitInfo();
					}

				if (this.flagOfRule5_)
				{
					if (this.oldTeamBScore != CoreGameManager.current.teamB.score ||
					    this.oldTeamAScore != CoreGameManager.current.teamA.score)
					{
						this.oldTeamBScore = CoreGameManager.current.teamB.score;
						this.oldTeamAScore = CoreGameManager.current.teamA.score;
						this.loadStarLimitInfo();
					}
				}

				// Possession is not re-evaluated while the match is paused.
				if (this.flagOfRule6_)
					if (this.oldBallRate != CoreGameManager.current.teamA.teamStatisticData.ballRate &&
					    !CoreGameManager.current.flagOfIsPause)
					{
						this.oldBallRate = CoreGameManager.current.teamA.teamStatisticData.ballRate;
						this.loadStarLimitInfo();
					}

				if (this.flagOfRule7_)
					if (this.oldInterceptNumber !=
					    CoreGameManager.current.teamA.teamStatisticData.interceptNumber)
					{
						this.oldInterceptNumber = CoreGameManager.current.teamA.teamStatisticData.interceptNumber;
						this.loadStarLimitInfo();
					}

				if (this.flagOfRule8_)
					if (this.oldPassNumber != CoreGameManager.current.teamA.teamStatisticData.passNumber)
					{
						this.oldPassNumber = CoreGameManager.current.teamA.teamStatisticData.passNumber;
						this.loadStarLimitInfo();
					}

				if (this.flagOfRule9_)
					if (this.oldPassSuccessRate !=
					    CoreGameManager.current.teamA.teamStatisticData.passSuccessRate)
					{
						this.oldPassSuccessRate = CoreGameManager.current.teamA.teamStatisticData.passSuccessRate;
						// A negative rate is stored as 0 before evaluation, so the label never
						// shows a negative percentage.
						if (this.oldPassSuccessRate < 0f)
							this.oldPassSuccessRate = 0f;
						this.loadStarLimitInfo();
					}

				if (this.flagOfRule10_)
					if (this.oldRuleBreakNumber !=
					    CoreGameManager.current.teamA.teamStatisticData.ruleBreakNumber)
					{
						this.oldRuleBreakNumber = CoreGameManager.current.teamA.teamStatisticData.ruleBreakNumber;
						this.loadStarLimitInfo();
					}

				if (this.flagOfRule11_)
					if (this.oldShootNumber != CoreGameManager.current.teamA.teamStatisticData.shootNumber)
					{
						this.oldShootNumber = CoreGameManager.current.teamA.teamStatisticData.shootNumber;
						this.loadStarLimitInfo();
					}

				// Requires starFx_ to hold at least three entries. Once all three stars are lit,
				// the skip button is shown. It is hidden again while a shoot or breakthrough
				// camera is about to play.
				if (this.starFx_[0].activeSelf && this.starFx_[1].activeSelf && this.starFx_[2].activeSelf)
				{
					if (CoreGameManager.currentMatchType == MatchType.Guide ||
					    CoreGameManager.currentMatchType == MatchType.Carrer ||
					    CoreGameManager.currentMatchType == MatchType.EliteCarrer ||
					    CoreGameManager.currentMatchType == MatchType.YoungCup)
						if (CoreGameManager.current.willShowShootCamera ||
						    CoreGameManager.current.willShowBreakthrowCamera)
						{
							if (this.conditionSkipButton_ != null &&
							    this.conditionSkipButton_.gameObject.activeSelf)
								this.conditionSkipButton_.gameObject.SetActive(false);
						}
						else if (this.conditionSkipButton_ != null &&
						         !this.conditionSkipButton_.gameObject.activeSelf)
						{
							this.conditionSkipButton_.gameObject.SetActive(true);
							// Moves the button to the end of its parent's children so it draws
							// above its siblings.
							this.conditionSkipButton_.transform.SetAsLastSibling();
						}

					this.flagOfConditionSkip_ = false;
				}
				else
				{
					// Hides the skip button again if a star has gone out since it was shown.
					if ((CoreGameManager.currentMatchType == MatchType.Guide ||
					     CoreGameManager.currentMatchType == MatchType.Carrer ||
					     CoreGameManager.currentMatchType == MatchType.EliteCarrer ||
					     CoreGameManager.currentMatchType == MatchType.YoungCup) &&
					    this.conditionSkipButton_ != null && this.conditionSkipButton_.gameObject.activeSelf)
						this.conditionSkipButton_.gameObject.SetActive(false);
				}
			}
			else if (CoreGameManager.currentMatchType != MatchType.GoldenAwards &&
			         CoreGameManager.currentMatchType != MatchType.GuildBattle &&
			         CoreGameManager.currentMatchType != MatchType.CupRacePreliminary &&
			         CoreGameManager.currentMatchType != MatchType.CupRaceRound &&
			         CoreGameManager.currentMatchType != MatchType.GuildCupRacePreliminary &&
			         CoreGameManager.currentMatchType != MatchType.GuildCupRaceRound &&
			         CoreGameManager.currentMatchType != MatchType.GuildWorldBoss &&
			         this.conditionSkipButton_ != null)
			{
				// A lead of three or more shows the button, and less than three hides it. For
				// example, 4–1 shows it and 3–1 hides it.
				if (CoreGameManager.current.teamA.score - CoreGameManager.current.teamB.score > 2 &&
				    !this.conditionSkipButton_.gameObject.activeSelf)
				{
					this.conditionSkipButton_.gameObject.SetActive(true);
					this.conditionSkipButton_.transform.SetAsLastSibling();
				}
				else if (CoreGameManager.current.teamA.score - CoreGameManager.current.teamB.score < 3 &&
				         this.conditionSkipButton_.gameObject.activeSelf)
				{
					this.conditionSkipButton_.gameObject.SetActive(false);
				}
			}
		}
	}

	public void loadStarLimitInfo()
	{
		// After a timeout, conditions are no longer re-evaluated, so stars and labels keep their
		// last state.
		if (CoreGameManager.current.matchState == MatchState.Timeout)
			return;
		// Each branch reads the three condition strings of the stage entity whose id is stored in
		// the delivery wrapper for that match type. Condition 1 maps to text and effect slot 0,
		// and so on.
		if (CoreGameManager.currentMatchType == MatchType.Carrer)
		{
			CareerSmall careerSmall = CCEntityFactory.create<CareerSmall>(GM.current.getDelivery<CareerMatchInputWrapper>().careerSmallId);
			this.setStarInfo(careerSmall.starCondition1.Split(new char[]{','}), this.starConditionsText_[0], this.starFx_[0]);
			this.setStarInfo(careerSmall.starCondition2.Split(new char[]{','}), this.starConditionsText_[1], this.starFx_[1]);
			this.setStarInfo(careerSmall.starCondition3.Split(new char[]{','}), this.starConditionsText_[2], this.starFx_[2]);
			return;
		}
		if (CoreGameManager.currentMatchType == MatchType.EliteCarrer)
		{
			EliteCareerSmall eliteCareerSmall = CCEntityFactory.create<EliteCareerSmall>(GM.current.getDelivery<EliteCareerMatchInputWrapper>().careerSmallId);
			this.setStarInfo(eliteCareerSmall.starCondition1.Split(new char[]{','}), this.starConditionsText_[0], this.starFx_[0]);
			this.setStarInfo(eliteCareerSmall.starCondition2.Split(new char[]{','}), this.starConditionsText_[1], this.starFx_[1]);
			this.setStarInfo(eliteCareerSmall.starCondition3.Split(new char[]{','}), this.starConditionsText_[2], this.starFx_[2]);
			return;
		}
		if (CoreGameManager.currentMatchType == MatchType.YoungCup)
		{
			CupMatchSmall cupMatchSmall = CCEntityFactory.create<CupMatchSmall>(GM.current.getDelivery<YoungCupMatchWrapper>().careerSmallId);
			this.setStarInfo(cupMatchSmall.starCondition1.Split(new char[]{','}), this.starConditionsText_[0], this.starFx_[0]);
			this.setStarInfo(cupMatchSmall.starCondition2.Split(new char[]{','}), this.starConditionsText_[1], this.starFx_[1]);
			this.setStarInfo(cupMatchSmall.starCondition3.Split(new char[]{','}), this.starConditionsText_[2], this.starFx_[2]);
			return;
		}
		// Guide matches show conditions only for a new club, using a fixed entity id. Otherwise
		// nothing is set up, so no rule flags get set and Update polls nothing.
		if (CoreGameManager.currentMatchType == MatchType.Guide &&
		    GM.current.playerClub.isNewClub())
		{
			CupMatchSmall cupMatchSmall2 = CCEntityFactory.create<CupMatchSmall>(999);
			this.setStarInfo(cupMatchSmall2.starCondition1.Split(new char[]{','}), this.starConditionsText_[0], this.starFx_[0]);
			this.setStarInfo(cupMatchSmall2.starCondition2.Split(new char[]{','}), this.starConditionsText_[1], this.starFx_[1]);
			this.setStarInfo(cupMatchSmall2.starCondition3.Split(new char[]{','}), this.starConditionsText_[2], this.starFx_[2]);
		}
	}

	/// <summary>
	/// Evaluates one goal and writes its label. When a goal becomes met, its effect is switched on
	/// and youngStars is incremented only the first time that effect is lit, so a goal met again does not
	/// count twice. When a goal becomes unmet, the effect is switched off but the tally is not
	/// reduced.
	/// </summary>
	private void setStarInfo(string[] condition, Text starText, GameObject starFx)
	{
		// condition[0] is the rule id and also keys the label text. condition[1], used by rules 3
		// to 11, is the target. For example, "4,3" with team A on 2 goals leaves the star off and
		// shows the label followed by "(2/3)".
		string matchMemo = CCEntityFactory.create<CareerSmallStarType>(int.Parse(condition[0])).matchMemo;
		int ruleId = int.Parse(condition[0]);
		switch (ruleId)
		{
		case 1:
			this.flagOfRule1_ = true;
			// Rule 1 is met while team A's snapshot score is strictly ahead of team B's snapshot
			// score.
			if (this.oldTeamAScore - this.oldTeamBScore > 0)
			{
				if (!starFx.gameObject.activeSelf)
				{
					if (this.countedStarFx_.Add(starFx))
						GM.current.playerClub.youngStars++;
					starFx.gameObject.SetActive(true);
				}
			}
			else
			{
				starFx.gameObject.SetActive(false);
				this.flagOfConditionSkip_ = true;
			}
			starText.text = matchMemo;
			return;
		case 2:
			this.flagOfRule2_ = true;
			// Rule 2 is met while team B has not scored. This is the only rule that reads a live
			// score rather than a snapshot.
			if (CoreGameManager.current.teamB.score > 0)
			{
				starFx.gameObject.SetActive(false);
				this.flagOfConditionSkip_ = true;
			}
			else
			{
				if (!starFx.gameObject.activeSelf)
				{
					starFx.gameObject.SetActive(true);
					if (this.countedStarFx_.Add(starFx))
						GM.current.playerClub.youngStars++;
				}
			}
			starText.text = matchMemo;
			return;
		case 3:
			this.flagOfRule3_ = true;
			if (this.oldShootInGoalAreaNumber >= int.Parse(condition[1]))
			{
				if (!starFx.gameObject.activeSelf)
				{
					starFx.gameObject.SetActive(true);
					if (this.countedStarFx_.Add(starFx))
						GM.current.playerClub.youngStars++;
				}
			}
			else
			{
				starFx.gameObject.SetActive(false);
				this.flagOfConditionSkip_ = true;
			}
			starText.text = matchMemo + string.Format("({0}/{1})", this.oldShootInGoalAreaNumber, int.Parse(condition[1]));
			return;
		case 4:
			this.flagOfRule4_ = true;
			if (this.oldTeamAScore >= int.Parse(condition[1]))
			{
				if (!starFx.gameObject.activeSelf)
				{
					starFx.gameObject.SetActive(true);
					if (this.countedStarFx_.Add(starFx))
						GM.current.playerClub.youngStars++;
				}
			}
			else
			{
				starFx.gameObject.SetActive(false);
				this.flagOfConditionSkip_ = true;
			}
			starText.text = matchMemo + string.Format("({0}/{1})", this.oldTeamAScore, int.Parse(condition[1]));
			return;
		case 5:
			this.flagOfRule5_ = true;
			// The lead can be negative. For example, snapshots 1–3 with target 2 give -2, so the
			// star stays off and the label shows "(-2/2)".
			int goalLead = this.oldTeamAScore - this.oldTeamBScore;
			if (goalLead >= int.Parse(condition[1]))
			{
				if (!starFx.gameObject.activeSelf)
				{
					starFx.gameObject.SetActive(true);
					if (this.countedStarFx_.Add(starFx))
						GM.current.playerClub.youngStars++;
				}
			}
			else
			{
				starFx.gameObject.SetActive(false);
				this.flagOfConditionSkip_ = true;
			}
			starText.text = matchMemo + string.Format("({0}/{1})", goalLead, int.Parse(condition[1]));
			return;
		case 6:
			this.flagOfRule6_ = true;
			// ballRate is a fraction and the target is a whole percent, so the rate is scaled by
			// 100. For example, 0.6 against target 55 gives 60 ≥ 55, so the star is lit and the
			// label shows "(60%/55%)".
			if (this.oldBallRate * 100f >= (float)int.Parse(condition[1]))
			{
				if (!starFx.gameObject.activeSelf)
				{
					starFx.gameObject.SetActive(true);
					if (this.countedStarFx_.Add(starFx))
						GM.current.playerClub.youngStars++;
				}
			}
			else
			{
				starFx.gameObject.SetActive(false);
				this.flagOfConditionSkip_ = true;
			}
			starText.text = matchMemo + string.Format("({0:f0}%/", this.oldBallRate * 100f) + string.Format("{0}%)", int.Parse(condition[1]));
			return;
		case 7:
			this.flagOfRule7_ = true;
			if (this.oldInterceptNumber >= int.Parse(condition[1]))
			{
				if (!starFx.gameObject.activeSelf)
				{
					starFx.gameObject.SetActive(true);
					if (this.countedStarFx_.Add(starFx))
						GM.current.playerClub.youngStars++;
				}
			}
			else
			{
				starFx.gameObject.SetActive(false);
				this.flagOfConditionSkip_ = true;
			}
			starText.text = matchMemo + string.Format("({0}/{1})", this.oldInterceptNumber, int.Parse(condition[1]));
			return;
		case 8:
			this.flagOfRule8_ = true;
			if (this.oldPassNumber >= int.Parse(condition[1]))
			{
				if (!starFx.gameObject.activeSelf)
				{
					starFx.gameObject.SetActive(true);
					if (this.countedStarFx_.Add(starFx))
						GM.current.playerClub.youngStars++;
				}
			}
			else
			{
				starFx.gameObject.SetActive(false);
				this.flagOfConditionSkip_ = true;
			}
			starText.text = matchMemo + string.Format("({0}/{1})", this.oldPassNumber, int.Parse(condition[1]));
			return;
		case 9:
			this.flagOfRule9_ = true;
			// Uses the same scaling as rule 6. The rate was clamped to 0 or above in Update.
			if (this.oldPassSuccessRate * 100f >= (float)int.Parse(condition[1]))
			{
				if (!starFx.gameObject.activeSelf)
				{
					starFx.gameObject.SetActive(true);
					if (this.countedStarFx_.Add(starFx))
						GM.current.playerClub.youngStars++;
				}
			}
			else
			{
				starFx.gameObject.SetActive(false);
				this.flagOfConditionSkip_ = true;
			}
			starText.text = matchMemo + string.Format("({0:f0}%/", this.oldPassSuccessRate * 100f) + string.Format("{0}%)", int.Parse(condition[1]));
			return;
		case 10:
			this.flagOfRule10_ = true;
			// Rule 10 is an upper limit. It is met while fouls are at or below the target, so it
			// starts lit at zero fouls and goes out once the limit is passed.
			if (this.oldRuleBreakNumber <= int.Parse(condition[1]))
			{
				if (!starFx.gameObject.activeSelf)
				{
					starFx.gameObject.SetActive(true);
					if (this.countedStarFx_.Add(starFx))
						GM.current.playerClub.youngStars++;
				}
			}
			else
			{
				starFx.gameObject.SetActive(false);
				this.flagOfConditionSkip_ = true;
			}
			starText.text = matchMemo + string.Format("({0}/{1})", this.oldRuleBreakNumber, int.Parse(condition[1]));
			return;
		case 11:
			this.flagOfRule11_ = true;
			if (this.oldShootNumber >= int.Parse(condition[1]))
			{
				if (!starFx.gameObject.activeSelf)
				{
					starFx.gameObject.SetActive(true);
					if (this.countedStarFx_.Add(starFx))
						GM.current.playerClub.youngStars++;
				}
			}
			else
			{
				starFx.gameObject.SetActive(false);
				this.flagOfConditionSkip_ = true;
			}
			starText.text = matchMemo + string.Format("({0}/{1})", this.oldShootNumber, int.Parse(condition[1]));
			return;
		// An unknown rule id does nothing: no flag is set, the effect is unchanged and the label
		// is left as it was.
		default:
			return;
		}
	}

	public void show()
	{
		// The guard stops a second press from replaying the sound and restarting the slide.
		if (this.isShow_)
			return;
		CMM.current.playSoundEffect("Audio/hitButton");
		// Stops a hide slide that may still be running, so the two moves don't fight. The buttons
		// swap at once here, but in hide they swap only when the slide ends.
		TransformExtend.stopAllAction(base.transform);
		this.hideButton_.transform.gameObject.SetActive(true);
		this.showButton_.transform.gameObject.SetActive(false);
		this.isShow_ = true;
		TransformExtend.runAction(base.transform, new CCEaseExponentialOut(new CCMoveToAP(this.endPos, 0.5f)));
	}

	public void hide()
	{
		if (!this.isShow_)
			return;
		CMM.current.playSoundEffect("Audio/hitButton");
		this.isShow_ = false;
		// The buttons swap in a callback after the 0.5 second move, so the show button appears
		// only once the panel has reached startPos.
		TransformExtend.runAction(base.transform, new CCSequence(new CCFiniteTimeAction[]
		{
			new CCEaseExponentialOut(new CCMoveToAP(this.startPos, 0.5f)),
			new CCCallFunc((CCVoidFunc)delegate
			{
				this.hideButton_.transform.gameObject.SetActive(false);
				this.showButton_.transform.gameObject.SetActive(true);
			})
		}));
	}

	private void notCareerHide()
	{
		// Sets the local position, not the anchored one, and leaves no button to bring the panel
		// back.
		base.transform.localPosition = this.hidePos;
		this.hideButton_.transform.gameObject.SetActive(false);
		this.showButton_.transform.gameObject.SetActive(false);
	}
}
