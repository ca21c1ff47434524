/*
 * Drives the on-screen match controls each frame. Update copies the current match state from
 * CoreGameManager.current into the snapshot fields, then decides for every button whether its
 * input is live (logicEnable, openEnable/closeEnable) and how visible it is through its
 * CanvasGroup alpha: 1 for full, 0.3 for dimmed, 0 for hidden. Update is a chain of blocks in a
 * fixed order, and later blocks overwrite what earlier ones set, so the kick-off, shot, corner and
 * goalkeeper locks near the end take precedence over the general attack and defense rules.
 * OnEnable arms the isInit_ guard and runs Update at once. The public train methods show, hide and
 * restore buttons and effects directly, and Update returns early in a train game, so it does not
 * rewrite those changes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class JoystickButtons : MonoBehaviour
{
	[SerializeField]
	private Image skillPoints_;

	[SerializeField]
	private Text skillPointsText_;

	[SerializeField]
	private Image skillAvatar_;

	[SerializeField]
	private GameObject skillFxGreen_;

	[SerializeField]
	private GameObject passFxGreen_;

	[SerializeField]
	private GameObject passShowFX_;

	[SerializeField]
	private JoystickButton skillButton_;

	[SerializeField]
	private JoystickButton buttonDefense_;

	[SerializeField]
	private JoystickButton buttonSteal_;

	[SerializeField]
	private JoystickButton buttonShoot_;

	/// <summary>
	/// Unlike the other buttons this is an EightDirection joystick: its input is switched with
	/// openEnable/closeEnable, and the code shows or hides its parent GameObject rather than the
	/// joystick itself.
	/// </summary>
	[SerializeField]
	private EightDirection buttonPass_;

	[SerializeField]
	private JoystickButton buttonSwitch_;

	[SerializeField]
	private Text buttonTextDefense_;

	[SerializeField]
	private Text buttonTextSteal_;

	[SerializeField]
	private Text buttonTextShoot_;

	[SerializeField]
	private Text buttonTextPass_;

	[SerializeField]
	private Text buttonTextSwitch_;

	/// <summary>
	/// Compared in Update against the selected baller's first skill name. Nothing in this class
	/// assigns it, so the skill label, avatar and points refresh runs on every frame in which the
	/// two names differ.
	/// </summary>
	[SerializeField]
	private string name = "";

	[SerializeField]
	private Text skillNameText_;

	/// <summary>
	/// Turning this Animator off freezes the button at whatever scale the animation had reached, so
	/// every place that disables it also resets localScale to (1,1,1).
	/// </summary>
	[SerializeField]
	private Animator skillButtonScale_;

	[SerializeField]
	private GameObject passEightDirectionImages_;

	[SerializeField]
	private GameObject countTime_;

	[SerializeField]
	private JoystickButton buttonTapPass_;

	[SerializeField]
	private Text buttonTextTapPass_;

	/// <summary>
	/// Alpha of the whole control panel: 0.3 in a non-normal game, 0.8 in normal play, and 1 under
	/// the kick-off, shot, corner and goalkeeper locks and for a selected goalkeeper.
	/// </summary>
	public CanvasGroup canvasGroup_;

	public CanvasGroup skillButtonCanvasGroup_;

	public CanvasGroup defenseButtonCanvasGroup_;

	public CanvasGroup stealButtonCanvasGroup_;

	public CanvasGroup shootButtonCanvasGroup_;

	public CanvasGroup passButtonCanvasGroup_;

	public CanvasGroup switchButtonCanvasGroup_;

	public CanvasGroup passEightDirectionImagesCanvasGroup_;

	public CanvasGroup tapPassButtonCanvasGroup_;

	/// <summary>
	/// Update does nothing past its snapshot step until this is true; only OnEnable sets it.
	/// </summary>
	[SerializeField]
	private bool isInit_ = false;

	/// <summary>
	/// Makes the guide step in Update open at most once, because nothing in this class sets it back
	/// to false.
	/// </summary>
	[SerializeField]
	private bool isShow = false;

	/// <summary>
	/// Last attacking team this component reacted to. When CoreGameManager's attacking team differs
	/// from it, Update runs its possession-change block once and then stores the new team here.
	/// </summary>
	[SerializeField]
	private Team currentTeam_;

	[SerializeField]
	private int ballerAvatarResId_;

	/// <summary>
	/// Minimum hp ratio for the tackle button. For example, hpValue 25 of hpMaxValue 100 gives
	/// 0.25, which is below 0.3, so the defense button stays dimmed and disabled.
	/// </summary>
	[SerializeField]
	private float hpLimit = 30f / 100f;

	/// <summary>
	/// These fields are refreshed at the top of every Update, so most checks in that frame read one
	/// consistent copy of the match state. Some conditions still read CoreGameManager.current
	/// directly.
	/// </summary>
	[SerializeField]
	private MatchState matchState_;

	[SerializeField]
	private Baller selectedBaller_;

	[SerializeField]
	private PlayMode playMode_;

	[SerializeField]
	private bool isShootStarting_ = false;

	[SerializeField]
	private bool isCornerKick_ = false;

	[SerializeField]
	private Baller lastHoldingBaller_;

	/// <summary>
	/// Set by showTrainGameDownPassCenterFX and never cleared in this class. While it is true,
	/// Update's skill-readiness logic can turn skillFxGreen_ on but never off, so only
	/// closeTrainGameDownPassCenterFX hides it.
	/// </summary>
	private bool isUseTrainGameDownPassCenter = false;

	/// <summary>
	/// Runs as a coroutine that ends at once, so it only calls beginStart once when the component
	/// first starts.
	/// </summary>
	private IEnumerator Start()
	{
		beginStart();
		yield break;
	}

	public void beginStart()
	{
		// Puts the skill button animation in its idle state: animator off, scale back to 1,
		// countdown hidden.
		skillButtonScale_.enabled = false;
		skillButtonScale_.transform.localScale = new Vector3(1f, 1f, 1f);
		countTime_.gameObject.SetActive(false);
	}

	private void OnEnable()
	{
		// Set before the direct Update call so the isInit_ guard does not skip it. currentTeam_
		// still holds its previous value during that call, so the team-change block runs there
		// whenever the attacking team has changed.
		isInit_ = true;
		Update();
		currentTeam_ = CoreGameManager.current.currentAttackingTeam;
	}

	public void trainClose()
	{
		// Hides every button and the countdown. Each reference is null-checked and only
		// deactivated if active, so calling this twice or with unset references does not throw.
		UnityEngine.Debug.Log("trainClose begin");
		if (buttonShoot_ != null && buttonShoot_.gameObject.activeSelf)
		{
			buttonShoot_.gameObject.SetActive(false);
		}
		if (buttonDefense_ != null && buttonDefense_.gameObject.activeSelf)
		{
			buttonDefense_.gameObject.SetActive(false);
		}
		if (buttonSwitch_ != null && buttonSwitch_.gameObject.activeSelf)
		{
			buttonSwitch_.gameObject.SetActive(false);
		}
		if (skillButton_ != null && skillButton_.gameObject.activeSelf)
		{
			skillButton_.gameObject.SetActive(false);
		}
		if (countTime_ != null && countTime_.gameObject.activeSelf)
		{
			countTime_.gameObject.SetActive(false);
		}
		if (buttonSteal_ != null && buttonSteal_.gameObject.activeSelf)
		{
			buttonSteal_.gameObject.SetActive(false);
		}
		// The pass joystick is hidden through its parent, which also holds the direction images.
		if (buttonPass_ != null && buttonPass_.transform.parent != null && buttonPass_.transform.parent.gameObject.activeSelf)
		{
			buttonPass_.transform.parent.gameObject.SetActive(false);
		}
		if (buttonTapPass_ != null && buttonTapPass_.gameObject.activeSelf)
		{
			buttonTapPass_.gameObject.SetActive(false);
		}
		UnityEngine.Debug.Log("trainClose end");
	}

	public void resumeTrainPass()
	{
		UnityEngine.Debug.Log("resumeTrainPass begin");
		// Shows only the pass joystick again, through its parent. Unlike trainClose, this assumes
		// buttonPass_ and its parent are set.
		if (!buttonPass_.transform.parent.gameObject.activeSelf)
		{
			buttonPass_.transform.parent.gameObject.gameObject.SetActive(true);
		}
		UnityEngine.Debug.Log("resumeTrainPass end");
	}

	/// <summary>
	/// Reactivates every button that trainClose hides, except the countdown, which stays off. It
	/// expects all button references to be set.
	/// </summary>
	public void resumeNormal()
	{
		if (!buttonShoot_.gameObject.activeSelf)
		{
			buttonShoot_.gameObject.SetActive(true);
		}
		if (!buttonDefense_.gameObject.activeSelf)
		{
			buttonDefense_.gameObject.SetActive(true);
		}
		if (!buttonSwitch_.gameObject.activeSelf)
		{
			buttonSwitch_.gameObject.SetActive(true);
		}
		if (!skillButton_.gameObject.activeSelf)
		{
			skillButton_.gameObject.SetActive(true);
		}
		if (!buttonSteal_.gameObject.activeSelf)
		{
			buttonSteal_.gameObject.SetActive(true);
		}
		if (!buttonPass_.transform.parent.gameObject.activeSelf)
		{
			buttonPass_.transform.parent.gameObject.gameObject.SetActive(true);
		}
		if (!buttonTapPass_.gameObject.activeSelf)
		{
			buttonTapPass_.gameObject.SetActive(true);
		}
	}

	public void showPassFX()
	{
		if (passShowFX_ != null)
		{
			// Deactivating first forces a fresh OnDisable/OnEnable on the effect object, even when
			// it is already showing.
			passShowFX_.SetActive(false);
			passShowFX_.SetActive(true);
		}
	}

	public void showTrainGameDownPassCenterFX()
	{
		if (skillFxGreen_ && !skillFxGreen_.activeSelf)
		{
			// The flag set here keeps Update from hiding this effect on frames where no skill is
			// ready.
			isUseTrainGameDownPassCenter = true;
			skillFxGreen_.gameObject.SetActive(true);
		}
	}

	public void closeTrainGameDownPassCenterFX()
	{
		// Hides the effect but leaves isUseTrainGameDownPassCenter set, so Update can still turn
		// it on but will not turn it off.
		if (skillFxGreen_ && skillFxGreen_.activeSelf)
		{
			skillFxGreen_.gameObject.SetActive(false);
		}
	}

	public void showTrainGameDownPassCenterPassFX()
	{
		// Update never touches passFxGreen_, so only this pair of methods controls it.
		if (passFxGreen_ && !passFxGreen_.activeSelf)
		{
			passFxGreen_.gameObject.SetActive(true);
		}
	}

	public void closeTrainGameDownPassCenterPassFX()
	{
		if (passFxGreen_ && passFxGreen_.activeSelf)
		{
			passFxGreen_.gameObject.SetActive(false);
		}
	}

	public bool isSkillButtonOK()
	{
		bool result = false;
		// A dimmed button (alpha 0.3) counts as not usable even when its logic flag is on.
		if (skillButton_.logicEnable && skillButtonCanvasGroup_.alpha >= 1f)
		{
			result = true;
		}
		return result;
	}

	public bool isShootButtonOK()
	{
		bool result = false;
		if (buttonShoot_.logicEnable && shootButtonCanvasGroup_.alpha >= 1f)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Forces the skill button usable. In a train game Update returns before touching buttons, so
	/// this holds. Otherwise the next Update recomputes both values.
	/// </summary>
	public void resumeZhangYuNingSkillButton()
	{
		skillButton_.logicEnable = true;
		skillButtonCanvasGroup_.alpha = 1f;
	}

	private void Update()
	{
		// The snapshot is taken before the init and train-game guards, so these fields stay
		// current even on frames that change no buttons.
		matchState_ = CoreGameManager.current.matchState;
		selectedBaller_ = CoreGameManager.current.selectedBaller;
		playMode_ = CoreGameManager.current.playMode;
		isShootStarting_ = CoreGameManager.current.football.shootStarting;
		isCornerKick_ = CoreGameManager.current.isCornerKick;
		lastHoldingBaller_ = CoreGameManager.current.lastHoldingBaller;
		if (!isInit_)
		{
			return;
		}
		// During a train game or a goal event the buttons keep whatever state they already have.
		if ((GM.current.playerClub != null && GM.current.playerClub.isTrainGame) || matchState_ == MatchState.EventGoal)
		{
			return;
		}
		// With a goalkeeper selected, shoot and skill are dimmed and disabled. Later blocks in
		// this frame may reassign the same flags.
		if (selectedBaller_ != null && selectedBaller_.positionType == CardPostionMini.GK)
		{
			canvasGroup_.alpha = 1f;
			buttonShoot_.logicEnable = false;
			shootButtonCanvasGroup_.alpha = 0.3f;
			skillButton_.logicEnable = false;
			skillButtonCanvasGroup_.alpha = 0.3f;
			if (playMode_ == PlayMode.HandPlay)
			{
				passButtonCanvasGroup_.alpha = 0.3f;
				buttonPass_.closeEnable();
				buttonTapPass_.transform.gameObject.SetActive(false);
				tapPassButtonCanvasGroup_.alpha = 0f;
				buttonTapPass_.logicEnable = false;
			}
			else if (playMode_ == PlayMode.HalfAutoPlay)
			{
				buttonSwitch_.logicEnable = false;
				passButtonCanvasGroup_.alpha = 0f;
				buttonPass_.closeEnable();
				passEightDirectionImagesCanvasGroup_.alpha = 0f;
				switchButtonCanvasGroup_.alpha = 0f;
				buttonPass_.transform.parent.gameObject.SetActive(false);
				buttonSwitch_.transform.parent.gameObject.SetActive(false);
				buttonTapPass_.transform.gameObject.SetActive(true);
				tapPassButtonCanvasGroup_.alpha = 1f;
				buttonTapPass_.logicEnable = true;
			}
		}
		// Half-auto play never uses the eight-way pass joystick or the switch button. The tap-pass
		// button replaces them, and this applies on every frame whether or not a goalkeeper is
		// selected.
		if (playMode_ == PlayMode.HalfAutoPlay)
		{
			buttonSwitch_.logicEnable = false;
			passButtonCanvasGroup_.alpha = 0f;
			buttonPass_.closeEnable();
			passEightDirectionImagesCanvasGroup_.alpha = 0f;
			switchButtonCanvasGroup_.alpha = 0f;
			buttonPass_.transform.parent.gameObject.SetActive(false);
			buttonSwitch_.transform.parent.gameObject.SetActive(false);
			buttonTapPass_.transform.gameObject.SetActive(true);
			tapPassButtonCanvasGroup_.alpha = 1f;
			buttonTapPass_.logicEnable = true;
		}
		// Assumes the selected baller has at least one skill. Only the first skill is shown, and a
		// skill id of 0 hides the skill button entirely.
		if (selectedBaller_ != null && selectedBaller_.data.skills[0].name != name)
		{
			skillNameText_.text = selectedBaller_.data.skills[0].name;
			skillAvatar_.sprite = CMM.current.ui.createSprite<CardSkill>(selectedBaller_.data.skills[0].resId);
			skillPointsText_.text = selectedBaller_.data.activeSkillPoints.ToString();
			if (selectedBaller_.data.skills[0].id == 0)
			{
				if (skillButton_.gameObject.activeSelf)
				{
					skillButton_.gameObject.SetActive(false);
				}
			}
			else if (!skillButton_.gameObject.activeSelf)
			{
				skillButton_.gameObject.SetActive(true);
			}
		}
		// Runs once per change of possession. Both joysticks are reset first so a drag held by the
		// previous side does not carry over.
		if (!(currentTeam_ == CoreGameManager.current.currentAttackingTeam))
		{
			currentTeam_ = CoreGameManager.current.currentAttackingTeam;
			buttonPass_.GetComponent<EightDirection>().resetJoystickValue();
			buttonSwitch_.GetComponent<JoyStickChange>().resetJoystickValue();
			if (currentTeam_ == CoreGameManager.current.teamA)
			{
				if (selectedBaller_)
				{
					// Shoot is blocked when the baller is not in the attacking half, is stunned
					// (hardTime > 0), shooting is globally off, the shoot cooldown has not passed,
					// or the baller lacks the ball. For example, attackForward.z = 1 and position
					// z = -5 gives -5 ≤ 0, so shoot is blocked. With lastTapShootTime 10,
					// ShootCountDownTime 2 and Time.time 11.5, the gap of 1.5 is not above 2, so
					// it is also blocked.
					if (selectedBaller_.transform.position.z * selectedBaller_.team.attackForward.z <= 0f || selectedBaller_.hardTime > 0f || !CoreGameManager.current.canPressShoot || !(Time.time - CoreGameManager.current.selectedBaller.lastTapShootTime > CoreGameManager.current.ShootCountDownTime) || (!CoreGameManager.current.isCornerKick && CoreGameManager.current.possessingBaller != selectedBaller_) || (CoreGameManager.current.isCornerKick && CoreGameManager.current.lastHoldingBaller != selectedBaller_))
					{
						buttonShoot_.logicEnable = false;
						shootButtonCanvasGroup_.alpha = 0.3f;
					}
					else
					{
						buttonShoot_.logicEnable = true;
						shootButtonCanvasGroup_.alpha = 1f;
					}
				}
				else
				{
					// With no selected baller, shoot is left enabled at full alpha.
					buttonShoot_.logicEnable = true;
					shootButtonCanvasGroup_.alpha = 1f;
				}
				if (playMode_ == PlayMode.HandPlay)
				{
					// This reads CoreGameManager.current.selectedBaller directly, after its own
					// null check, like the guarded selectedBaller_ check just above.
					if (CoreGameManager.current.selectedBaller != null && CoreGameManager.current.selectedBaller.hardTime <= 0f && CoreGameManager.current.canPressShoot && CoreGameManager.current.canPressSkillShoot && ((!CoreGameManager.current.isCornerKick && CoreGameManager.current.possessingBaller == selectedBaller_) || (CoreGameManager.current.isCornerKick && CoreGameManager.current.lastHoldingBaller == selectedBaller_)))
					{
						passButtonCanvasGroup_.alpha = 1f;
						buttonPass_.openEnable();
						passEightDirectionImagesCanvasGroup_.alpha = 1f;
						buttonPass_.transform.parent.gameObject.SetActive(true);
						buttonTapPass_.transform.gameObject.SetActive(false);
						tapPassButtonCanvasGroup_.alpha = 0f;
						buttonTapPass_.logicEnable = false;
					}
					else
					{
						passButtonCanvasGroup_.alpha = 0.3f;
						buttonPass_.closeEnable();
						passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
						buttonPass_.transform.parent.gameObject.SetActive(true);
						buttonTapPass_.transform.gameObject.SetActive(true);
						tapPassButtonCanvasGroup_.alpha = 0.3f;
						buttonTapPass_.logicEnable = false;
					}
				}
				// The switch button is never live for the attacking side. In hand play it is only
				// dimmed, in other modes hidden.
				buttonSwitch_.logicEnable = false;
				if (playMode_ == PlayMode.HandPlay)
				{
					switchButtonCanvasGroup_.alpha = 0.3f;
				}
				else
				{
					switchButtonCanvasGroup_.alpha = 0f;
				}
				buttonTextPass_.text = l.localize("传 球");
				buttonSwitch_.transform.parent.gameObject.SetActive(false);
				buttonDefense_.logicEnable = false;
				defenseButtonCanvasGroup_.alpha = 0.3f;
				buttonSteal_.logicEnable = false;
				// logicAlpha is cleared together with the zero alpha whenever the steal button is
				// meant to be fully hidden.
				buttonSteal_.logicAlpha = false;
				stealButtonCanvasGroup_.alpha = 0f;
				buttonDefense_.gameObject.SetActive(false);
				buttonShoot_.gameObject.SetActive(true);
				buttonTextShoot_.text = l.localize("射 门");
				buttonShoot_.setState(JoyState.Shoot);
				buttonTextPass_.text = l.localize("传 球");
				buttonTapPass_.setState(JoyState.Pass);
			}
			else
			{
				// Defending side: switching players is only possible in hand play.
				if (playMode_ == PlayMode.HandPlay)
				{
					buttonSwitch_.logicEnable = true;
				}
				else
				{
					buttonSwitch_.logicEnable = false;
				}
				// The hpMaxValue check avoids dividing by zero. The tackle also needs no stun and
				// its own cooldown: with lastTapSideTackleTime 4, SideTackleCountDownTime 3 and
				// Time.time 6, the gap of 2 is not above 3, so the tackle stays disabled.
				if (selectedBaller_ != null && selectedBaller_.hpMaxValue != 0f)
				{
					if ((float)selectedBaller_.hpValue / selectedBaller_.hpMaxValue >= hpLimit && selectedBaller_.hardTime <= 0f && Time.time - selectedBaller_.lastTapSideTackleTime > CoreGameManager.current.SideTackleCountDownTime)
					{
						buttonDefense_.logicEnable = true;
						defenseButtonCanvasGroup_.alpha = 1f;
					}
					else
					{
						buttonDefense_.logicEnable = false;
						defenseButtonCanvasGroup_.alpha = 0.3f;
					}
				}
				else
				{
					buttonDefense_.logicEnable = false;
					defenseButtonCanvasGroup_.alpha = 0.3f;
				}
				buttonTapPass_.transform.gameObject.SetActive(false);
				tapPassButtonCanvasGroup_.alpha = 0f;
				buttonTapPass_.logicEnable = false;
				buttonShoot_.logicEnable = false;
				shootButtonCanvasGroup_.alpha = 0.3f;
				buttonPass_.transform.parent.gameObject.SetActive(false);
				buttonDefense_.gameObject.SetActive(true);
				buttonShoot_.gameObject.SetActive(false);
				buttonTextDefense_.text = l.localize("铲 球");
				buttonDefense_.setState(JoyState.Intercept);
				buttonTextSteal_.text = l.localize("抢 断");
				buttonSteal_.setState(JoyState.Steal);
				// Clears the shared joystick input and drag flag kept on CoreGameManager when play
				// turns to defense.
				CoreGameManager.current.useForJoystickValueX = 0f;
				CoreGameManager.current.useForJoystickValueY = 0f;
				CoreGameManager.current.isJoystickOnDrag = false;
				if (playMode_ == PlayMode.HandPlay)
				{
					switchButtonCanvasGroup_.alpha = 1f;
					passButtonCanvasGroup_.alpha = 0.3f;
					buttonPass_.closeEnable();
					passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
					buttonSwitch_.transform.parent.gameObject.SetActive(true);
					buttonTextSwitch_.text = l.localize("切 换");
					// The switch button's state is not reset while the player is still dragging
					// it.
					if (!CoreGameManager.current.isJoystickChangeOnDrag)
					{
						buttonSwitch_.setState(JoyState.ChangeBaller);
					}
					buttonTapPass_.transform.gameObject.SetActive(false);
					tapPassButtonCanvasGroup_.alpha = 0f;
					buttonTapPass_.logicEnable = false;
				}
				else if (playMode_ == PlayMode.HalfAutoPlay)
				{
					buttonTapPass_.transform.gameObject.SetActive(false);
					tapPassButtonCanvasGroup_.alpha = 0f;
					buttonTapPass_.logicEnable = false;
					switchButtonCanvasGroup_.alpha = 0f;
					passButtonCanvasGroup_.alpha = 0f;
					buttonPass_.closeEnable();
					passEightDirectionImagesCanvasGroup_.alpha = 0f;
				}
				else
				{
					switchButtonCanvasGroup_.alpha = 0f;
					passButtonCanvasGroup_.alpha = 0f;
					buttonPass_.closeEnable();
					passEightDirectionImagesCanvasGroup_.alpha = 0f;
				}
			}
		}
		// In a non-normal game (free kicks and line hand balls excepted) shoot, defense, steal,
		// switch, skill and tap pass are all switched off. The panel is dimmed, and the alphas
		// below only show which actions belong to each side. Only the hand-play pass joystick can
		// still be opened, and only for the baller with the ball.
		if (CoreGameManager.current.notNormalGame() && matchState_ != MatchState.FreeKick && matchState_ != MatchState.LineHandBall)
		{
			canvasGroup_.alpha = 0.3f;
			buttonShoot_.logicEnable = false;
			buttonDefense_.logicEnable = false;
			buttonSteal_.logicEnable = false;
			buttonSwitch_.logicEnable = false;
			skillButton_.logicEnable = false;
			buttonTapPass_.logicEnable = false;
			// During a corner kick possession is judged by lastHoldingBaller, otherwise by
			// possessingBaller.
			if (selectedBaller_ != null && selectedBaller_.team == CoreGameManager.current.currentAttackingTeam && ((!CoreGameManager.current.isCornerKick && CoreGameManager.current.possessingBaller == selectedBaller_) || (CoreGameManager.current.isCornerKick && CoreGameManager.current.lastHoldingBaller == selectedBaller_)))
			{
				if (playMode_ == PlayMode.HandPlay)
				{
					passButtonCanvasGroup_.alpha = 1f;
					buttonPass_.openEnable();
					passEightDirectionImagesCanvasGroup_.alpha = 1f;
					tapPassButtonCanvasGroup_.alpha = 0f;
					buttonTapPass_.logicEnable = false;
				}
				else if (playMode_ == PlayMode.HalfAutoPlay)
				{
					passButtonCanvasGroup_.alpha = 0f;
					buttonPass_.closeEnable();
					passEightDirectionImagesCanvasGroup_.alpha = 0f;
					tapPassButtonCanvasGroup_.alpha = 1f;
					buttonTapPass_.logicEnable = true;
				}
				shootButtonCanvasGroup_.alpha = 1f;
				switchButtonCanvasGroup_.alpha = 0f;
				defenseButtonCanvasGroup_.alpha = 0.3f;
				buttonSteal_.logicAlpha = false;
				stealButtonCanvasGroup_.alpha = 0f;
			}
			else if (selectedBaller_ != null && selectedBaller_.team == CoreGameManager.current.currentDefensingTeam)
			{
				if (playMode_ == PlayMode.HandPlay)
				{
					switchButtonCanvasGroup_.alpha = 1f;
				}
				else if (playMode_ == PlayMode.HalfAutoPlay)
				{
					switchButtonCanvasGroup_.alpha = 0f;
				}
				shootButtonCanvasGroup_.alpha = 0.3f;
				passButtonCanvasGroup_.alpha = 0f;
				buttonPass_.closeEnable();
				passEightDirectionImagesCanvasGroup_.alpha = 0f;
				defenseButtonCanvasGroup_.alpha = 1f;
				buttonSteal_.logicAlpha = true;
				stealButtonCanvasGroup_.alpha = 1f;
				tapPassButtonCanvasGroup_.alpha = 0f;
				buttonTapPass_.logicEnable = false;
			}
		}
		else
		{
			// Normal play. The branches below set the attack or defense layout, then the skill
			// button is evaluated after them.
			canvasGroup_.alpha = 0.8f;
			if (CoreGameManager.current.teamA == CoreGameManager.current.currentAttackingTeam)
			{
				buttonSwitch_.logicEnable = false;
				if (selectedBaller_)
				{
					// Unlike the check at 388, the non-corner case tests lastHoldingBaller too, which
					// a pass sets to its receiver, so the receiver can shoot a ball still in flight.
					// The shoot cooldown is tested as there. The check at 596 then separately
					// requires possessingBaller for pass.
					if (selectedBaller_.transform.position.z * selectedBaller_.team.attackForward.z <= 0f || selectedBaller_.hardTime > 0f || !CoreGameManager.current.canPressShoot || !(Time.time - CoreGameManager.current.selectedBaller.lastTapShootTime > CoreGameManager.current.ShootCountDownTime) || (!CoreGameManager.current.isCornerKick && CoreGameManager.current.lastHoldingBaller != selectedBaller_) || (CoreGameManager.current.isCornerKick && CoreGameManager.current.lastHoldingBaller != selectedBaller_))
					{
						buttonShoot_.logicEnable = false;
						shootButtonCanvasGroup_.alpha = 0.3f;
						if (playMode_ == PlayMode.HandPlay)
						{
							// Pass only needs shooting to be globally allowed and the ball at the
							// baller's feet. It ignores the half, stun and cooldown tests that
							// blocked shoot.
							if (!CoreGameManager.current.canPressShoot || CoreGameManager.current.possessingBaller != selectedBaller_)
							{
								passButtonCanvasGroup_.alpha = 0.3f;
								buttonPass_.closeEnable();
								passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
								tapPassButtonCanvasGroup_.alpha = 0f;
								buttonTapPass_.logicEnable = false;
							}
							else
							{
								passButtonCanvasGroup_.alpha = 1f;
								buttonPass_.openEnable();
								passEightDirectionImagesCanvasGroup_.alpha = 1f;
								tapPassButtonCanvasGroup_.alpha = 0f;
								buttonTapPass_.logicEnable = false;
							}
						}
						else if (playMode_ == PlayMode.HalfAutoPlay)
						{
							passButtonCanvasGroup_.alpha = 0f;
							buttonPass_.closeEnable();
							passEightDirectionImagesCanvasGroup_.alpha = 0f;
							tapPassButtonCanvasGroup_.alpha = 1f;
							buttonTapPass_.logicEnable = true;
						}
						switchButtonCanvasGroup_.alpha = 0f;
						defenseButtonCanvasGroup_.alpha = 0.3f;
						buttonSteal_.logicAlpha = false;
						stealButtonCanvasGroup_.alpha = 0f;
					}
					else
					{
						buttonShoot_.logicEnable = true;
						shootButtonCanvasGroup_.alpha = 1f;
						if (playMode_ == PlayMode.HandPlay)
						{
							passButtonCanvasGroup_.alpha = 1f;
							buttonPass_.openEnable();
							passEightDirectionImagesCanvasGroup_.alpha = 1f;
							tapPassButtonCanvasGroup_.alpha = 0f;
							buttonTapPass_.logicEnable = false;
						}
						else if (playMode_ == PlayMode.HalfAutoPlay)
						{
							passButtonCanvasGroup_.alpha = 0f;
							buttonPass_.closeEnable();
							passEightDirectionImagesCanvasGroup_.alpha = 0f;
							tapPassButtonCanvasGroup_.alpha = 1f;
							buttonTapPass_.logicEnable = true;
						}
						switchButtonCanvasGroup_.alpha = 0f;
						defenseButtonCanvasGroup_.alpha = 0.3f;
						buttonSteal_.logicAlpha = false;
						stealButtonCanvasGroup_.alpha = 0f;
					}
				}
				else
				{
					// With no selected baller, shoot and pass are offered in full.
					buttonShoot_.logicEnable = true;
					shootButtonCanvasGroup_.alpha = 1f;
					if (playMode_ == PlayMode.HandPlay)
					{
						passButtonCanvasGroup_.alpha = 1f;
						buttonPass_.openEnable();
						passEightDirectionImagesCanvasGroup_.alpha = 1f;
						tapPassButtonCanvasGroup_.alpha = 0f;
						buttonTapPass_.logicEnable = false;
					}
					else if (playMode_ == PlayMode.HalfAutoPlay)
					{
						passButtonCanvasGroup_.alpha = 0f;
						buttonPass_.closeEnable();
						passEightDirectionImagesCanvasGroup_.alpha = 0f;
						tapPassButtonCanvasGroup_.alpha = 1f;
						buttonTapPass_.logicEnable = true;
					}
					switchButtonCanvasGroup_.alpha = 0f;
					defenseButtonCanvasGroup_.alpha = 0.3f;
					buttonSteal_.logicAlpha = false;
					stealButtonCanvasGroup_.alpha = 0f;
				}
				// Tackle and steal are never live while teamA attacks.
				buttonDefense_.logicEnable = false;
				buttonSteal_.logicEnable = false;
			}
			else
			{
				// Defending. Switch, tackle and steal start enabled, and the checks below then
				// narrow tackle and steal by hp, stun and cooldowns.
				shootButtonCanvasGroup_.alpha = 0.3f;
				if (playMode_ == PlayMode.HandPlay)
				{
					switchButtonCanvasGroup_.alpha = 1f;
				}
				else if (CoreGameManager.current.playMode == PlayMode.HalfAutoPlay)
				{
					switchButtonCanvasGroup_.alpha = 0f;
				}
				passButtonCanvasGroup_.alpha = 0f;
				buttonPass_.closeEnable();
				passEightDirectionImagesCanvasGroup_.alpha = 0f;
				defenseButtonCanvasGroup_.alpha = 1f;
				buttonSwitch_.logicEnable = true;
				buttonShoot_.logicEnable = false;
				buttonDefense_.logicEnable = true;
				buttonSteal_.logicEnable = true;
				tapPassButtonCanvasGroup_.alpha = 0f;
				buttonTapPass_.logicEnable = false;
				if (selectedBaller_ != null && selectedBaller_.hpMaxValue != 0f)
				{
					if ((float)selectedBaller_.hpValue / selectedBaller_.hpMaxValue >= hpLimit && selectedBaller_.hardTime <= 0f && Time.time - selectedBaller_.lastTapSideTackleTime > CoreGameManager.current.SideTackleCountDownTime)
					{
						buttonDefense_.logicEnable = true;
						defenseButtonCanvasGroup_.alpha = 1f;
					}
					else
					{
						buttonDefense_.logicEnable = false;
						defenseButtonCanvasGroup_.alpha = 0.3f;
					}
					// Steal uses its own cooldown. With lastTapStealTime 8, StealCountDownTime 1
					// and Time.time 8.5, it stays dimmed but visible, since logicAlpha remains
					// true.
					if (Time.time - selectedBaller_.lastTapStealTime > CoreGameManager.current.StealCountDownTime)
					{
						buttonSteal_.logicEnable = true;
						buttonSteal_.logicAlpha = true;
						stealButtonCanvasGroup_.alpha = 1f;
					}
					else
					{
						buttonSteal_.logicEnable = false;
						buttonSteal_.logicAlpha = true;
						stealButtonCanvasGroup_.alpha = 0.3f;
					}
				}
				else
				{
					buttonDefense_.logicEnable = false;
					defenseButtonCanvasGroup_.alpha = 0.3f;
					buttonSteal_.logicEnable = false;
					buttonSteal_.logicAlpha = true;
					stealButtonCanvasGroup_.alpha = 0.3f;
				}
			}
			// Free kicks and line hand balls lock shoot and pass. The skill values set here are
			// recomputed by the readiness check below, which may enable the skill again.
			if (matchState_ == MatchState.FreeKick || matchState_ == MatchState.LineHandBall)
			{
				skillButtonCanvasGroup_.alpha = 0.3f;
				shootButtonCanvasGroup_.alpha = 0.3f;
				if (playMode_ == PlayMode.HandPlay)
				{
					passButtonCanvasGroup_.alpha = 0.3f;
					buttonPass_.closeEnable();
					passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
					tapPassButtonCanvasGroup_.alpha = 0f;
					buttonTapPass_.logicEnable = false;
				}
				else if (playMode_ == PlayMode.HalfAutoPlay)
				{
					passButtonCanvasGroup_.alpha = 0f;
					buttonPass_.closeEnable();
					passEightDirectionImagesCanvasGroup_.alpha = 0f;
					tapPassButtonCanvasGroup_.alpha = 0f;
					buttonTapPass_.logicEnable = false;
				}
				buttonShoot_.logicEnable = false;
				skillButton_.logicEnable = false;
			}
			// The skill is ready only if the skill has a tap condition, the baller passes
			// isUnLock(1), the condition is met, the baller is not stunned, the skill cooldown has
			// passed, and the team has enough points. For example, a cost of 3 against 2 team
			// points leaves it not ready. Without a tap condition it is never ready.
			bool skillReady = false;
			if (selectedBaller_ != null)
			{
				AI<Baller> aI = selectedBaller_.findSkillAI();
				bool isUnlocked = selectedBaller_.isUnLock(1);
				CardSkill cardSkill = selectedBaller_.data.skills[0];
				BallerAICondition tapAICondition = cardSkill.tapAICondition;
				if (tapAICondition != null)
				{
					skillReady = isUnlocked && tapAICondition.ready(selectedBaller_, aI, null) && selectedBaller_.hardTime <= 0f && Time.time - selectedBaller_.lastTapSkillTime > selectedBaller_.SkillCountDownTime && !(selectedBaller_.data.activeSkillPoints > selectedBaller_.team.data.points);
				}
				// Skill types 1, 2 and 4 also need the selected baller to hold the ball while
				// teamA is attacking, judged by lastHoldingBaller during a corner kick.
				if (skillReady && (cardSkill.skillType == 2 || cardSkill.skillType == 1 || cardSkill.skillType == 4) && ((CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamA && !CoreGameManager.current.isCornerKick && CoreGameManager.current.possessingBaller != selectedBaller_) || (CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamA && CoreGameManager.current.isCornerKick && CoreGameManager.current.lastHoldingBaller != selectedBaller_)))
				{
					skillReady = false;
				}
			}
			// Shoot-style skill types are also blocked while skill shots are globally disabled.
			// This line relies on skillReady being false whenever selectedBaller_ is null, which keeps
			// the dereference safe.
			if (skillReady && !CoreGameManager.current.canPressSkillShoot && (selectedBaller_.data.skills[0].skillType == 2 || selectedBaller_.data.skills[0].skillType == 5 || selectedBaller_.data.skills[0].skillType == 6 || selectedBaller_.data.skills[0].skillType == 7 || selectedBaller_.data.skills[0].skillType == 9))
			{
				skillReady = false;
			}
			if (skillReady)
			{
				// Chooses whether the green effect shows for a ready skill. Types 5, 6 and 7 show
				// it, except that two specific type-5 skill ids show it only within range and
				// never hide it here.
				if (selectedBaller_.data.skills[0].skillType == 5 || selectedBaller_.data.skills[0].skillType == 6 || selectedBaller_.data.skills[0].skillType == 7)
				{
					if ((selectedBaller_.data.skills[0].skillType == 5 && selectedBaller_.data.skills[0].id == 1173) || (selectedBaller_.data.skills[0].skillType == 5 && selectedBaller_.data.skills[0].id == 1193))
					{
						float rangeFactor = 0.2f;
						// Range check: the distance from the baller to the other team's goal-mouth
						// centre must be within the distance getDistanseByExpression2 returns for
						// this baller and the 0.2 factor.
						float distanceToGoal = selectedBaller_.disBetweenTwoPoints(selectedBaller_.transform.position, selectedBaller_.theOtherTeam.goalmouthCenterPoint);
						float distanseByExpression = CoreGameManager.current.getDistanseByExpression2(selectedBaller_, rangeFactor);
						if (distanceToGoal <= distanseByExpression && skillFxGreen_ && !skillFxGreen_.activeSelf)
						{
							skillFxGreen_.gameObject.SetActive(true);
						}
					}
					else if (skillFxGreen_ && !skillFxGreen_.activeSelf)
					{
						skillFxGreen_.gameObject.SetActive(true);
					}
				}
				else if (selectedBaller_.data.skills[0].skillType == 2)
				{
					float rangeFactor = 0.2f;
					float distanceToGoal = selectedBaller_.disBetweenTwoPoints(selectedBaller_.transform.position, selectedBaller_.theOtherTeam.goalmouthCenterPoint);
					float distanseByExpression2 = CoreGameManager.current.getDistanseByExpression2(selectedBaller_, rangeFactor);
					if (distanceToGoal <= distanseByExpression2)
					{
						if (skillFxGreen_ && !skillFxGreen_.activeSelf)
						{
							skillFxGreen_.gameObject.SetActive(true);
						}
					}
					else if (skillFxGreen_ && skillFxGreen_.activeSelf && !isUseTrainGameDownPassCenter)
					{
						skillFxGreen_.gameObject.SetActive(false);
					}
				}
				else if (skillFxGreen_ && skillFxGreen_.activeSelf && !isUseTrainGameDownPassCenter)
				{
					skillFxGreen_.gameObject.SetActive(false);
				}
				skillButtonCanvasGroup_.alpha = 1f;
				skillButton_.logicEnable = true;
				// During a free kick or line hand ball, the countdown animation only runs when the
				// current attacking team's GameObject is named "TeamA" and CoreGameManager asks
				// for the count image. For any other team these objects keep their previous state.
				if (matchState_ == MatchState.FreeKick || matchState_ == MatchState.LineHandBall)
				{
					if (((UnityEngine.Object)currentTeam_.gameObject).name.Equals("TeamA"))
					{
						if (CoreGameManager.current.isShowCountImage)
						{
							skillButtonScale_.enabled = true;
							countTime_.gameObject.SetActive(true);
						}
						else
						{
							skillButtonScale_.enabled = false;
							skillButtonScale_.transform.localScale = new Vector3(1f, 1f, 1f);
							countTime_.gameObject.SetActive(false);
						}
					}
				}
				else
				{
					skillButtonScale_.enabled = false;
					skillButtonScale_.transform.localScale = new Vector3(1f, 1f, 1f);
					countTime_.gameObject.SetActive(false);
				}
			}
			else
			{
				// When no skill is ready, the effect, the animation and the countdown are all
				// reset, with the effect kept only for the train pass-centre flag.
				if (skillFxGreen_ && skillFxGreen_.activeSelf && !isUseTrainGameDownPassCenter)
				{
					skillFxGreen_.gameObject.SetActive(false);
				}
				skillButtonCanvasGroup_.alpha = 0.3f;
				skillButton_.logicEnable = false;
				skillButtonScale_.enabled = false;
				skillButtonScale_.transform.localScale = new Vector3(1f, 1f, 1f);
				countTime_.gameObject.SetActive(false);
			}
		}
		// The half-auto layout is applied again after the attack and defense rules, because those
		// rules can reopen the pass joystick or reset the switch alpha. The tap-pass button is
		// shown only to the attacking side.
		if (playMode_ == PlayMode.HalfAutoPlay)
		{
			buttonSwitch_.logicEnable = false;
			passButtonCanvasGroup_.alpha = 0f;
			buttonPass_.closeEnable();
			passEightDirectionImagesCanvasGroup_.alpha = 0f;
			switchButtonCanvasGroup_.alpha = 0f;
			if (selectedBaller_ != null)
			{
				if (selectedBaller_.team == CoreGameManager.current.currentAttackingTeam)
				{
					buttonTapPass_.transform.gameObject.SetActive(true);
				}
				else
				{
					buttonTapPass_.transform.gameObject.SetActive(false);
				}
			}
		}
		else if (playMode_ == PlayMode.HandPlay && selectedBaller_ != null)
		{
			// In hand play the attacking side sees the pass joystick and the defending side the
			// switch button, never both.
			if (selectedBaller_.team == CoreGameManager.current.currentAttackingTeam)
			{
				buttonPass_.transform.parent.gameObject.SetActive(true);
				buttonSwitch_.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				buttonPass_.transform.parent.gameObject.SetActive(false);
				buttonSwitch_.transform.parent.gameObject.SetActive(true);
			}
			buttonTapPass_.transform.gameObject.SetActive(false);
		}
		// Corner-kick states before the kick itself is flagged lock every input and show a
		// full-alpha panel with a dimmed layout for each side.
		if ((matchState_ == MatchState.CornerKick || matchState_ == MatchState.CornerKickNext) && selectedBaller_ && !CoreGameManager.current.isCornerKick)
		{
			canvasGroup_.alpha = 1f;
			if (selectedBaller_.team == CoreGameManager.current.currentAttackingTeam)
			{
				if (playMode_ == PlayMode.HalfAutoPlay)
				{
					passEightDirectionImagesCanvasGroup_.alpha = 0f;
					passButtonCanvasGroup_.alpha = 0f;
					tapPassButtonCanvasGroup_.alpha = 0.3f;
				}
				else if (playMode_ == PlayMode.HandPlay)
				{
					passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
					passButtonCanvasGroup_.alpha = 0.3f;
					tapPassButtonCanvasGroup_.alpha = 0f;
					buttonSteal_.logicAlpha = true;
					stealButtonCanvasGroup_.alpha = 0.3f;
				}
				shootButtonCanvasGroup_.alpha = 0.3f;
				skillButtonCanvasGroup_.alpha = 0.3f;
				switchButtonCanvasGroup_.alpha = 0f;
				defenseButtonCanvasGroup_.alpha = 0f;
			}
			else
			{
				passEightDirectionImagesCanvasGroup_.alpha = 0f;
				passButtonCanvasGroup_.alpha = 0f;
				tapPassButtonCanvasGroup_.alpha = 0f;
				shootButtonCanvasGroup_.alpha = 0f;
				skillButtonCanvasGroup_.alpha = 0.3f;
				switchButtonCanvasGroup_.alpha = 0.3f;
				defenseButtonCanvasGroup_.alpha = 0.3f;
				buttonSteal_.logicAlpha = true;
				stealButtonCanvasGroup_.alpha = 0.3f;
			}
			buttonPass_.closeEnable();
			buttonTapPass_.logicEnable = false;
			buttonShoot_.logicEnable = false;
			skillButton_.logicEnable = false;
			buttonSwitch_.logicEnable = false;
			buttonSteal_.logicEnable = false;
			buttonDefense_.logicEnable = false;
		}
		// While a shot is under way or the shoot button is pressed, every input is locked in the
		// same way, overriding everything above.
		if ((isShootStarting_ || CoreGameManager.current.football.isTapShootButton) && selectedBaller_)
		{
			canvasGroup_.alpha = 1f;
			if (selectedBaller_.team == CoreGameManager.current.currentAttackingTeam)
			{
				if (playMode_ == PlayMode.HalfAutoPlay)
				{
					passEightDirectionImagesCanvasGroup_.alpha = 0f;
					passButtonCanvasGroup_.alpha = 0f;
					tapPassButtonCanvasGroup_.alpha = 0.3f;
				}
				else if (playMode_ == PlayMode.HandPlay)
				{
					passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
					passButtonCanvasGroup_.alpha = 0.3f;
					tapPassButtonCanvasGroup_.alpha = 0f;
					buttonSteal_.logicAlpha = true;
					stealButtonCanvasGroup_.alpha = 0.3f;
				}
				shootButtonCanvasGroup_.alpha = 0.3f;
				skillButtonCanvasGroup_.alpha = 0.3f;
				switchButtonCanvasGroup_.alpha = 0f;
				defenseButtonCanvasGroup_.alpha = 0f;
			}
			else
			{
				passEightDirectionImagesCanvasGroup_.alpha = 0f;
				passButtonCanvasGroup_.alpha = 0f;
				tapPassButtonCanvasGroup_.alpha = 0f;
				shootButtonCanvasGroup_.alpha = 0f;
				skillButtonCanvasGroup_.alpha = 0.3f;
				switchButtonCanvasGroup_.alpha = 0.3f;
				defenseButtonCanvasGroup_.alpha = 0.3f;
				buttonSteal_.logicAlpha = false;
				stealButtonCanvasGroup_.alpha = 0f;
			}
			buttonPass_.closeEnable();
			buttonTapPass_.logicEnable = false;
			buttonShoot_.logicEnable = false;
			skillButton_.logicEnable = false;
			buttonSwitch_.logicEnable = false;
			buttonSteal_.logicEnable = false;
			buttonDefense_.logicEnable = false;
		}
		// Kick-start locks all inputs. It differs from the shot lock only in how the steal
		// button's visibility is set.
		if (matchState_ == MatchState.KickStart && selectedBaller_)
		{
			canvasGroup_.alpha = 1f;
			if (selectedBaller_.team == CoreGameManager.current.currentAttackingTeam)
			{
				if (playMode_ == PlayMode.HalfAutoPlay)
				{
					passEightDirectionImagesCanvasGroup_.alpha = 0f;
					passButtonCanvasGroup_.alpha = 0f;
					tapPassButtonCanvasGroup_.alpha = 0.3f;
				}
				else if (playMode_ == PlayMode.HandPlay)
				{
					passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
					passButtonCanvasGroup_.alpha = 0.3f;
					tapPassButtonCanvasGroup_.alpha = 0f;
					stealButtonCanvasGroup_.alpha = 0f;
					buttonSteal_.logicAlpha = false;
				}
				shootButtonCanvasGroup_.alpha = 0.3f;
				skillButtonCanvasGroup_.alpha = 0.3f;
				switchButtonCanvasGroup_.alpha = 0f;
				defenseButtonCanvasGroup_.alpha = 0f;
			}
			else
			{
				passEightDirectionImagesCanvasGroup_.alpha = 0f;
				passButtonCanvasGroup_.alpha = 0f;
				tapPassButtonCanvasGroup_.alpha = 0f;
				shootButtonCanvasGroup_.alpha = 0f;
				skillButtonCanvasGroup_.alpha = 0.3f;
				switchButtonCanvasGroup_.alpha = 0.3f;
				defenseButtonCanvasGroup_.alpha = 0.3f;
				stealButtonCanvasGroup_.alpha = 0.3f;
				buttonSteal_.logicAlpha = true;
			}
			buttonPass_.closeEnable();
			buttonTapPass_.logicEnable = false;
			buttonShoot_.logicEnable = false;
			skillButton_.logicEnable = false;
			buttonSwitch_.logicEnable = false;
			buttonSteal_.logicEnable = false;
			buttonDefense_.logicEnable = false;
		}
		// Kick-off uses the same lock as kick-start.
		if (matchState_ == MatchState.KickOff && selectedBaller_)
		{
			canvasGroup_.alpha = 1f;
			if (selectedBaller_.team == CoreGameManager.current.currentAttackingTeam)
			{
				if (playMode_ == PlayMode.HalfAutoPlay)
				{
					passEightDirectionImagesCanvasGroup_.alpha = 0f;
					passButtonCanvasGroup_.alpha = 0f;
					tapPassButtonCanvasGroup_.alpha = 0.3f;
				}
				else if (playMode_ == PlayMode.HandPlay)
				{
					passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
					passButtonCanvasGroup_.alpha = 0.3f;
					tapPassButtonCanvasGroup_.alpha = 0f;
					stealButtonCanvasGroup_.alpha = 0f;
					buttonSteal_.logicAlpha = false;
				}
				shootButtonCanvasGroup_.alpha = 0.3f;
				skillButtonCanvasGroup_.alpha = 0.3f;
				switchButtonCanvasGroup_.alpha = 0f;
				defenseButtonCanvasGroup_.alpha = 0f;
			}
			else
			{
				passEightDirectionImagesCanvasGroup_.alpha = 0f;
				passButtonCanvasGroup_.alpha = 0f;
				tapPassButtonCanvasGroup_.alpha = 0f;
				shootButtonCanvasGroup_.alpha = 0f;
				skillButtonCanvasGroup_.alpha = 0.3f;
				switchButtonCanvasGroup_.alpha = 0.3f;
				defenseButtonCanvasGroup_.alpha = 0.3f;
				stealButtonCanvasGroup_.alpha = 0.3f;
				buttonSteal_.logicAlpha = true;
			}
			buttonPass_.closeEnable();
			buttonTapPass_.logicEnable = false;
			buttonShoot_.logicEnable = false;
			skillButton_.logicEnable = false;
			buttonSwitch_.logicEnable = false;
			buttonSteal_.logicEnable = false;
			buttonDefense_.logicEnable = false;
		}
		// During an active corner kick the attacker cannot pass. Shoot and skill keep what the
		// earlier blocks set.
		if (isCornerKick_ && selectedBaller_ && selectedBaller_.team == CoreGameManager.current.currentAttackingTeam)
		{
			if (playMode_ == PlayMode.HalfAutoPlay)
			{
				passEightDirectionImagesCanvasGroup_.alpha = 0f;
				passButtonCanvasGroup_.alpha = 0f;
				tapPassButtonCanvasGroup_.alpha = 0.3f;
			}
			else if (playMode_ == PlayMode.HandPlay)
			{
				passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
				passButtonCanvasGroup_.alpha = 0.3f;
				tapPassButtonCanvasGroup_.alpha = 0f;
			}
			buttonPass_.closeEnable();
			buttonTapPass_.logicEnable = false;
		}
		// An attacker without the ball at their feet cannot pass, even when an earlier block
		// opened the pass joystick.
		if (selectedBaller_ && selectedBaller_.team == CoreGameManager.current.currentAttackingTeam && selectedBaller_ != CoreGameManager.current.possessingBaller)
		{
			if (playMode_ == PlayMode.HalfAutoPlay)
			{
				passEightDirectionImagesCanvasGroup_.alpha = 0f;
				passButtonCanvasGroup_.alpha = 0f;
				tapPassButtonCanvasGroup_.alpha = 0.3f;
			}
			else if (playMode_ == PlayMode.HandPlay)
			{
				passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
				passButtonCanvasGroup_.alpha = 0.3f;
				tapPassButtonCanvasGroup_.alpha = 0f;
			}
			buttonPass_.closeEnable();
			buttonTapPass_.logicEnable = false;
		}
		// Runs last among the input rules, so it sees the final tap-pass state. It pauses the game
		// with a zero time scale and opens the guide panel once, when the guide state is on, the
		// club's needGuide(103) check is false, and tap pass is live.
		if (CoreGameManager.current.guideState && !isShow && !GM.current.playerClub.needGuide(103) && buttonTapPass_.logicEnable)
		{
			isShow = true;
			CoreGameManager.current.setTimeScale(0f);
			CMM.current.ui.show<GuideStep1_3>();
		}
		// When a goalkeeper was the last to hold the ball, every input is locked with a full-alpha
		// panel, overriding all earlier blocks. The layout depends on whether that keeper belongs
		// to the defending team.
		if (lastHoldingBaller_ && lastHoldingBaller_.positionType == CardPostionMini.GK)
		{
			canvasGroup_.alpha = 1f;
			if (lastHoldingBaller_.team == CoreGameManager.current.currentDefensingTeam)
			{
				if (playMode_ == PlayMode.HalfAutoPlay)
				{
					passEightDirectionImagesCanvasGroup_.alpha = 0f;
					passButtonCanvasGroup_.alpha = 0f;
					tapPassButtonCanvasGroup_.alpha = 0.3f;
				}
				else if (playMode_ == PlayMode.HandPlay)
				{
					passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
					passButtonCanvasGroup_.alpha = 0.3f;
					tapPassButtonCanvasGroup_.alpha = 0f;
					buttonSteal_.logicAlpha = true;
					stealButtonCanvasGroup_.alpha = 0.3f;
				}
				shootButtonCanvasGroup_.alpha = 0.3f;
				skillButtonCanvasGroup_.alpha = 0.3f;
				switchButtonCanvasGroup_.alpha = 0f;
				defenseButtonCanvasGroup_.alpha = 0f;
			}
			else
			{
				passEightDirectionImagesCanvasGroup_.alpha = 0f;
				passButtonCanvasGroup_.alpha = 0f;
				tapPassButtonCanvasGroup_.alpha = 0f;
				shootButtonCanvasGroup_.alpha = 0f;
				skillButtonCanvasGroup_.alpha = 0.3f;
				switchButtonCanvasGroup_.alpha = 0.3f;
				defenseButtonCanvasGroup_.alpha = 0.3f;
				buttonSteal_.logicAlpha = false;
				stealButtonCanvasGroup_.alpha = 0f;
			}
			buttonPass_.closeEnable();
			buttonTapPass_.logicEnable = false;
			buttonShoot_.logicEnable = false;
			skillButton_.logicEnable = false;
			buttonSwitch_.logicEnable = false;
			buttonSteal_.logicEnable = false;
			buttonDefense_.logicEnable = false;
		}
	}
}
