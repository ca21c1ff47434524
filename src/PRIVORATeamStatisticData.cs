/*
 * Drives the team statistics panel for the player's side. In career-style matches (Guide, Carrer,
 * EliteCarrer, YoungCup) it stays on screen and can slide in and out. Outside those matches it is
 * parked off screen. Each frame Update keeps shot and pass counters no lower than what score and
 * successful passes imply. It calls loadStarLimitInfo only when a watched value changes, and it
 * decides whether the condition skip button is visible. show and hide share isShow_ and the two
 * positions captured in Start to animate the panel and swap which toggle button is visible.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// PRIVORA Team statistic
/// </summary>
public class PRIVORATeamStatisticData : MonoBehaviour {
	[SerializeField]
	protected Image[] starConditionsImg_;
	[SerializeField]
	protected Text[] starConditionsText_;
	[SerializeField]
	protected GameObject[] starFx_;
	[SerializeField]
	protected Button hideButton_;
	[SerializeField]
	protected Button showButton_;
	[SerializeField]
	protected Button conditionSkipButton_;

	/// <summary>
	/// Starts true because the panel begins in its shown position; show and hide act only when this
	/// flag differs from the requested state.
	/// </summary>
	protected  bool isShow_ = true;

	/// <summary>
	/// Local position used to park the panel far off screen in non-career matches.
	/// </summary>
	Vector3 hidePos = new Vector3(-2000, -128, 0);
	/// <summary>
	/// Cached values from the last frame. Update compares the live statistics against these so
	/// loadStarLimitInfo runs once per change instead of every frame.
	/// </summary>
	int oldPassNumber = 0;
	float oldPassSuccessRate = 0;
	int oldShootNumber = 0;
	int oldShootInGoalAreaNumber = 0;
	int oldTeamAScore = 0;
	int oldTeamBScore = 0;
	float oldBallRate = 0;
	int oldInterceptNumber = 0;
	int oldRuleBreakNumber = 0;

	void Start () {
		// OnEnable runs before Start, so in a non-career match the panel has already been moved to
		// hidePos when this anchored position is read.
		endPos = (transform as RectTransform).anchoredPosition;
		// The hidden slide target is 313 units left of the shown position, so hide and show move
		// the panel horizontally only.
		startPos = endPos - new Vector3(313,0,0);
		DFCGM.current.PRIVORAPlayerClub.youngStars = 0;
		if (conditionSkipButton_ != null) {
			conditionSkipButton_.gameObject.SetActive(false);
		}
		// Parks the panel off-screen at hidePos unless the match is career-style.
		if (!(PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Guide || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Carrer || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.EliteCarrer || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup)) {
			notCareerHide();
		}
		// Loads once here when teamA exists, and again unconditionally after the buttons are wired
		// below.
		if (PRIVORACoreGameManager.current.teamA != null) {
			loadStarLimitInfo();
		}
		hideButton_.onClick.AddListener(hide);
		showButton_.onClick.AddListener(show);

		// Only the hide button is visible at first, matching isShow_ starting true.
		showButton_.transform.gameObject.SetActive(false);

		for (int i = 0, max = starConditionsImg_.Length; i < max; i++) {
			starConditionsImg_[i].color = Color.black;
		}
		loadStarLimitInfo();
    }

	void OnEnable(){
		// Career-style matches keep the panel active; every other match type hides it and both
		// toggle buttons through notCareerHide.
		if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Guide || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Carrer || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.EliteCarrer || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup) {
			gameObject.SetActive(true);
		}
		else{
			notCareerHide();
		}
	}
	/// <summary>
	/// Each flag gates one of the change watchers in Update; while a flag is false its watcher is
	/// skipped.
	/// </summary>
	bool flagOfRule1_;
	bool flagOfRule2_;
	bool flagOfRule3_;
	bool flagOfRule4_;
	bool flagOfRule5_;
	bool flagOfRule6_;
	bool flagOfRule7_;
	bool flagOfRule8_;
	bool flagOfRule9_;
	bool flagOfRule10_;
	bool flagOfRule11_;

	bool flagOfConditionSkip_ = true;
	void Update () {
		// Each goal also counts as a shot and as a shot in the goal area, so both counters are
		// raised to at least the score. For example, with a score of 3 and shootNumber 2,
		// shootNumber becomes 3.
		if (PRIVORACoreGameManager.current.teamB != null) {
			if (PRIVORACoreGameManager.current.teamB.score > PRIVORACoreGameManager.current.teamB.teamStatisticData.shootInGoalAreaNumber) {
				PRIVORACoreGameManager.current.teamB.teamStatisticData.shootInGoalAreaNumber = PRIVORACoreGameManager.current.teamB.score;
			}

			if (PRIVORACoreGameManager.current.teamB.score > PRIVORACoreGameManager.current.teamB.teamStatisticData.shootNumber) {
				PRIVORACoreGameManager.current.teamB.teamStatisticData.shootNumber = PRIVORACoreGameManager.current.teamB.score;
			}
		}
		if (PRIVORACoreGameManager.current.teamA != null) {
			if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Guide || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Carrer || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.EliteCarrer || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup) {

				// For teamA the same floor is applied, and the cached old value is updated at the
				// same time so the matching watcher below does not also fire for this lift.
				if (PRIVORACoreGameManager.current.teamA.score > PRIVORACoreGameManager.current.teamA.teamStatisticData.shootInGoalAreaNumber) {
					PRIVORACoreGameManager.current.teamA.teamStatisticData.shootInGoalAreaNumber = PRIVORACoreGameManager.current.teamA.score;
					oldShootInGoalAreaNumber = PRIVORACoreGameManager.current.teamA.teamStatisticData.shootInGoalAreaNumber;
				}

				if (PRIVORACoreGameManager.current.teamA.score > PRIVORACoreGameManager.current.teamA.teamStatisticData.shootNumber) {
					PRIVORACoreGameManager.current.teamA.teamStatisticData.shootNumber = PRIVORACoreGameManager.current.teamA.score;
					oldShootNumber = PRIVORACoreGameManager.current.teamA.teamStatisticData.shootNumber;
				}
				// Successful passes cannot exceed total passes, so passNumber is raised to
				// passSuccessNumber when it falls behind.
				if (PRIVORACoreGameManager.current.teamA.teamStatisticData.passSuccessNumber > PRIVORACoreGameManager.current.teamA.teamStatisticData.passNumber) {
					PRIVORACoreGameManager.current.teamA.teamStatisticData.passNumber = PRIVORACoreGameManager.current.teamA.teamStatisticData.passSuccessNumber;
					oldPassNumber = PRIVORACoreGameManager.current.teamA.teamStatisticData.passNumber;
				}

				// Each watcher below follows one pattern: compare the cached value with the live
				// one, store the new value, then call loadStarLimitInfo.
				if (flagOfRule1_) {
					if (oldTeamBScore != PRIVORACoreGameManager.current.teamB.score || oldTeamAScore != PRIVORACoreGameManager.current.teamA.score) {
						oldTeamBScore = PRIVORACoreGameManager.current.teamB.score;
						oldTeamAScore = PRIVORACoreGameManager.current.teamA.score;
						loadStarLimitInfo();
					}
				}
				if (flagOfRule2_) {
					if (oldTeamBScore != PRIVORACoreGameManager.current.teamB.score) {
						oldTeamBScore = PRIVORACoreGameManager.current.teamB.score;
						loadStarLimitInfo();
					}

				}
				if (flagOfRule3_) {
					if (oldShootInGoalAreaNumber != PRIVORACoreGameManager.current.teamA.teamStatisticData.shootInGoalAreaNumber) {
						oldShootInGoalAreaNumber = PRIVORACoreGameManager.current.teamA.teamStatisticData.shootInGoalAreaNumber;
						loadStarLimitInfo();
					}
				}
				if (flagOfRule4_) {
					if (oldTeamAScore != PRIVORACoreGameManager.current.teamA.score) {
						oldTeamAScore = PRIVORACoreGameManager.current.teamA.score;
						loadStarLimitInfo();
					}
				}
				if (flagOfRule5_) {
					if (oldTeamBScore != PRIVORACoreGameManager.current.teamB.score || oldTeamAScore != PRIVORACoreGameManager.current.teamA.score) {
						oldTeamBScore = PRIVORACoreGameManager.current.teamB.score;
						oldTeamAScore = PRIVORACoreGameManager.current.teamA.score;
						loadStarLimitInfo();
					}
				}
				if (flagOfRule6_) {
					// The possession rate is not tracked while the match is paused, so changes
					// during a pause are picked up on the first unpaused frame.
					if (oldBallRate != PRIVORACoreGameManager.current.teamA.teamStatisticData.ballRate && !PRIVORACoreGameManager.current.flagOfIsPause) {
						oldBallRate = PRIVORACoreGameManager.current.teamA.teamStatisticData.ballRate;
						loadStarLimitInfo();
					}
				}
				if (flagOfRule7_) {
					if (oldInterceptNumber != PRIVORACoreGameManager.current.teamA.teamStatisticData.interceptNumber) {
						oldInterceptNumber = PRIVORACoreGameManager.current.teamA.teamStatisticData.interceptNumber;
						loadStarLimitInfo();
					}
				}
				if (flagOfRule8_) {
					if (oldPassNumber != PRIVORACoreGameManager.current.teamA.teamStatisticData.passNumber) {
						oldPassNumber = PRIVORACoreGameManager.current.teamA.teamStatisticData.passNumber;
						loadStarLimitInfo();
					}
				}
				if (flagOfRule9_) {
					if (oldPassSuccessRate != PRIVORACoreGameManager.current.teamA.teamStatisticData.passSuccessRate) {
						oldPassSuccessRate = PRIVORACoreGameManager.current.teamA.teamStatisticData.passSuccessRate;
						// The cached rate is clamped so a negative live rate is stored as 0.
						if (oldPassSuccessRate < 0) {
							oldPassSuccessRate = 0;
						}
						loadStarLimitInfo();
					}
				}
				if (flagOfRule10_) {
					if (oldRuleBreakNumber != PRIVORACoreGameManager.current.teamA.teamStatisticData.ruleBreakNumber) {
						oldRuleBreakNumber = PRIVORACoreGameManager.current.teamA.teamStatisticData.ruleBreakNumber;
						loadStarLimitInfo();
					}
				}

				if (flagOfRule11_) {
					if (oldShootNumber != PRIVORACoreGameManager.current.teamA.teamStatisticData.shootNumber) {
						oldShootNumber = PRIVORACoreGameManager.current.teamA.teamStatisticData.shootNumber;
						loadStarLimitInfo();
					}
				}

				// When all three star effects are active, the skip button follows the camera
				// state. It is hidden while a shoot or breakthrough camera is pending and shown
				// otherwise. The activeSelf checks avoid calling SetActive every frame.
				if (starFx_[0].activeSelf && starFx_[1].activeSelf && starFx_[2].activeSelf) {
					if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Guide || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Carrer || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.EliteCarrer || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup) {
						if (PRIVORACoreGameManager.current.willShowShootCamera || PRIVORACoreGameManager.current.willShowBreakthrowCamera) {
							if (conditionSkipButton_ != null && conditionSkipButton_.gameObject.activeSelf) {
								conditionSkipButton_.gameObject.SetActive(false);
							}
						}
						else {
							if (conditionSkipButton_ != null && !conditionSkipButton_.gameObject.activeSelf) {
								conditionSkipButton_.gameObject.SetActive(true);
							}
						}
					}
					flagOfConditionSkip_ = false;
				} else {
					if ((PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Guide || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Carrer || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.EliteCarrer || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup) && conditionSkipButton_ != null && conditionSkipButton_.gameObject.activeSelf) {
						conditionSkipButton_.gameObject.SetActive(false);
					}
				}
			} else if(PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GoldenAwards && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.CupRacePreliminary && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.CupRaceRound && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GuildCupRacePreliminary && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GuildCupRaceRound && PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.GuildWorldBoss){
				if (conditionSkipButton_ != null) {
					if (PRIVORACoreGameManager.current.teamA.score - PRIVORACoreGameManager.current.teamB.score > 2 && !conditionSkipButton_.gameObject.activeSelf) {
						conditionSkipButton_.gameObject.SetActive(true);
					} else if (PRIVORACoreGameManager.current.teamA.score - PRIVORACoreGameManager.current.teamB.score < 3 && conditionSkipButton_.gameObject.activeSelf) {
						conditionSkipButton_.gameObject.SetActive(false);
					}
				}
			}
		}
	}
	/// <summary>
	/// Loads the star limit info.
	/// </summary>
	public void loadStarLimitInfo () {
		_ = PRIVORACoreGameManager.current.matchState;
	}
	protected Vector3 endPos;
	protected Vector3 startPos;

	/// <summary>
	/// Show this instance.
	/// </summary>
	public void show () {
		// stopAllAction comes first so an unfinished hide slide cannot later run its callback and
		// swap the buttons back. The buttons swap immediately here, before the 0.5 second ease-out
		// move to endPos.
		if (isShow_ == false) {
			CMM.current.playSoundEffect("Audio/hitButton");
			transform.stopAllAction ();
			hideButton_.transform.gameObject.SetActive (true);
			showButton_.transform.gameObject.SetActive (false);
			isShow_ = true;
			transform.runAction (new CCEaseExponentialOut(new CCMoveToAP(endPos, 0.5f)));
		}
	}
	/// <summary>
	/// Hide this instance.
	/// </summary>
	public void hide () {
		// isShow_ changes at once, but the button swap waits in a CCCallFunc until the slide to
		// startPos has finished.
		if (isShow_ == true) {
			CMM.current.playSoundEffect("Audio/hitButton");
			isShow_ = false;
			transform.runAction(new CCSequence(
				new CCFiniteTimeAction[] {
					new CCEaseExponentialOut(new CCMoveToAP(startPos, 0.5f)),
					new CCCallFunc(delegate() {
						hideButton_.transform.gameObject.SetActive (false);
						showButton_.transform.gameObject.SetActive (true);
				})
				}));
		
		}
	}

	/// <summary>
	/// Uses localPosition rather than anchoredPosition, and hides both toggle buttons so the parked
	/// panel cannot be brought back.
	/// </summary>
	private void notCareerHide() {
		transform.localPosition = hidePos;
		hideButton_.transform.gameObject.SetActive (false);
		showButton_.transform.gameObject.SetActive (false);
	}
}
