/*
 * Drives the match control panel each frame. Update copies match state from
 * PRIVORACoreGameManager.current into the mirror fields, then decides for each button whether it
 * accepts input (logicEnable, openEnable/closeEnable) and how it looks (CanvasGroup alpha, active
 * objects, localized labels, skill effects). The decision is a chain of blocks keyed on play mode,
 * attacking team, ball holder and match state, and later blocks overwrite what earlier ones set,
 * so the last matching block decides the frame. OnEnable arms Update through isInit_, Start resets
 * the skill countdown once, and public methods let callers hide or restore buttons and show guide
 * effects. isSkillButtonOK and isShootButtonOK read back the values Update last wrote.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Alpha values follow one scheme across the class: 1 means a button is shown at full strength, 0.3
/// dimmed and 0 hidden. The root canvasGroup_ uses 0.8 in normal play, 0.3 in non-normal phases,
/// and 1 for a selected goalkeeper and in the locked states near the end of Update.
/// </summary>
public class PRIVORAJoystickButtons : MonoBehaviour
{
	//球员头像
    [SerializeField] private Image skillPoints_;
    //技能点
    [SerializeField] private Text skillPointsText_;
    //球员头像
    [SerializeField] private Image skillAvatar_;
    //战术卡释放特效
    [SerializeField] private GameObject skillFxGreen_;
    //战术卡技能释放特效
	[SerializeField] private GameObject passFxGreen_;
    //传中球路径(8个)
    [SerializeField] private GameObject passShowFX_;
	//战术卡技能
    [SerializeField] private PRIVORAJoystickButton skillButton_;
    //铲球(抢断)按钮
    [SerializeField] private PRIVORAJoystickButton buttonDefense_;
    //抢断按钮
    [SerializeField] private PRIVORAJoystickButton buttonSteal_;
    //射门按钮
    [SerializeField] private PRIVORAJoystickButton buttonShoot_;
    //传球按钮
    [SerializeField] private PRIVORAEightDirection buttonPass_;
    //切换按钮
    [SerializeField] private PRIVORAJoystickButton buttonSwitch_;
    
    //左3按钮的名字
    [SerializeField] private Text buttonTextDefense_;
    //右1按钮的名字
    [SerializeField] private Text buttonTextSteal_;
    //右2按钮的名字
    [SerializeField] private Text buttonTextShoot_;
    //右3按钮的名字
    [SerializeField] private Text buttonTextPass_;
    //右4按钮的名字
    [SerializeField] private Text buttonTextSwitch_;
    //战术技能的名字
    [SerializeField] private Text skillNameText_;
    //战术技能的缩放动画
    [SerializeField] private Animator skillButtonScale_;
    //长传引导箭头UI
    [SerializeField] private GameObject passEightDirectionImages_;
    //战术技能能量读条
    [SerializeField] private GameObject countTime_;
    //效验字符串
    [SerializeField] private string name = "";
    /// <summary>
    /// Minimum ratio of hpValue to hpMaxValue for the tackle button. With 0.3, a baller at 25 of
    /// 100 hp gives 0.25, which is below the limit, so the defense button stays dimmed at alpha
    /// 0.3.
    /// </summary>
    [SerializeField] private float hpLimit = 0.3f;
    //传球按钮
    [SerializeField] private PRIVORAJoystickButton buttonTapPass_;
    //传球按钮名字
    [SerializeField] private Text buttonTextTapPass_;

    /// <summary>
    /// Root group for the whole panel; Update sets it to 1, 0.8 or 0.3 depending on the phase, on
    /// top of the per-button groups below.
    /// </summary>
    public CanvasGroup canvasGroup_;
    /// <summary>
    /// Per-button groups. isSkillButtonOK and isShootButtonOK treat an alpha below 1 as not usable,
    /// so the alpha written here is part of the button's logical state, not only its look.
    /// </summary>
    public CanvasGroup skillButtonCanvasGroup_;
    public CanvasGroup defenseButtonCanvasGroup_;
    public CanvasGroup stealButtonCanvasGroup_;
    public CanvasGroup shootButtonCanvasGroup_;
    public CanvasGroup passButtonCanvasGroup_;
    public CanvasGroup switchButtonCanvasGroup_;
    /// <summary>
    /// Arrow guide for the eight-direction pass; Update keeps its alpha in step with
    /// passButtonCanvasGroup_ in every block that touches both.
    /// </summary>
    public CanvasGroup passEightDirectionImagesCanvasGroup_;
    //半托管传球按钮组
    public CanvasGroup tapPassButtonCanvasGroup_;

    
    
    /// <summary>
    /// Gate for Update. It stays false until OnEnable sets it, so Update writes no button state
    /// before the component has been enabled.
    /// </summary>
    [SerializeField] bool isInit_ = false;
    [SerializeField] bool isShow = true;

    /// <summary>
    /// Attacking team seen last. Update compares it with the manager's currentAttackingTeam and
    /// runs its team-switch block only on the frame where they differ, then stores the new team.
    /// </summary>
    [SerializeField] PRIVORATeam currentTeam_ = null;
    [SerializeField] int ballerAvatarResId_ = -1;

    //测试用
    [SerializeField] PRIVORAMatchState matchState_;
    /// <summary>
    /// Copied from the manager at the top of each Update call, before the early returns, so these
    /// fields hold current values even on frames where no button is written.
    /// </summary>
    [SerializeField] PRIVORABaller selectedBaller_ = null;
    [SerializeField] PRIVORAPlayMode playMode_;
    /// <summary>
    /// True while the football reports shootStarting; together with football.isTapShootButton it
    /// triggers the lock-all shot block near the end of Update.
    /// </summary>
    [SerializeField] bool isShootStarting_ = false;
    /// <summary>
    /// When set, the late corner-kick block dims and closes the attacking side's pass controls.
    /// </summary>
    [SerializeField] bool isCornerKick_ = false;
    /// <summary>
    /// The last block of Update locks every button when this baller's positionType is GK.
    /// </summary>
    [SerializeField] PRIVORABaller lastHoldingBaller_ = null;
    /// <summary>
    /// Set to true only by showTrainGameDownPassCenterFX. While it is true, the Update branches
    /// that would hide skillFxGreen_ leave it visible, and closeTrainGameDownPassCenterFX hides the
    /// effect without clearing the flag.
    /// </summary>
    private bool isUseTrainGameDownPassCenter = false;//是否使用的新手引导的传中特效（因为新手引导特效显示后没有调用关闭，因此需要增加判断）
    
    
    /// <summary>
    /// Runs as a coroutine that ends in its first step: it calls beginStart once and yields break,
    /// so no later frames are spent in it.
    /// </summary>
    IEnumerator Start()
    {
        this.beginStart();
        yield break;
    }

    /// <summary>
    /// Returns the skill button to rest by stopping the scale Animator, restoring scale (1,1,1) and
    /// hiding the energy countdown. Update repeats the same three steps whenever a skill is not in
    /// its free-kick countdown.
    /// </summary>
    public void beginStart()
    {
        this.skillButtonScale_.enabled = false;
        this.skillButtonScale_.transform.localScale = new Vector3(1,1,1);
        this.countTime_.gameObject.SetActive(false);
    }

    /// <summary>
    /// Arms Update and runs it once right away, so the buttons match the match state as soon as the
    /// panel is enabled. If that Update call returns early, the assignment after it stores the
    /// attacking team, so the team-switch block will not run for that team later.
    /// </summary>
    private void OnEnable()
    {
        isInit_ = true;
        this.Update();
        this.currentTeam_ = PRIVORACoreGameManager.current.currentAttackingTeam;
    }

    /// <summary>
    /// Hides the shoot, defense, switch, skill, steal and tap-pass buttons and the skill countdown;
    /// activeSelf is checked first so only visible objects are toggled. The eight-direction pass
    /// control is not touched. Update can reactivate some of these objects, for example the shoot
    /// or defense button on a team switch, unless it returns early.
    /// </summary>
    public void trainClose()
    {
        if (buttonShoot_.gameObject.activeSelf)
            buttonShoot_.gameObject.SetActive(false);
        if (buttonDefense_.gameObject.activeSelf)
            buttonDefense_.gameObject.SetActive(false);
        if (buttonSwitch_.gameObject.activeSelf)
            buttonSwitch_.gameObject.SetActive(false);
        if (skillButton_.gameObject.activeSelf)
            skillButton_.gameObject.SetActive(false);
        if (this.countTime_.gameObject.activeSelf)
            this.countTime_.gameObject.SetActive(false);
        if (buttonSteal_.gameObject.activeSelf)
            buttonSteal_.gameObject.SetActive(false);
        if (buttonTapPass_.gameObject.activeSelf)
            buttonTapPass_.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reverses trainClose for the six buttons but does not reactivate countTime_; Update shows the
    /// countdown again when its free-kick condition holds.
    /// </summary>
    public void resumeNormal()
    {
        if (buttonShoot_.gameObject.activeSelf == false)
            buttonShoot_.gameObject.SetActive(true);
        if (buttonDefense_.gameObject.activeSelf == false)
            buttonDefense_.gameObject.SetActive(true);
        if (buttonSwitch_.gameObject.activeSelf == false)
            buttonSwitch_.gameObject.SetActive(true);
        if (skillButton_.gameObject.activeSelf == false)
            skillButton_.gameObject.SetActive(true);
        if (buttonSteal_.gameObject.activeSelf == false)
            buttonSteal_.gameObject.SetActive(true);
        if (buttonTapPass_.gameObject.activeSelf == false)
            buttonTapPass_.gameObject.SetActive(true);
    }

    public void showPassFX()
    {
        if (this.passShowFX_ != null)
        {
            // Turning the object off and on re-runs its activation even when it is already
            // visible, so each call restarts the pass-path effect from the beginning.
            this.passShowFX_.SetActive(false);
            this.passShowFX_.SetActive(true);
        }
    }

    // 显示新手引导的传中特效
    public void showTrainGameDownPassCenterFX()
    {
        // Unity's object-to-bool test is false for an unassigned or destroyed effect, so the call
        // does nothing then. It also does nothing if the effect is already active, and in that
        // case it leaves the flag unchanged.
        if (this.skillFxGreen_ && this.skillFxGreen_.activeSelf == false)
        {
            this.isUseTrainGameDownPassCenter = true;
            this.skillFxGreen_.gameObject.SetActive(true);
        }   
    }
    
    // 关闭新手引导的传中特效
    public void closeTrainGameDownPassCenterFX()
    {
        // Hides the effect only when it is assigned and active, so repeated calls change nothing.
        if (this.skillFxGreen_ && this.skillFxGreen_.activeSelf)
        {
            this.skillFxGreen_.gameObject.SetActive(false);
        }
    }
    
    // 显示新手引导的传中箭头特效
    public void showTrainGameDownPassCenterPassFX()
    {
        // Same guard as the other guide effects: a missing or already active passFxGreen_ means no
        // change.
        if (this.passFxGreen_ && this.passFxGreen_.activeSelf == false)
        {
            passFxGreen_.gameObject.SetActive(true);
        }
    }
    
    // 关闭新手引导的传中箭头特效
    public void closeTrainGameDownPassCenterPassFX()
    {
        // Only an assigned, active passFxGreen_ is turned off. Update does not touch this object,
        // so it stays as these two methods leave it.
        if (this.passFxGreen_ && this.passFxGreen_.activeSelf)
        {
            passFxGreen_.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns true only when the skill button both accepts input and is drawn at full alpha;
    /// logicEnable false or a dimmed 0.3 group gives false. The result reflects whatever Update
    /// last wrote.
    /// </summary>
    public bool isSkillButtonOK()
    {
        bool r = false;
        if(skillButton_.logicEnable && skillButtonCanvasGroup_.alpha>=1)
        {
            r = true;
        }
        return r;
    }
    /// <summary>
    /// Same test for the shoot button. Update dims shoot to 0.3 whenever it disables it, so in
    /// practice this follows the shoot rules in Update.
    /// </summary>
    public bool isShootButtonOK()
    {
        bool r = false;
        if(buttonShoot_.logicEnable && shootButtonCanvasGroup_.alpha>=1)
        {
            r = true;
        }
        return r;
    }

    //解锁张昱宁战术技能按钮
    public void resumeZhangYuNingSkillButton()
    {
        // Forces the skill button into its usable state so isSkillButtonOK returns true; the next
        // Update pass recomputes both values and can undo this.
        this.skillButton_.logicEnable = true;
        this.skillButtonCanvasGroup_.alpha = 1;
    }
    
    /// <summary>
    /// Recomputes the whole panel each frame in a fixed order. It mirrors manager state, takes its
    /// early exits, sets up goalkeeper and half-auto defaults, refreshes the skill label and runs
    /// the team-switch setup. It then builds either the non-normal-phase layout or the normal-play
    /// layout with skill readiness, and ends with locking blocks for corners, shots, kick start,
    /// kick off, passes without the ball and a goalkeeper holder. Each block writes the same
    /// fields, so moving a block changes which state wins.
    /// </summary>
    void Update()
    {
        // These reads run before the isInit_ gate, so PRIVORACoreGameManager.current and its
        // football must exist whenever this component updates.
        this.matchState_ = PRIVORACoreGameManager.current.matchState;
        this.selectedBaller_ = PRIVORACoreGameManager.current.selectedBaller;
        this.playMode_ = PRIVORACoreGameManager.current.playMode;
        this.isShootStarting_ = PRIVORACoreGameManager.current.football.shootStarting;
        this.isCornerKick_ = PRIVORACoreGameManager.current.isCornerKick;
        this.lastHoldingBaller_ = PRIVORACoreGameManager.current.lastHoldingBaller;

        

        if (isInit_ == false)
        {
            return;
        }
        
		
		//877.【test】F1训情下，场上只有我方球员， 无左上角得分栏、无场上技能
		if (DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.isTrainGame)
		{
            // In a training match no button logic runs here, and the panel is left to callers such
            // as trainClose and resumeNormal.
            return;
		}

		//954.【test】版本20190918-我的球队pk-没有操作按钮。
		if (matchState_ == PRIVORAMatchState.NotStart)
		{
			// Before the match starts, the buttons keep whatever state they had; both this test
			// and the training test return before any button is written.
			return;
		}

        // A selected goalkeeper cannot shoot or use the skill, so both are disabled and dimmed
        // while the root group is shown at full alpha. Later blocks in this Update can overwrite
        // these values, for example the skill readiness check in normal play.
        if(this.selectedBaller_ != null)
        {
            if(this.selectedBaller_.positionType == PRIVORACardPostionMini.GK)//门将
            {
                this.canvasGroup_.alpha = 1;
                this.buttonShoot_.logicEnable = false;
                this.shootButtonCanvasGroup_.alpha = 0.3f;
                this.skillButton_.logicEnable = false;
                this.skillButtonCanvasGroup_.alpha = 0.3f;

                // In HandPlay the keeper's eight-direction pass is dimmed and closed, and the
                // tap-pass button is hidden and disabled.
                if(playMode_ == PRIVORAPlayMode.HandPlay)
                {
                    this.passButtonCanvasGroup_.alpha = 0.3f;
                    this.buttonPass_.closeEnable();
                    this.buttonTapPass_.transform.gameObject.SetActive(false);
                    this.tapPassButtonCanvasGroup_.alpha = 0;
                    this.buttonTapPass_.logicEnable = false;
                }
                else if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
                {
                    // In HalfAutoPlay the manual pass and switch groups are hidden and the
                    // tap-pass button takes their place; this is the same layout the next block
                    // applies for any selected baller.
                    this.buttonSwitch_.logicEnable = false;
                    this.passButtonCanvasGroup_.alpha = 0;
                    this.buttonPass_.closeEnable();
                    this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                    this.switchButtonCanvasGroup_.alpha = 0;
                    this.buttonPass_.transform.parent.gameObject.SetActive(false);
                    this.buttonSwitch_.transform.parent.gameObject.SetActive(false);
                    this.buttonTapPass_.transform.gameObject.SetActive(true);
                    this.tapPassButtonCanvasGroup_.alpha = 1;
                    this.buttonTapPass_.logicEnable = true;
                }
            }
        }
        // Runs on every HalfAutoPlay frame whatever the selected baller. The manual pass and
        // switch controls are hidden and tap-pass is shown and enabled; the team-switch,
        // normal-play and locking blocks below then adjust tap-pass for the actual situation.
        if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
        {
            this.buttonSwitch_.logicEnable = false;
            this.passButtonCanvasGroup_.alpha = 0;
            this.buttonPass_.closeEnable();
            this.passEightDirectionImagesCanvasGroup_.alpha = 0;
            this.switchButtonCanvasGroup_.alpha = 0;
            this.buttonPass_.transform.parent.gameObject.SetActive(false);
            this.buttonSwitch_.transform.parent.gameObject.SetActive(false);
            this.buttonTapPass_.transform.gameObject.SetActive(true);
            this.tapPassButtonCanvasGroup_.alpha = 1;
            this.buttonTapPass_.logicEnable = true;
        }
        //技能按钮
        if(this.selectedBaller_ != null)
        {
            // When the first skill's name differs from the name field, the skill name, icon and
            // point cost are refreshed from the baller's first skill. data.skills must hold at
            // least one entry, or this index throws.
            if(this.selectedBaller_.data.skills[0].name != name)
            {
                this.skillNameText_.text = this.selectedBaller_.data.skills[0].name;
                this.skillAvatar_.sprite = CMM.current.ui.createSprite<PRIVORACardSkill>(this.selectedBaller_.data.skills[0].resId);
                this.skillPointsText_.text = this.selectedBaller_.data.activeSkillPoints.ToString();

                // A first skill with id 0 hides the skill button; any other id shows it again.
                if(this.selectedBaller_.data.skills[0].id == 0)
                {
                    if(this.skillButton_.gameObject.activeSelf == true)
                    {
                        this.skillButton_.gameObject.SetActive(false);
                    }
                }
                else if(this.skillButton_.gameObject.activeSelf == false)
                {
                    this.skillButton_.gameObject.SetActive(true);
                }
            }
        }
        //切换队伍
        if(this.currentTeam_ != PRIVORACoreGameManager.current.currentAttackingTeam)
        {
            //照顾网游
            this.currentTeam_ = PRIVORACoreGameManager.current.currentAttackingTeam;
            // Both joysticks are reset on the frame the attacking side changes, so a value held
            // from the previous phase is not carried into the new one.
            this.buttonPass_.GetComponent<PRIVORAEightDirection>().resetJoystickValue();
            this.buttonSwitch_.GetComponent<PRIVORAJoyStickChange>().resetJoystickValue();
            // teamA is handled as the local side. When it attacks, the attacking layout is built;
            // otherwise the defending layout in the else branch.
            PRIVORATeam teamLeft = PRIVORACoreGameManager.current.teamA;
            if(this.currentTeam_ == teamLeft)
            {
                // Shoot rule on the switch frame. The baller must be in the attacking half, have
                // no hardTime, be allowed by canPressShoot, be past the shoot cooldown, and hold
                // the ball: possessingBaller outside a corner kick, lastHoldingBaller during one.
                // The half test multiplies position.z by attackForward.z, so z 10 with forward z 1
                // gives 10 > 0 (attacking half) and z -5 gives -5 (outside). For the cooldown,
                // Time.time 12.0 minus lastTapShootTime 10.5 is 1.5, which keeps the button dimmed
                // when ShootCountDownTime is 2.
                if(this.selectedBaller_)
                {
                    if(this.selectedBaller_.transform.position.z * this.selectedBaller_.team.attackForward.z > 0 && this.selectedBaller_.hardTime <= 0 && PRIVORACoreGameManager.current.canPressShoot && ((Time.time - PRIVORACoreGameManager.current.selectedBaller.lastTapShootTime > PRIVORACoreGameManager.current.ShootCountDownTime) && ((!PRIVORACoreGameManager.current.isCornerKick && PRIVORACoreGameManager.current.possessingBaller == this.selectedBaller_) || (PRIVORACoreGameManager.current.isCornerKick && PRIVORACoreGameManager.current.lastHoldingBaller == this.selectedBaller_))))
                    {
                        this.buttonShoot_.logicEnable = true;
                        this.shootButtonCanvasGroup_.alpha = 1;
                    }
                    else
                    {
                        this.buttonShoot_.logicEnable = false;
                        this.shootButtonCanvasGroup_.alpha = 0.3f;
                    }
                }
                else
                {
                    // With no selected baller the shoot button is enabled at full alpha; the
                    // normal-play rule below also enables it in that case.
                    this.buttonShoot_.logicEnable = true;
                    this.shootButtonCanvasGroup_.alpha = 1;
                }
                // Manual pass opens only when the baller can act (no hardTime, canPressShoot and
                // canPressSkillShoot both true) and holds the ball under the same corner-kick rule
                // as shooting. Otherwise the pass control is closed and dimmed, and tap-pass is
                // shown but dimmed and disabled.
                if(playMode_ == PRIVORAPlayMode.HandPlay)
                {
                    // Reads hardTime from the manager's selectedBaller after its own null check. The
                    // outer selectedBaller_ test only guards the shoot rule above, not this one.
                    if((PRIVORACoreGameManager.current.selectedBaller != null && PRIVORACoreGameManager.current.selectedBaller.hardTime <= 0 && PRIVORACoreGameManager.current.canPressShoot && PRIVORACoreGameManager.current.canPressSkillShoot) &&
                        ((!PRIVORACoreGameManager.current.isCornerKick && PRIVORACoreGameManager.current.possessingBaller == this.selectedBaller_) || (PRIVORACoreGameManager.current.isCornerKick && PRIVORACoreGameManager.current.lastHoldingBaller == this.selectedBaller_)))
                    {
                        //传球按钮
                        this.passButtonCanvasGroup_.alpha = 1;
                        this.buttonPass_.openEnable();

                        //长传引导性按钮
                        this.passEightDirectionImagesCanvasGroup_.alpha = 1;
                        //手动传球按钮组
                        this.buttonPass_.transform.parent.gameObject.SetActive(true);
                        //半托管传球按钮组
                        this.buttonTapPass_.transform.gameObject.SetActive(false);
                        this.tapPassButtonCanvasGroup_.alpha = 0;
                        this.buttonTapPass_.logicEnable = false;
                    }
                    else
                    {
                        //传球按钮
                        this.passButtonCanvasGroup_.alpha = 0.3f;
                        this.buttonPass_.closeEnable();
                        //长传引导性按钮
                        this.passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
                        //手动传球按钮组
                        this.buttonPass_.transform.parent.gameObject.SetActive(true);
                        //半托管传球按钮组
                        this.buttonTapPass_.transform.gameObject.SetActive(true);
                        this.tapPassButtonCanvasGroup_.alpha = 0.3f;
                        this.buttonTapPass_.logicEnable = false;
                    }
                    
                }
                
                // Switching players is not offered while attacking. In HandPlay the switch group
                // is dimmed, in other modes it is hidden, and its parent object is deactivated a
                // few lines below.
                this.buttonSwitch_.logicEnable = false;
                if(playMode_ == PRIVORAPlayMode.HandPlay)
                {
                    this.switchButtonCanvasGroup_.alpha = 0.3f;
                }
                else
                {
                    this.switchButtonCanvasGroup_.alpha = 0;
                }
                this.buttonTextPass_.text = DFCI.DFClocalize("传 球");
                this.buttonSwitch_.transform.parent.gameObject.SetActive(false);
                // Defense and steal are turned off for the attacking side, and steal's logicAlpha
                // is cleared with its group hidden. The defense button object is then swapped for
                // the shoot button.
                this.buttonDefense_.logicEnable = false;
                this.defenseButtonCanvasGroup_.alpha = 0.3f;
                this.buttonSteal_.logicEnable = false;
                this.buttonSteal_.logicAlpha = false;
                this.stealButtonCanvasGroup_.alpha = 0;
                buttonDefense_.gameObject.SetActive(false);
                buttonShoot_.gameObject.SetActive(true);
                // Labels go through DFCI.DFClocalize, and each button gets a joystick state so a
                // press is handled as a shoot or a pass.
                this.buttonTextShoot_.text = DFCI.DFClocalize("射 门");
                this.buttonShoot_.setState(PRIVORAJoyState.Shoot);
                this.buttonTextPass_.text = DFCI.DFClocalize("传 球");
                this.buttonTapPass_.setState(PRIVORAJoyState.Pass);
            }
            else
            {
                // Defending layout on the switch frame; the switch button accepts input only in
                // HandPlay.
                if(playMode_ == PRIVORAPlayMode.HandPlay)
                {
                    this.buttonSwitch_.logicEnable = true;
                }
                else
                {
                    this.buttonSwitch_.logicEnable = false;
                }
                // The hpMaxValue check avoids a division by zero. The tackle button is enabled
                // when hp is at or above hpLimit, there is no hardTime and the side-tackle
                // cooldown has passed. For example, hp 40 of 100 gives 0.4 ≥ 0.3, and with
                // Time.time 20, lastTapSideTackleTime 18 and SideTackleCountDownTime 1.5, the
                // elapsed 2 exceeds 1.5, so the button lights up.
                if(this.selectedBaller_ != null && this.selectedBaller_.hpMaxValue != 0)
                {
                    if((float)this.selectedBaller_.hpValue/(float)this.selectedBaller_.hpMaxValue >= this.hpLimit 
                        && this.selectedBaller_.hardTime <= 0 
                        && ((Time.time - this.selectedBaller_.lastTapSideTackleTime) > PRIVORACoreGameManager.current.SideTackleCountDownTime))
                    {
                        this.buttonDefense_.logicEnable = true;
                        this.defenseButtonCanvasGroup_.alpha = 1;
                    }
                    else
                    {
                        this.buttonDefense_.logicEnable = false;
                        this.defenseButtonCanvasGroup_.alpha = 0.3f;
                    }
                }
                else
                {
                    this.buttonDefense_.logicEnable = false;
                    this.defenseButtonCanvasGroup_.alpha = 0.3f;
                }
                
                // Defending hides tap-pass, dims and disables shoot, and hides the manual pass
                // group. The shoot button object is swapped for the defense button, and defense
                // and steal get their labels and their Intercept and Steal states.
                this.buttonTapPass_.transform.gameObject.SetActive(false);
                this.tapPassButtonCanvasGroup_.alpha = 0;
                this.buttonTapPass_.logicEnable = false;
                this.buttonShoot_.logicEnable = false;
                this.shootButtonCanvasGroup_.alpha = 0.3f;
                this.buttonPass_.transform.parent.gameObject.SetActive(false);
                buttonDefense_.gameObject.SetActive(true);
                buttonShoot_.gameObject.SetActive(false);
                this.buttonTextDefense_.text = DFCI.DFClocalize("铲 球");
                this.buttonDefense_.setState(PRIVORAJoyState.Intercept);
                this.buttonTextSteal_.text = DFCI.DFClocalize("抢 断");
                this.buttonSteal_.setState(PRIVORAJoyState.Steal);

                //防止闪现
                PRIVORACoreGameManager.current.useForJoystickValueX = 0;
                PRIVORACoreGameManager.current.useForJoystickValueY = 0;
                PRIVORACoreGameManager.current.isJoystickOnDrag = false;

                if(playMode_ == PRIVORAPlayMode.HandPlay)
                {
                    this.switchButtonCanvasGroup_.alpha = 1;
                    this.passButtonCanvasGroup_.alpha = 0.3f;
                    this.buttonPass_.closeEnable();
                    this.passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
                    this.buttonSwitch_.transform.parent.gameObject.SetActive(true);
                    this.buttonTextSwitch_.text = DFCI.DFClocalize("切 换");
                    // setState is skipped while isJoystickChangeOnDrag is true, so the switch
                    // joystick keeps its current state during a drag.
                    if(PRIVORACoreGameManager.current.isJoystickChangeOnDrag == false)
                    {
                        this.buttonSwitch_.setState(PRIVORAJoyState.ChangeBaller);
                    }
                    
                    this.buttonTapPass_.transform.gameObject.SetActive(false);
                    this.tapPassButtonCanvasGroup_.alpha = 0;
                    this.buttonTapPass_.logicEnable = false;
                }
                else if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
                {
                    // HalfAutoPlay hides tap-pass, switch and manual pass for the defending side;
                    // only HandPlay shows the switch group.
                    this.buttonTapPass_.transform.gameObject.SetActive(false);
                    this.tapPassButtonCanvasGroup_.alpha = 0;
                    this.buttonTapPass_.logicEnable = false;
                    this.switchButtonCanvasGroup_.alpha = 0;
                    this.passButtonCanvasGroup_.alpha = 0;
                    this.buttonPass_.closeEnable();
                    this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                }
                else
                {
                    // Any other play mode hides the switch and manual pass controls; tap-pass was
                    // already hidden above.
                    this.switchButtonCanvasGroup_.alpha = 0;
                    this.passButtonCanvasGroup_.alpha = 0;
                    this.buttonPass_.closeEnable();
                    this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                }
                
            }
        }

        // 7月27日新需求：如果开球没结束，任何状况下，玩家都可以看到倒数X秒结束，但无法操作按钮
        if (PRIVORACoreGameManager.current.notNormalGame() && matchState_ != PRIVORAMatchState.FreeKick && matchState_ != PRIVORAMatchState.LineHandBall)
        {
            //设置按钮模式
            this.canvasGroup_.alpha = 0.3f;
            // Reached in non-normal phases: notNormalGame is true and the state is neither
            // FreeKick nor LineHandBall. Shoot, defense, steal, switch, skill and tap-pass stop
            // accepting input here; tap-pass is the only one of these that can be re-enabled
            // below, for the ball holder in HalfAutoPlay.
            this.buttonShoot_.logicEnable = false;
            this.buttonDefense_.logicEnable = false;
            this.buttonSteal_.logicEnable = false;
            this.buttonSwitch_.logicEnable = false;
            this.skillButton_.logicEnable = false;
            this.buttonTapPass_.logicEnable = false;
            // Only a selected baller on the attacking team who holds the ball (possessingBaller,
            // or lastHoldingBaller during a corner kick) keeps a pass option. HandPlay opens the
            // eight-direction pass, and HalfAutoPlay enables tap-pass.
            if(selectedBaller_ != null && selectedBaller_.team == PRIVORACoreGameManager.current.currentAttackingTeam)
            {
                if((!PRIVORACoreGameManager.current.isCornerKick && PRIVORACoreGameManager.current.possessingBaller == this.selectedBaller_) || (PRIVORACoreGameManager.current.isCornerKick && PRIVORACoreGameManager.current.lastHoldingBaller == this.selectedBaller_))
                {
                    if(playMode_ == PRIVORAPlayMode.HandPlay)
                    {
                        this.passButtonCanvasGroup_.alpha = 1;
                        this.buttonPass_.openEnable();
                        this.passEightDirectionImagesCanvasGroup_.alpha = 1;
                        this.tapPassButtonCanvasGroup_.alpha = 0;
                        this.buttonTapPass_.logicEnable = false;
                        
                    }
                    else if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
                    {
                        this.passButtonCanvasGroup_.alpha = 0;
                        this.buttonPass_.closeEnable();
                        this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                        this.tapPassButtonCanvasGroup_.alpha = 1;
                        this.buttonTapPass_.logicEnable = true;
                    }

                    // Shoot is shown at full alpha but stays disabled from the lines above, so the
                    // holder sees the layout without being able to shoot.
                    this.shootButtonCanvasGroup_.alpha = 1;
                    this.switchButtonCanvasGroup_.alpha = 0;
                    this.defenseButtonCanvasGroup_.alpha = 0.3f;
                    this.buttonSteal_.logicAlpha = false;
                    this.stealButtonCanvasGroup_.alpha = 0;
                }
            }
            else if(selectedBaller_ != null && selectedBaller_.team == PRIVORACoreGameManager.current.currentDefensingTeam)
            {
                // A defending selected baller sees defense and steal at full alpha, but their
                // logicEnable stays false from the lines above, so they look ready without
                // responding.
                if(playMode_ == PRIVORAPlayMode.HandPlay)
                {
                    this.switchButtonCanvasGroup_.alpha = 1;
                }
                else if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
                {
                    this.switchButtonCanvasGroup_.alpha = 0;
                }
                this.shootButtonCanvasGroup_.alpha = 0.3f;
                this.passButtonCanvasGroup_.alpha = 0;
                this.buttonPass_.closeEnable();
                this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                this.defenseButtonCanvasGroup_.alpha = 1;
                this.buttonSteal_.logicAlpha = true;
                this.stealButtonCanvasGroup_.alpha = 1;
                this.tapPassButtonCanvasGroup_.alpha = 0;
                this.buttonTapPass_.logicEnable = false;
            }

        }
        else
        {
            // Normal play, which here also covers FreeKick and LineHandBall: the root group is
            // drawn at 0.8.
            this.canvasGroup_.alpha = 0.8f;
            if(PRIVORACoreGameManager.current.teamA == PRIVORACoreGameManager.current.currentAttackingTeam)
            {
                // While teamA attacks, switch is off whichever shoot branch runs below.
                this.buttonSwitch_.logicEnable = false;
                // 7.18:任意球时（开球），只有持球球员可以射门
                if(this.selectedBaller_ != null && (this.selectedBaller_.transform.position.z * this.selectedBaller_.team.attackForward.z <= 0 || this.selectedBaller_.hardTime > 0 || PRIVORACoreGameManager.current.canPressShoot == false || (
                    (!PRIVORACoreGameManager.current.isCornerKick && PRIVORACoreGameManager.current.lastHoldingBaller != this.selectedBaller_) 
                    || (PRIVORACoreGameManager.current.isCornerKick && PRIVORACoreGameManager.current.lastHoldingBaller != this.selectedBaller_))))
                {
                    // Shoot is dimmed when the baller is outside the attacking half, in hardTime,
                    // blocked by canPressShoot, or not the manager's lastHoldingBaller. Both
                    // corner-kick branches of the test compare lastHoldingBaller, so corner kicks
                    // and open play use the same holder test. A null selected baller skips this
                    // branch.
                    this.buttonShoot_.logicEnable = false;
                    this.shootButtonCanvasGroup_.alpha = 0.3f;

                    if(playMode_ == PRIVORAPlayMode.HandPlay)
                    {
                        // Even with shooting blocked, HandPlay keeps the manual pass open when
                        // canPressShoot is true and the selected baller is possessingBaller;
                        // otherwise pass is closed and dimmed.
                        if(PRIVORACoreGameManager.current.canPressShoot == false || PRIVORACoreGameManager.current.possessingBaller != this.selectedBaller_)
                        {
                            //传球按钮
                            this.passButtonCanvasGroup_.alpha = 0.3f;
                            this.buttonPass_.closeEnable();
                            //长传引导性按钮
                            this.passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
                            this.tapPassButtonCanvasGroup_.alpha = 0;
                            this.buttonTapPass_.logicEnable = false;
                            
                        }
                        else
                        {
                            //传球按钮
                            this.passButtonCanvasGroup_.alpha = 1;
                            this.buttonPass_.openEnable();
                            //长传引导性按钮
                            this.passEightDirectionImagesCanvasGroup_.alpha = 1;
                            this.tapPassButtonCanvasGroup_.alpha = 0;
                            this.buttonTapPass_.logicEnable = false;
                        }
                    }
                    else if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
                    {
                        this.passButtonCanvasGroup_.alpha = 0;
                        this.buttonPass_.closeEnable();
                        this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                        this.tapPassButtonCanvasGroup_.alpha = 1;
                        // HalfAutoPlay always offers tap-pass here, even when shoot is blocked.
                        this.buttonTapPass_.logicEnable = true;
                    }

                    this.switchButtonCanvasGroup_.alpha = 0;

                    this.defenseButtonCanvasGroup_.alpha = 0.3f;
                    this.buttonSteal_.logicAlpha = false;
                    this.stealButtonCanvasGroup_.alpha = 0;
                    
                }
                else
                {
                    // All shoot conditions hold, or no baller is selected. Shoot is enabled, and
                    // passing follows the play mode.
                    this.buttonShoot_.logicEnable = true;
                    this.shootButtonCanvasGroup_.alpha = 1;
                    if(playMode_ == PRIVORAPlayMode.HandPlay)
                    {
                        this.passButtonCanvasGroup_.alpha = 1;
                        this.buttonPass_.openEnable();
                        //长传引导性按钮
                        this.passEightDirectionImagesCanvasGroup_.alpha = 1;
                        this.tapPassButtonCanvasGroup_.alpha = 0;
                        this.buttonTapPass_.logicEnable = false;
                    }
                    else if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
                    {
                        this.passButtonCanvasGroup_.alpha = 0;
                        this.buttonPass_.closeEnable();
                        this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                        this.tapPassButtonCanvasGroup_.alpha = 1;
                        this.buttonTapPass_.logicEnable = true;
                    }

                    this.switchButtonCanvasGroup_.alpha = 0;

                    this.defenseButtonCanvasGroup_.alpha = 0.3f;
                    this.buttonSteal_.logicAlpha = false;
                    this.stealButtonCanvasGroup_.alpha = 0;
                }
                // Defense and steal do not respond while teamA attacks, whichever branch ran.
                this.buttonDefense_.logicEnable = false;
                this.buttonSteal_.logicEnable = false;
            }
            else
            {
                // teamA is defending. Shoot is dimmed and the manual pass and its arrows are
                // hidden, while defense, steal and switch start enabled before the per-baller
                // checks below narrow them.
                this.shootButtonCanvasGroup_.alpha = 0.3f;
                if(playMode_ == PRIVORAPlayMode.HandPlay)
                {
                    this.switchButtonCanvasGroup_.alpha = 1;
                }
                else if(PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.HalfAutoPlay)
                {
                    this.switchButtonCanvasGroup_.alpha = 0;
                }
                this.passButtonCanvasGroup_.alpha = 0;
                this.buttonPass_.closeEnable();
                this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                this.defenseButtonCanvasGroup_.alpha = 1;
                // In HalfAutoPlay the switch enabled here is turned off again by the HalfAutoPlay
                // block that follows this whole branch.
                this.buttonSwitch_.logicEnable = true;
                this.buttonShoot_.logicEnable = false;
                this.buttonDefense_.logicEnable = true;
                this.buttonSteal_.logicEnable = true;
                this.tapPassButtonCanvasGroup_.alpha = 0;
                this.buttonTapPass_.logicEnable = false;

                // Same hp, hardTime and side-tackle cooldown rule as on the team-switch frame,
                // checked here every normal-play frame.
                if(this.selectedBaller_ != null && this.selectedBaller_.hpMaxValue != 0)
                {
                    if((float)this.selectedBaller_.hpValue/(float)this.selectedBaller_.hpMaxValue >= this.hpLimit 
                    && this.selectedBaller_.hardTime <= 0 
                    && ((Time.time - this.selectedBaller_.lastTapSideTackleTime) > PRIVORACoreGameManager.current.SideTackleCountDownTime))
                    {
                        this.buttonDefense_.logicEnable = true;
                        this.defenseButtonCanvasGroup_.alpha = 1;
                    }
                    else
                    {
                        this.buttonDefense_.logicEnable = false;
                        this.defenseButtonCanvasGroup_.alpha = 0.3f;
                    }

                    // Steal has its own cooldown. With Time.time 30, lastTapStealTime 29.2 and
                    // StealCountDownTime 1, only 0.8 has passed, so steal stays visible
                    // (logicAlpha true) but dimmed and disabled.
                    if((Time.time - this.selectedBaller_.lastTapStealTime) > PRIVORACoreGameManager.current.StealCountDownTime)
                    {
                        this.buttonSteal_.logicEnable = true;
                        this.buttonSteal_.logicAlpha = true;
                        this.stealButtonCanvasGroup_.alpha = 1;
                    }
                    else
                    {
                        this.buttonSteal_.logicEnable = false;
                        this.buttonSteal_.logicAlpha = true;
                        this.stealButtonCanvasGroup_.alpha = 0.3f;
                    }
                }
                else
                {
                    // With no selected baller, or with hpMaxValue 0, both defensive buttons are
                    // dimmed and disabled, while steal keeps logicAlpha true.
                    this.buttonDefense_.logicEnable = false;
                    this.defenseButtonCanvasGroup_.alpha = 0.3f;

                    this.buttonSteal_.logicEnable = false;
                    this.buttonSteal_.logicAlpha = true;
                    this.stealButtonCanvasGroup_.alpha = 0.3f;
                }
            }
            //开球点、开球
            if(matchState_ == PRIVORAMatchState.FreeKick || matchState_ == PRIVORAMatchState.LineHandBall)
            {
                // FreeKick and LineHandBall dim skill and shoot and close both pass controls after
                // the team rules above. The skill disabled here is turned on again by the
                // readiness check below if the skill is ready.
                this.skillButtonCanvasGroup_.alpha = 0.3f;
                this.shootButtonCanvasGroup_.alpha = 0.3f;
                if(playMode_ == PRIVORAPlayMode.HandPlay)
                {
                    this.passButtonCanvasGroup_.alpha = 0.3f;
                    this.buttonPass_.closeEnable();
                    this.passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
                    this.tapPassButtonCanvasGroup_.alpha = 0;
                    this.buttonTapPass_.logicEnable = false;
                }
                else if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
                {
                    this.passButtonCanvasGroup_.alpha = 0;
                    this.buttonPass_.closeEnable();
                    this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                    this.tapPassButtonCanvasGroup_.alpha = 0;
                    this.buttonTapPass_.logicEnable = false;
                }
                this.buttonShoot_.logicEnable = false;
                this.skillButton_.logicEnable = false;
            }
            //根据战术技能释放条件
            bool ready = false;

            // Skill readiness needs a selected baller; ready stays false otherwise. Because of
            // this, the later checks guarded by ready can read selectedBaller_ without a null
            // test.
            if(this.selectedBaller_ != null)
            {
                var skillAI = this.selectedBaller_.findSkillAI();
                // isUnLock is called with 1, and its result is required before the skill condition
                // can make ready true.
                var unlock = this.selectedBaller_.isUnLock(1);

                var skillData = this.selectedBaller_.data.skills[0];
                var cond = skillData.tapAICondition;

                if(cond != null)
                {
                    // ready needs all of these: unlock, the skill's tapAICondition accepting this
                    // baller and its skill AI, no hardTime, the skill cooldown passed, and
                    // activeSkillPoints not above the team's points. For example, a skill costing
                    // 3 points while the team holds 2 fails the last test, so the button dims. A
                    // null tapAICondition leaves ready false.
                    ready = (unlock && cond.ready(this.selectedBaller_, skillAI, null)) 
                        && this.selectedBaller_.hardTime <= 0 
                        && ((Time.time - this.selectedBaller_.lastTapSkillTime) > this.selectedBaller_.SkillCountDownTime)
                        && (this.selectedBaller_.data.activeSkillPoints <= this.selectedBaller_.team.data.points);
                }

                // Skill types 1, 2 and 4 also need the ball while teamA attacks. Outside a corner
                // kick the baller must be possessingBaller, and during one lastHoldingBaller; when
                // teamA is not attacking this extra test is skipped.
                if(ready == true)
                {
                    //弹跳冲撞和地滚球传中
                    if(skillData.skillType == 2 || skillData.skillType == 1 || skillData.skillType == 4)
                    {
                        //长传的情况
                        if(PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamA && !PRIVORACoreGameManager.current.isCornerKick
                            && PRIVORACoreGameManager.current.possessingBaller != this.selectedBaller_)
                        {
                            ready = false;
                        }
                        //任意球传中
                        else if(PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamA && PRIVORACoreGameManager.current.isCornerKick
                            && PRIVORACoreGameManager.current.lastHoldingBaller != this.selectedBaller_)
                        {
                            ready = false;
                        }
                    }
                }
            }
            if(ready == true)
            {
                // When canPressSkillShoot is false, types 2, 5, 6, 7 and 9 are held back even if
                // otherwise ready.
                if(!PRIVORACoreGameManager.current.canPressSkillShoot)
                {
                    if(selectedBaller_.data.skills[0].skillType == 2 || selectedBaller_.data.skills[0].skillType == 5 || selectedBaller_.data.skills[0].skillType == 6 || selectedBaller_.data.skills[0].skillType == 7 ||selectedBaller_.data.skills[0].skillType == 9)
                    {
                        //有效传球
                        ready = false;
                    }
                }
            }

            if(ready == true)
            {
                // Ready skills drive skillFxGreen_. Types 5, 6 and 7 show it, except type 5 with
                // id 1173, which shows it only within skill range and, out of range, leaves it as
                // it was.
                if(selectedBaller_.data.skills[0].skillType == 5 
                || selectedBaller_.data.skills[0].skillType == 6 
                || selectedBaller_.data.skills[0].skillType == 7)
                {
                    //张玉宁出球
                    if(selectedBaller_.data.skills[0].skillType == 5 
                        && selectedBaller_.data.skills[0].id == 1173)
                    {
                        float disPersent = 0.2f;
                        // The range test compares the distance from the baller to the opposing
                        // goalmouth center with the distance getDistanseByExpression2 returns for
                        // this baller and 0.2; at or below that distance the effect is shown.
                        float distance = this.selectedBaller_.disBetweenTwoPoints(this.selectedBaller_.transform.position, this.selectedBaller_.theOtherTeam.goalmouthCenterPoint);
                        float skillDistance = PRIVORACoreGameManager.current.getDistanseByExpression2(this.selectedBaller_, disPersent);
                        if(distance <= skillDistance)
                        {
                            if(this.skillFxGreen_ && this.skillFxGreen_.activeSelf == false)
                            {
                                this.skillFxGreen_.gameObject.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        if(this.skillFxGreen_ && this.skillFxGreen_.activeSelf == false)
                        {
                            this.skillFxGreen_.gameObject.SetActive(true);
                        }
                    }
                }
                else if(selectedBaller_.data.skills[0].skillType == 2)
                {
                    // Type 2 uses the same range test, but when out of range it hides the effect
                    // unless the guide flag is set.
                    float disPersent = 0.2f;
                    float distance = this.selectedBaller_.disBetweenTwoPoints(this.selectedBaller_.transform.position, this.selectedBaller_.theOtherTeam.goalmouthCenterPoint);
                    float skillDistance = PRIVORACoreGameManager.current.getDistanseByExpression2(this.selectedBaller_, disPersent);
                    if(distance <= skillDistance)
                    {
                        if(this.skillFxGreen_ && this.skillFxGreen_.activeSelf == false)
                        {
                            this.skillFxGreen_.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (this.skillFxGreen_ && this.skillFxGreen_.activeSelf && !this.isUseTrainGameDownPassCenter)
                        {
                            this.skillFxGreen_.gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    // Any other ready type hides the effect, again unless the guide flag is set.
                    if(this.skillFxGreen_ && this.skillFxGreen_.activeSelf && !this.isUseTrainGameDownPassCenter)
                    {
                        this.skillFxGreen_.gameObject.SetActive(false);
                    }
                }
                // A ready skill is shown at full alpha and enabled, which overrides the free-kick
                // dimming above; the locking blocks further down can still turn it off.
                this.skillButtonCanvasGroup_.alpha = 1;
                this.skillButton_.logicEnable = true;
                //开球点
                if(matchState_ == PRIVORAMatchState.FreeKick ||matchState_ ==PRIVORAMatchState.LineHandBall)
                {

                    // The countdown animation runs only when the current attacking team's object
                    // is named "PRIVORATeamA"; the other side never sees it.
                    if (currentTeam_.gameObject.name.Equals("PRIVORATeamA"))
                    {
                        //缩放动画显示与否
                        if (PRIVORACoreGameManager.current.isShowCountImage)
                        {
                            // isShowCountImage chooses between running the scale animation with
                            // the countdown visible and the resting scale with the countdown
                            // hidden. If the team-name test above fails, the animator and
                            // countdown keep their previous state.
                            this.skillButtonScale_.enabled = true;
                            this.countTime_.gameObject.SetActive(true);
                        }
                        else
                        {
                            this.skillButtonScale_.enabled = false;
                            this.skillButtonScale_.transform.localScale = new Vector3(1,1,1);
                            this.countTime_.gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    // Outside free kicks a ready skill has no countdown, so the animator stops and
                    // the scale returns to 1.
                    this.skillButtonScale_.enabled = false;
                    this.skillButtonScale_.transform.localScale = new Vector3(1,1,1);
                    this.countTime_.gameObject.SetActive(false);
                }
            }
            else
            {
                //传中
                if(this.skillFxGreen_ && this.skillFxGreen_.activeSelf && !this.isUseTrainGameDownPassCenter)
                {
                    // Not ready: the effect is hidden unless the guide flag is set, the button is
                    // dimmed and disabled, and the countdown is reset the same way as in
                    // beginStart.
                    this.skillFxGreen_.gameObject.SetActive(false);
                }
                this.skillButtonCanvasGroup_.alpha = 0.3f;
                this.skillButton_.logicEnable = false;
                this.skillButtonScale_.enabled = false;
                this.skillButtonScale_.transform.localScale = new Vector3(1,1,1);
                this.countTime_.gameObject.SetActive(false);
            }
        }

        //改为对方球员持球时的点击效果
        if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
        {
            // Final HalfAutoPlay step. Manual pass and switch stay hidden and disabled whatever
            // the branches above set, and tap-pass is shown only for a selected baller on the
            // attacking team. With no selected baller, tap-pass keeps its active state.
            this.buttonSwitch_.logicEnable = false;
            this.passButtonCanvasGroup_.alpha = 0;
            this.buttonPass_.closeEnable();
            this.passEightDirectionImagesCanvasGroup_.alpha = 0;
            this.switchButtonCanvasGroup_.alpha = 0;
            if(this.selectedBaller_ != null)
            {
                if(this.selectedBaller_.team == PRIVORACoreGameManager.current.currentAttackingTeam)
                {
                    this.buttonTapPass_.transform.gameObject.SetActive(true);
                }
                else
                {
                    this.buttonTapPass_.transform.gameObject.SetActive(false);
                }
            }
        }
        else if(playMode_ == PRIVORAPlayMode.HandPlay)
        {
            // Final HandPlay step. The attacking side sees the manual pass group and the defending
            // side the switch group, and tap-pass is hidden; with no selected baller nothing
            // changes here.
            if(this.selectedBaller_ != null)
            {
                if(this.selectedBaller_.team == PRIVORACoreGameManager.current.currentAttackingTeam)
                {
                    this.buttonPass_.transform.parent.gameObject.SetActive(true);
                    this.buttonSwitch_.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    this.buttonPass_.transform.parent.gameObject.SetActive(false);
                    this.buttonSwitch_.transform.parent.gameObject.SetActive(true);
                }

                this.buttonTapPass_.transform.gameObject.SetActive(false);
            }
        }

        if(matchState_ == PRIVORAMatchState.CornerKick || matchState_ == PRIVORAMatchState.CornerKickNext)
        {
            // In the CornerKick and CornerKickNext states, before the manager's isCornerKick flag
            // is set, every button is locked while the alphas show a dimmed attacking or defending
            // preview.
            if(!PRIVORACoreGameManager.current.isCornerKick)
            {
                if(this.selectedBaller_)
                {
                    this.canvasGroup_.alpha = 1;
                    if(this.selectedBaller_.team == PRIVORACoreGameManager.current.currentAttackingTeam)
                    {
                        //这个变量使用effect强制改变的时候，注意使用的倍数问题，
                        if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
                        {
                            this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                            this.passButtonCanvasGroup_.alpha = 0;
                            this.tapPassButtonCanvasGroup_.alpha = 0.3f;
                        }
                        else if(playMode_ == PRIVORAPlayMode.HandPlay)
                        {
                            this.passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
                            this.passButtonCanvasGroup_.alpha = 0.3f;
                            this.tapPassButtonCanvasGroup_.alpha = 0;
                            // In HandPlay the attacking preview also shows steal dimmed with
                            // logicAlpha true.
                            this.buttonSteal_.logicAlpha = true;
                            this.stealButtonCanvasGroup_.alpha = 0.3f;
                        }
                        this.shootButtonCanvasGroup_.alpha = 0.3f;
                        this.skillButtonCanvasGroup_.alpha = 0.3f;
                        this.switchButtonCanvasGroup_.alpha = 0;
                        this.defenseButtonCanvasGroup_.alpha = 0;
                    }
                    else
                    {
                        this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                        this.passButtonCanvasGroup_.alpha = 0;
                        this.tapPassButtonCanvasGroup_.alpha = 0;
                        this.shootButtonCanvasGroup_.alpha = 0;
                        this.skillButtonCanvasGroup_.alpha = 0.3f;
                        this.switchButtonCanvasGroup_.alpha = 0.3f;
                        this.defenseButtonCanvasGroup_.alpha = 0.3f;
                        this.buttonSteal_.logicAlpha = true;
                        this.stealButtonCanvasGroup_.alpha = 0.3f;
                    }
                    // These locks run whichever side the baller is on, so no button responds until
                    // the manager sets isCornerKick.
                    this.buttonPass_.closeEnable();
                    this.buttonTapPass_.logicEnable = false;
                    this.buttonShoot_.logicEnable = false;
                    this.skillButton_.logicEnable = false;
                    this.buttonSwitch_.logicEnable = false;
                    this.buttonSteal_.logicEnable = false;
                    this.buttonDefense_.logicEnable = false;
                }
            }
        }

        //射门动画-解释类似传球手搏
        if(this.isShootStarting_ || PRIVORACoreGameManager.current.football.isTapShootButton)
        {
            // While a shot is starting or the shoot button has been tapped, the panel is locked
            // the same way. Attackers see dimmed pass and shoot, defenders see dimmed skill,
            // switch and defense, and no button accepts input.
            if(this.selectedBaller_)
            {
                this.canvasGroup_.alpha = 1;
                if(this.selectedBaller_.team == PRIVORACoreGameManager.current.currentAttackingTeam)
                {
                    //这个变量使用effect强制改变的时候，注意使用的倍数问题，
                    if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
                    {
                        this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                        this.passButtonCanvasGroup_.alpha = 0;
                        this.tapPassButtonCanvasGroup_.alpha = 0.3f;
                    }
                    else if(playMode_ == PRIVORAPlayMode.HandPlay)
                    {
                        this.passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
                        this.passButtonCanvasGroup_.alpha = 0.3f;
                        this.tapPassButtonCanvasGroup_.alpha = 0;
                        this.buttonSteal_.logicAlpha = true;
                        this.stealButtonCanvasGroup_.alpha = 0.3f;
                    }

                    this.shootButtonCanvasGroup_.alpha = 0.3f;
                    this.skillButtonCanvasGroup_.alpha = 0.3f;
                    this.switchButtonCanvasGroup_.alpha = 0;
                    this.defenseButtonCanvasGroup_.alpha = 0;
                }
                else
                {
                    //传球按钮
                    this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                    this.passButtonCanvasGroup_.alpha = 0;
                    this.tapPassButtonCanvasGroup_.alpha = 0;
                    this.shootButtonCanvasGroup_.alpha = 0;
                    this.skillButtonCanvasGroup_.alpha = 0.3f;
                    this.switchButtonCanvasGroup_.alpha = 0.3f;
                    this.defenseButtonCanvasGroup_.alpha = 0.3f;
                    // Unlike the corner-kick preview, defenders here get a hidden steal button
                    // with logicAlpha false.
                    this.buttonSteal_.logicAlpha = false;
                    this.stealButtonCanvasGroup_.alpha = 0;
                }
                this.buttonPass_.closeEnable();
                this.buttonTapPass_.logicEnable = false;
                this.buttonShoot_.logicEnable = false;
                this.skillButton_.logicEnable = false;
                this.buttonSwitch_.logicEnable = false;
                this.buttonSteal_.logicEnable = false;
                this.buttonDefense_.logicEnable = false;
            }
        }

        //开球动画
        if(matchState_ == PRIVORAMatchState.KickStart)
        {
            // KickStart uses the same locked layout. Attackers in HandPlay get a hidden steal
            // button, and defenders a dimmed steal button with logicAlpha true.
            if(this.selectedBaller_)
            {
                this.canvasGroup_.alpha = 1;
                if(this.selectedBaller_.team == PRIVORACoreGameManager.current.currentAttackingTeam)
                {
                    //这个变量使用effect强制改变的时候，注意使用的倍数问题，
                    if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
                    {
                        this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                        this.passButtonCanvasGroup_.alpha = 0;
                        this.tapPassButtonCanvasGroup_.alpha = 0.3f;
                    }
                    else if(playMode_ == PRIVORAPlayMode.HandPlay)
                    {
                        this.passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
                        this.passButtonCanvasGroup_.alpha = 0.3f;
                        this.tapPassButtonCanvasGroup_.alpha = 0;
                        this.stealButtonCanvasGroup_.alpha = 0;
                        this.buttonSteal_.logicAlpha = false;
                    }

                    this.shootButtonCanvasGroup_.alpha = 0.3f;
                    this.skillButtonCanvasGroup_.alpha = 0.3f;
                    this.switchButtonCanvasGroup_.alpha = 0;
                    this.defenseButtonCanvasGroup_.alpha = 0;
                }
                else
                {
                    //传球按钮
                    this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                    this.passButtonCanvasGroup_.alpha = 0;
                    this.tapPassButtonCanvasGroup_.alpha = 0;
                    this.shootButtonCanvasGroup_.alpha = 0;
                    this.skillButtonCanvasGroup_.alpha = 0.3f;
                    this.switchButtonCanvasGroup_.alpha = 0.3f;
                    this.defenseButtonCanvasGroup_.alpha = 0.3f;
                    this.stealButtonCanvasGroup_.alpha = 0.3f;
                    this.buttonSteal_.logicAlpha = true;
                }
                this.buttonPass_.closeEnable();
                this.buttonTapPass_.logicEnable = false;
                this.buttonShoot_.logicEnable = false;
                this.skillButton_.logicEnable = false;
                this.buttonSwitch_.logicEnable = false;
                this.buttonSteal_.logicEnable = false;
                this.buttonDefense_.logicEnable = false;
            }
        }

        if(matchState_ == PRIVORAMatchState.KickOff)
        {
            // KickOff repeats the KickStart layout and locks.
            if(this.selectedBaller_)
            {
                this.canvasGroup_.alpha = 1;
                if(this.selectedBaller_.team == PRIVORACoreGameManager.current.currentAttackingTeam)
                {
                    //这个变量使用effect强制改变的时候，注意使用的倍数问题，
                    if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
                    {
                        this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                        this.passButtonCanvasGroup_.alpha = 0;
                        this.tapPassButtonCanvasGroup_.alpha = 0.3f;
                    }
                    else if(playMode_ == PRIVORAPlayMode.HandPlay)
                    {
                        this.passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
                        this.passButtonCanvasGroup_.alpha = 0.3f;
                        this.tapPassButtonCanvasGroup_.alpha = 0;
                        this.stealButtonCanvasGroup_.alpha = 0;
                        this.buttonSteal_.logicAlpha = false;
                    }

                    this.shootButtonCanvasGroup_.alpha = 0.3f;
                    this.skillButtonCanvasGroup_.alpha = 0.3f;
                    this.switchButtonCanvasGroup_.alpha = 0;
                    this.defenseButtonCanvasGroup_.alpha = 0;
                }
                else
                {
                    //传球按钮
                    this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                    this.passButtonCanvasGroup_.alpha = 0;
                    this.tapPassButtonCanvasGroup_.alpha = 0;
                    this.shootButtonCanvasGroup_.alpha = 0;
                    this.skillButtonCanvasGroup_.alpha = 0.3f;
                    this.switchButtonCanvasGroup_.alpha = 0.3f;
                    this.defenseButtonCanvasGroup_.alpha = 0.3f;
                    this.stealButtonCanvasGroup_.alpha = 0.3f;
                    this.buttonSteal_.logicAlpha = true;
                }
                this.buttonPass_.closeEnable();
                this.buttonTapPass_.logicEnable = false;
                this.buttonShoot_.logicEnable = false;
                this.skillButton_.logicEnable = false;
                this.buttonSwitch_.logicEnable = false;
                this.buttonSteal_.logicEnable = false;
                this.buttonDefense_.logicEnable = false;
            }
        }

        if(this.isCornerKick_)
        {

            // While the mirrored corner-kick flag is set, an attacking selected baller gets dimmed
            // pass visuals and closed passing; shoot and skill are left to the earlier rules.
            if(this.selectedBaller_ && this.selectedBaller_.team == PRIVORACoreGameManager.current.currentAttackingTeam)
            {
                if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
                {
                    this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                    this.passButtonCanvasGroup_.alpha = 0;
                    this.tapPassButtonCanvasGroup_.alpha = 0.3f;
                }
                else if(playMode_ == PRIVORAPlayMode.HandPlay)
                {
                    this.passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
                    this.passButtonCanvasGroup_.alpha = 0.3f;
                    this.tapPassButtonCanvasGroup_.alpha = 0;
                }
                
                this.buttonPass_.closeEnable();
                this.buttonTapPass_.logicEnable = false;
            }
        }
        
        //6v6seq for 己方球员A抢断->然后他自己传球，绿色下面的点接住
        if(this.selectedBaller_ 
            && this.selectedBaller_.team == PRIVORACoreGameManager.current.currentAttackingTeam
            && this.selectedBaller_ != PRIVORACoreGameManager.current.possessingBaller)
        {
            // An attacking baller who does not hold the ball cannot pass, so pass visuals dim and
            // both pass controls close. This runs after the normal-play rules, so it overrides any
            // pass opened earlier in this frame.
            if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
            {
                this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                this.passButtonCanvasGroup_.alpha = 0;
                
                this.tapPassButtonCanvasGroup_.alpha = 0.3f;
            }
            else if(playMode_ == PRIVORAPlayMode.HandPlay)
            {
                this.passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
                this.passButtonCanvasGroup_.alpha = 0.3f;
                this.tapPassButtonCanvasGroup_.alpha = 0;
            }
            
            this.buttonPass_.closeEnable();
            this.buttonTapPass_.logicEnable = false;
        }
        
        
        //持球球员为守门员
        if(this.lastHoldingBaller_ && this.lastHoldingBaller_.positionType == PRIVORACardPostionMini.GK)
        {
            // When the last ball holder is a goalkeeper, the root group is shown at full alpha and
            // every button is locked. This block runs last, so it wins over every earlier rule.
            this.canvasGroup_.alpha = 1;
            // A keeper on the defending team gives the attacking-preview layout, with dimmed pass,
            // shoot and skill; a keeper on the other team gives the defending-preview layout with
            // hidden pass and shoot.
            if(this.lastHoldingBaller_.team == PRIVORACoreGameManager.current.currentDefensingTeam)
            {
                //这个变量使用effect强制改变的时候，注意使用的倍数问题，
                if(playMode_ == PRIVORAPlayMode.HalfAutoPlay)
                {
                    this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                    this.passButtonCanvasGroup_.alpha = 0;
                    this.tapPassButtonCanvasGroup_.alpha = 0.3f;
                }
                else if(playMode_ == PRIVORAPlayMode.HandPlay)
                {
                    this.passEightDirectionImagesCanvasGroup_.alpha = 0.3f;
                    this.passButtonCanvasGroup_.alpha = 0.3f;
                    this.tapPassButtonCanvasGroup_.alpha = 0;
                    this.buttonSteal_.logicAlpha = true;
                    this.stealButtonCanvasGroup_.alpha = 0.3f;
                }

                this.shootButtonCanvasGroup_.alpha = 0.3f;
                this.skillButtonCanvasGroup_.alpha = 0.3f;
                this.switchButtonCanvasGroup_.alpha = 0;
                this.defenseButtonCanvasGroup_.alpha = 0;
            }
            else
            {
                //传球按钮
                this.passEightDirectionImagesCanvasGroup_.alpha = 0;
                this.passButtonCanvasGroup_.alpha = 0;
                this.tapPassButtonCanvasGroup_.alpha = 0;
                this.shootButtonCanvasGroup_.alpha = 0;
                this.skillButtonCanvasGroup_.alpha = 0.3f;
                this.switchButtonCanvasGroup_.alpha = 0.3f;
                this.defenseButtonCanvasGroup_.alpha = 0.3f;
                this.buttonSteal_.logicAlpha = false;
                this.stealButtonCanvasGroup_.alpha = 0;
            }
            // Same full lock as the shot and kick-off blocks: pass closed and every other button's
            // logicEnable false.
            this.buttonPass_.closeEnable();
            this.buttonTapPass_.logicEnable = false;
            this.buttonShoot_.logicEnable = false;
            this.skillButton_.logicEnable = false;
            this.buttonSwitch_.logicEnable = false;
            this.buttonSteal_.logicEnable = false;
            this.buttonDefense_.logicEnable = false;
        }
        
    }

}
