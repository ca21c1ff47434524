/*
 * Displays the local side's match points and animates changes to them. Start waits for team A to
 * exist, then caches team A's points, or team B's when pvpState is "runasclient", and finds the
 * child Text and icons. Once the text is found, each Update advances the automatic point timer for
 * both teams. It then steps the cached value toward the team's points, with a floating "+N" and a
 * scale pulse. It also shows an effect while team A's first baller has addPointSpeedPer above
 * zero. Public methods let other components set the skill pulse count, run the fly-in icon effect
 * and show or hide the display.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class GamePoint : MonoBehaviour
{
	private Text text_;

	private IconFX iconFX_;

	private GamePointIcon icon_;

	private int cachePoints_;

	public GamePointIcon icon2_;

	private bool isUseSkill_;

	private int playNumber_;

	[SerializeField]
	private Image progress_;

	[SerializeField]
	protected GameObject addFx_;

	[SerializeField]
	protected GameObject junlintianxiaFx_;

	/// <summary>
	/// Stays false until the first pulse, so the add effect is not restarted on the very first
	/// change.
	/// </summary>
	private bool notFirstLoad;

	/// <summary>
	/// The running floating-text coroutine is kept so that a newer gain can stop it before starting
	/// another.
	/// </summary>
	private IEnumerator floatingTextAnimation_;

	private Vector3 resetPos_;

	/// <summary>
	/// Time gathered toward the next automatic point, measured in the same units as
	/// configData.pointTime.
	/// </summary>
	private float pointTime_;

	private int tempPoint;

	private Transform rootTrans_;

	private NumberFlyFX numberFX_;

	/// <summary>
	/// Lets setResetPos reset the scale only the first time it is called.
	/// </summary>
	private bool b_isResetPos;

	private IEnumerator Start()
	{
		// Waits until team A exists; a match that starts at zero points is initialised as well.
		while (CoreGameManager.current.teamA == null)
		{
			yield return new WaitForEndOfFrame();
		}
		addFx_.gameObject.SetActive(false);

		// As client, the local player's points are team B's, so the cache follows that team.
		if (GM.current.playerClub.pvpState != "runasclient")
		{
			cachePoints_ = CoreGameManager.current.teamA.data.points;
		}
		else
		{
			cachePoints_ = CoreGameManager.current.teamB.data.points;
		}
		text_ = GetComponentInChildren<Text>();
		text_.text = cachePoints_.ToString();
		icon_ = GetComponentInChildren<GamePointIcon>();
		icon2_ = icon_.transform.GetChild(0).GetComponent<GamePointIcon>();
		iconFX_ = this.GetAnyComponent<IconFX>();
		iconFX_.gameObject.SetActive(false);
		isUseSkill_ = false;
	}

	private void autoAddPointByTime()
	{
		if (CoreGameManager.current.matchState != MatchState.Normal)
		{
			return;
		}
		// The fill is set before this frame's time is added, so the bar shows the progress from
		// the start of the frame.
		progress_.fillAmount = pointTime_ / GM.current.configData.pointTime;
		pointTime_ += Time.deltaTime * CoreGameManager.current.animSpeedMultiplier;
		// A tick happens only once the timer is strictly past the period. Subtracting the period,
		// rather than zeroing the timer, keeps the overflow for the next tick.
		if (!(pointTime_ > GM.current.configData.pointTime))
		{
			return;
		}
		pointTime_ -= GM.current.configData.pointTime;
		// Example: an addPointSpeedPer of 50 gives floor(1.5) = 1, so the bonus adds nothing until
		// 100, where it gives 2.
		CoreGameManager.current.teamA.addTeamPoint(Mathf.FloorToInt(1f * (1f + CoreGameManager.current.teamA.ballers[0].data.addPointSpeedPer / 100f)));
		// In these match types, team B gains a flat 2 directly instead of going through
		// addTeamPoint with its own bonus.
		if (CoreGameManager.currentMatchType == MatchType.Carrer || CoreGameManager.currentMatchType == MatchType.EliteCarrer || CoreGameManager.currentMatchType == MatchType.GoldenAwards || CoreGameManager.currentMatchType == MatchType.Topspeed)
		{
			CoreGameManager.current.teamB.data.points += 2;
			return;
		}
		CoreGameManager.current.teamB.addTeamPoint(Mathf.FloorToInt(1f * (1f + CoreGameManager.current.teamB.ballers[0].data.addPointSpeedPer / 100f)));
	}

	private void Update()
	{
		if (null == text_)
		{
			return;
		}
		autoAddPointByTime();
		updateValue(GM.current.deltaTime);
		checkJunLinTianXia();
	}

	private void checkJunLinTianXia()
	{
		if (CoreGameManager.current.teamA != null && CoreGameManager.current.teamA.ballers[0].data.addPointSpeedPer > 0f)
		{
			if (null != junlintianxiaFx_ && !junlintianxiaFx_.gameObject.activeSelf)
			{
				junlintianxiaFx_.gameObject.SetActive(true);
			}
		}
		else if (null != junlintianxiaFx_ && junlintianxiaFx_.gameObject.activeSelf)
		{
			junlintianxiaFx_.gameObject.SetActive(false);
		}
	}

	private void updateValue(float deltaTime)
	{
		// While a scale pulse is still running, syncing waits, so each change gets its own pulse.
		if (transform.numberOfRunningActions() > 0)
		{
			return;
		}
		if (GM.current.playerClub.pvpState != "runasclient")
		{
			if (CoreGameManager.current.teamA.data.points == cachePoints_)
			{
				return;
			}
			if (CoreGameManager.current.teamA.data.points > cachePoints_)
			{
				// On the host side the whole gain shows at once as one floating text; for example,
				// going from 5 to 8 shows "+3".
				tempPoint = CoreGameManager.current.teamA.data.points - cachePoints_;
				cachePoints_ = CoreGameManager.current.teamA.data.points;
				if (floatingTextAnimation_ != null)
				{
					StopCoroutine(floatingTextAnimation_);
				}
				floatingTextAnimation_ = floatingTextAnimation(tempPoint, "+");
				StartCoroutine(floatingTextAnimation_);
			}
			else if (CoreGameManager.current.teamA.data.points < cachePoints_)
			{
				// Drops are taken at once, with no floating text.
				cachePoints_ = CoreGameManager.current.teamA.data.points;
			}
		}
		else
		{
			if (CoreGameManager.current.teamB.data.points == cachePoints_)
			{
				return;
			}
			if (CoreGameManager.current.teamB.data.points > cachePoints_)
			{
				// The client side counts up by one per pulse, so a gain of 3 takes three separate
				// pulses.
				cachePoints_++;
			}
			else if (CoreGameManager.current.teamB.data.points < cachePoints_)
			{
				cachePoints_ = CoreGameManager.current.teamB.data.points;
			}
		}

		text_.text = cachePoints_.ToString();
		// While a skill is active, each change uses the larger 1.5 pulse and spends one of
		// playNumber_. Once those are spent, the regular pulse takes over and isUseSkill_ is
		// cleared. In AutoPlay neither pulse plays.
		if (isUseSkill_ && playNumber_ > 0)
		{
			if (CoreGameManager.current.playMode != PlayMode.AutoPlay)
			{
				playNumber_--;
				if (notFirstLoad)
				{
					addFx_.gameObject.SetActive(false);
					// Turning the object off and then on restarts the effect so that its
					// activation plays again.
					addFx_.gameObject.SetActive(true);
				}
				notFirstLoad = true;
				// While these actions run, updateValue returns at the top, which holds back the
				// next sync.
				transform.runActions(new CCScaleTo(1.5f, 0.1f), new CCScaleTo(1f, 0.05f));
			}
		}
		else if (CoreGameManager.current.playMode != PlayMode.AutoPlay)
		{
			if (isUseSkill_)
			{
				isUseSkill_ = false;
			}
			if (notFirstLoad)
			{
				addFx_.gameObject.SetActive(false);
				addFx_.gameObject.SetActive(true);
			}
			notFirstLoad = true;
			transform.runActions(new CCScaleTo(1.1f, 0.1f), new CCScaleTo(1f, 0.05f));
		}
	}

	/// <summary>
	/// One NumberFlyFX is created under this RectTransform on first use and reused after that. Each
	/// call moves it 40 units up, sets its text and restarts its action.
	/// </summary>
	public IEnumerator floatingTextAnimation(int amount, string operators = "-", float waitTime = 0.5f)
	{
		if (rootTrans_ == null)
		{
			rootTrans_ = transform.GetComponent<RectTransform>();
		}
		string changeText = operators + amount.ToString();
		if (numberFX_ == null)
		{
			numberFX_ = CMM.current.ui.show<NumberFlyFX>(rootTrans_);
		}
		numberFX_.transform.SetParent(rootTrans_, worldPositionStays: false);
		numberFX_.transform.localPosition = new Vector3(0f, 40f, 0f);
		numberFX_.gameObject.SetActive(true);
		numberFX_.text = changeText;
		numberFX_.transform.stopAllAction();
		numberFX_.runAction();
		yield return new WaitForEndOfFrame();
	}

	public void runPointAddFX(Vector3 fromWorldPos, int pointChangedCount, float flyIngDurtion)
	{
		StartCoroutine(realRunPointAddFX(fromWorldPos, pointChangedCount, flyIngDurtion));
	}

	private IEnumerator realRunPointAddFX(Vector3 fromWorldPos, int pointChangedCount, float flyIngDurtion)
	{
		iconFX_.gameObject.SetActive(value: true);
		// The world position goes to canvas space and then back to a world position relative to
		// iconFX_'s rect before the move starts.
		Vector3 fromPosition = CoreGameManager.current.convertToCanvasPosition(fromWorldPos);
		fromPosition = CMM.current.ui.getWoldPosFromScreen(fromPosition, iconFX_.rectTrans);
		Vector3 toPosition = icon_.rectTrans.anchoredPosition;
		iconFX_.rectTrans.position = fromPosition;
		CCFiniteTimeAction action = new CCMoveTo(toPosition, flyIngDurtion);
		iconFX_.transform.runAction(action);
		// The icon is hidden after the same time that the move was given.
		yield return new WaitForSeconds(flyIngDurtion);
		iconFX_.gameObject.SetActive(value: false);
	}

	public RectTransform getIconTran()
	{
		return icon2_.rectTrans;
	}

	public void setIsUseSkill(bool value)
	{
		isUseSkill_ = value;
	}

	/// <summary>
	/// Number of skill-size pulses to play, used only while setIsUseSkill has set the flag.
	/// </summary>
	public void setPlayNumber(int value)
	{
		playNumber_ = value;
	}

	public void setResetPos()
	{
		if (!b_isResetPos)
		{
			transform.localScale = new Vector3(1f, 1f, 1f);
			b_isResetPos = true;
		}
	}

	public void OnShow()
	{
		transform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Hides the display by scaling it to zero; OnShow brings back unit scale.
	/// </summary>
	public void OnClose()
	{
		transform.localScale = Vector3.zero;
	}
}
