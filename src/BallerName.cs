/*
 * Drives a player's name plate: it picks plain or starred name text from the player's FIFA
 * ability, shows a team-coloured fill bar for HP progress, toggles the yellow-card, state-buff and
 * goalkeeper save-limit markers, and animates HP changes. setBallerStar stores the baller that
 * checkYellowCard, setStateBuff, checkTips, refreshName and setCutBloodAnimation read, so it has
 * to run first. Team A and team B each have their own slide and mask, and each method shows one
 * side and hides the other. The busy flag lets only one HP animation run at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallerName: MonoBehaviour {
    /// <summary>
    /// True while setCutBloodAnimation is stepping the mask; a second call made meanwhile does
    /// nothing.
    /// </summary>
    public bool busy;
    [SerializeField]
    private Image teamASlide_;
    [SerializeField]
    private Image teamBSlide_;
    [SerializeField]
    private RectTransform teamAMask_;
    [SerializeField]
    private RectTransform teamBMask_;
    [SerializeField]
    private Text nameText_;
    [SerializeField]
    private Text starNameText_;
    [SerializeField]
    private Image purpleStar_;
    [SerializeField]
    private Image yellowStar_;
    public Image yellowCard_;
    public GameObject tips_;
    public Text tipsText_;
    public Image stateBuffImage_;
    /// <summary>
    /// Holds the parent object's RectTransform, not this object's, and is set in Awake.
    /// </summary>
    public RectTransform rectTrans {
        get;
        private set;
    }
    /// <summary>
    /// Width of the team A mask rect as laid out when Awake ran.
    /// </summary>
    private float maskInitWidth_;
    //HP条
    private Image maskImage_;
    /// <summary>
    /// maskImage_ starts as team A's mask Image so the null guard in setCutBloodAnimation can pass;
    /// the coroutine then switches it to the mask of the baller's own team.
    /// </summary>
    private void Awake() {
        rectTrans = transform.parent.transform as RectTransform;
        maskInitWidth_ = teamAMask_.rect.width;
        maskImage_ = teamAMask_.gameObject.GetComponent<Image>();
        busy = false;
    }

    [HideInInspector]
    public Baller baller;
    /// <summary>
    /// Thresholds come from the CardFIFAAbility entry with id 1. Below level3 shows the plain name;
    /// from level3 up to but not including level4 shows the starred name with the purple star;
    /// level4 or above shows the starred name with the yellow star. Example: with level3 80 and
    /// level4 90, ability 85 gets the purple star.
    /// </summary>
    public void setBallerStar(Baller baller) {
        int ffAbility = baller.data.FIFAAbility;
        this.baller = baller;
        CardFIFAAbility tmpCardFIFAAbility = CCEntityFactory.create<CardFIFAAbility>(1);
        if(ffAbility >= tmpCardFIFAAbility.level3 && ffAbility < tmpCardFIFAAbility.level4) {
            starNameText_.gameObject.SetActive(true);
            nameText_.gameObject.SetActive(false);
            yellowStar_.gameObject.SetActive(false);
            purpleStar_.gameObject.SetActive(true);
        }
        else if(ffAbility >= tmpCardFIFAAbility.level4) {
            starNameText_.gameObject.SetActive(true);
            nameText_.gameObject.SetActive(false);
            yellowStar_.gameObject.SetActive(true);
            purpleStar_.gameObject.SetActive(false);
        }
        else {
            starNameText_.gameObject.SetActive(false);
            nameText_.gameObject.SetActive(true);
            yellowStar_.gameObject.SetActive(false);
            purpleStar_.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Both texts get the name because setBallerStar decides which one is visible.
    /// </summary>
    public void setNameText(string name,bool isTeamA) {
        starNameText_.text = name;
        nameText_.text = name;
        if(isTeamA) {
            teamASlide_.gameObject.SetActive(true);
            teamBSlide_.gameObject.SetActive(false);
        }
        else {
            teamASlide_.gameObject.SetActive(false);
            teamBSlide_.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// value goes to Image.fillAmount, which Unity clamps to 0..1.
    /// </summary>
    public void setSlideValue(float value,bool isTeamA) {
        if(isTeamA) {
            teamASlide_.gameObject.SetActive(true);
            teamBSlide_.gameObject.SetActive(false);
            teamASlide_.fillAmount = value;
        }
        else {
            teamASlide_.gameObject.SetActive(false);
            teamBSlide_.gameObject.SetActive(true);
            teamBSlide_.fillAmount = value;
        }

    }

    /// <summary>
    /// The card is shown when the team reports a yellow card for this baller and hidden otherwise;
    /// the active-state checks mean only a change of state does anything.
    /// </summary>
    public void checkYellowCard() {
        if(baller.team.isHasYellowCard(baller)) {
            if(yellowCard_ != null && !yellowCard_.gameObject.activeSelf) {
                yellowCard_.gameObject.SetActive(true);
                // When CardState is above 1, the card moves 13.11 units left each time it is
                // switched on.
                if(baller.data.CardState > 1) {
                    yellowCard_.gameObject.transform.localPosition = yellowCard_.gameObject.transform.localPosition + new Vector3(-13.11f,0,0);
                }
            }
               
        }
        else {
            if(yellowCard_ != null && yellowCard_.gameObject.activeSelf) {
                yellowCard_.gameObject.SetActive(false);
            }
        }
    }
    // 设置状态加成
    public void setStateBuff() {
        // Team B sprites start at 11 and team A sprites start at 1, offset by CardState; a state
        // of zero or below falls back to the first sprite of the team's range. Example: CardState
        // 3 gives sprite 13 for team B and sprite 3 for team A.
        if(baller != null && stateBuffImage_ != null) {
            if(baller.team == CoreGameManager.current.teamB) {
                if(baller.data.CardState <= 0) {
                    stateBuffImage_.sprite = CMM.current.ui.createSprite<CardState>(11);
                }
                else {
                    stateBuffImage_.sprite = CMM.current.ui.createSprite<CardState>(10 + baller.data.CardState);
                }
            }
            else {
                if(baller.data.CardState <= 0) {
                    stateBuffImage_.sprite = CMM.current.ui.createSprite<CardState>(1);
                }
                else {
                    stateBuffImage_.sprite = CMM.current.ui.createSprite<CardState>(baller.data.CardState);
                }
            }

        }
    }

    // 检查扑救点限制
    public void checkTips () {
        // Only a goalkeeper with a positive kick-off percentage limit gets the tip, and its text
        // ends with that limit and a percent sign.
        if(baller.positionType == CardPostionMini.GK && baller.data.kickOffPercentageLimit > 0) {
            if(tips_ != null && !tips_.gameObject.activeSelf) {
                tips_.gameObject.SetActive(true);
            }
            tipsText_.text = "扑救" + baller.data.kickOffPercentageLimit.ToString() + "%";
        }
        else {
            if(tips_ != null && tips_.gameObject.activeSelf) {
                tips_.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reapplies the stored baller's name to both texts and sets the fill to hpProgress on the
    /// slide of the baller's team.
    /// </summary>
    public void refreshName() {
        if(baller != null) {
            nameText_.text = baller.data.name;
            starNameText_.text = baller.data.name;
            setSlideValue(baller.hpProgress,baller.team == CoreGameManager.current.teamA ? true : false);
        }
    }

    public void setText(string txt) {
        nameText_.text = txt;
    }
    public void setNameTextColor(Color color) {
        nameText_.color = color;
    }

    /// <summary>
    /// Clearing busy on each enable keeps an HP animation that stopped before its end from blocking
    /// every later run.
    /// </summary>
    private void OnEnable() {
        busy = false;
    }
    public IEnumerator setCutBloodAnimation() {
        // The bar restarts from lastHpValue / hpMaxValue and moves toward hpProgress; the
        // direction comes from comparing hpValue with lastHpValue.
        if(maskImage_ != null &&  baller != null && maskImage_.fillAmount != baller.hpProgress && baller != null && !busy) {
            busy = true;
            var lastValue = baller.lastHpValue;
            var hpValue = baller.hpValue;
            var targetMaxValue = baller.hpMaxValue;
            bool proxyHasNext = false;
            bool addBlood = false;
            if(hpValue > lastValue) {
                addBlood = true;
            }
            if(baller.team == CoreGameManager.current.teamA) {
                teamAMask_.gameObject.SetActive(true);
                teamBMask_.gameObject.SetActive(false);
                maskImage_ = teamAMask_.gameObject.GetComponent<Image>();
            }
            else {
                teamAMask_.gameObject.SetActive(false);
                teamBMask_.gameObject.SetActive(true);
                maskImage_ = teamBMask_.gameObject.GetComponent<Image>();
            }
            maskImage_.fillAmount = lastValue / targetMaxValue;

            while(!proxyHasNext) {
                if(addBlood) {
                    if(maskImage_.fillAmount >= baller.hpProgress) {
                        maskImage_.fillAmount = baller.hpProgress;
                        proxyHasNext = true;
                    }
                    else {
                        // Each frame adds a fixed 0.01 plus 1.2% of the remaining gap. Example:
                        // fill 0.2 with target 0.7 becomes 0.2 + 0.01 + 0.5 * 0.012 = 0.216.
                        maskImage_.fillAmount = maskImage_.fillAmount + 0.01f + (baller.hpProgress - maskImage_.fillAmount) * 0.012f;
                    }

                }
                else {
                    // Overshoot is clamped to hpProgress, which is read fresh every frame, so a
                    // change during the animation becomes the new target.
                    if(maskImage_.fillAmount <= baller.hpProgress) {
                        maskImage_.fillAmount = baller.hpProgress;
                        proxyHasNext = true;
                    }
                    else {
                        // Example: fill 0.8 with target 0.3 becomes 0.8 - 0.01 - 0.5 * 0.012 =
                        // 0.784.
                        maskImage_.fillAmount = maskImage_.fillAmount - 0.01f - (maskImage_.fillAmount - baller.hpProgress) * 0.012f;
                    }

                }
                // One step per frame; from a gap of 0.5 the steps shrink from 0.016 toward 0.01,
                // so the bar arrives in about 40 frames.
                yield return new WaitForEndOfFrame();
            }
            // Both masks are hidden at the end, so only the slide shows HP between animations.
            teamAMask_.gameObject.SetActive(false);
            teamBMask_.gameObject.SetActive(false);
            busy = false;
        }

    }
}
