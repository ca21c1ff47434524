/*
 * Shows one team's score on a UI text and animates changes to it. Start waits for the teams, then
 * tracks teamB when pvpState is "runasclient" and teamA otherwise, and caches that team's points
 * and the child components; Update does nothing until Start has set text_. Each frame a timer
 * awards both teams periodic points, the shown score moves toward the team's real score with a
 * scale pulse and floating text, and a bonus effect is toggled. setIsUseSkill and setPlayNumber
 * switch on the larger skill pulses, and runPointAddFX flies an icon in from a world position.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class PRIVORAGamePoint : MonoBehaviour
{
    private Text text_;
    private PRIVORAIconFX iconFX_;
    private PRIVORAGamePointIcon icon_;
    /// <summary>
    /// Score currently shown in text_; updateValue moves it toward the tracked team's real points.
    /// </summary>
    private int cachePoints_;

    public PRIVORAGamePointIcon icon2_;

    private bool isUseSkill_;
    private int playNumber_;
    [SerializeField]
    private Image progress_;
    [SerializeField]
    protected GameObject addFx_;
    [SerializeField]
    protected GameObject junlintianxiaFx_;
    /// <summary>
    /// Stays false until the first pulse, so addFx_ is not replayed on the very first score change.
    /// </summary>
    private bool notFirstLoad;
    private IEnumerator floatingTextAnimation_;

    private Vector3 resetPos_;

    /// <summary>
    /// Seconds gathered toward the next timed point award; the remainder is kept after each award.
    /// </summary>
    private float pointTime_;

    IEnumerator Start()
    {
        // Waits until teamA exists; a side that starts at zero points is initialised as well.
        while (PRIVORACoreGameManager.current.teamA == null)
        {
            yield return new WaitForEndOfFrame();
        }

        addFx_.gameObject.SetActive(false);

        if (DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient")
        {
            cachePoints_ = PRIVORACoreGameManager.current.teamA.data.points;
        }
        else
        {
            cachePoints_ = PRIVORACoreGameManager.current.teamB.data.points;
        }

        text_ = GetComponentInChildren<Text>();
        text_.text = "" + cachePoints_;
        icon_ = GetComponentInChildren<PRIVORAGamePointIcon>();
        icon2_ = icon_.transform.GetChild(0).GetComponent<PRIVORAGamePointIcon>();
        iconFX_ = this.PRIVORAGetAnyComponent<PRIVORAIconFX>();
        iconFX_.gameObject.SetActive(false);

        isUseSkill_ = false;
    }

    void autoAddPointByTime()
    {
        if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
        {
            return;
        }
        // The fill uses the value from before this frame's increment, so the bar shows last
        // frame's progress.
        progress_.fillAmount = pointTime_ / DFCGM.current.configData.pointTime;
        // Scaled by animSpeedMultiplier, so faster playback reaches each award sooner.
        pointTime_ += CMM.current.deltaTime * PRIVORACoreGameManager.current.animSpeedMultiplier;
        if (pointTime_ > DFCGM.current.configData.pointTime)
        {
            // Subtracting keeps the overflow: with pointTime 2 and 2.1 gathered, 0.1 carries into
            // the next period.
            pointTime_ -= DFCGM.current.configData.pointTime;
            // Each award is floor(1 + addPointSpeedPer/100), read from the first baller: a bonus
            // of 0 or 50 gives 1 point, and 100 or 150 gives 2.
            PRIVORACoreGameManager.current.teamA.addTeamPoint(Mathf.FloorToInt(1 * (1 + PRIVORACoreGameManager.current.teamA.ballers[0].data.addPointSpeedPer / 100f)));
            PRIVORACoreGameManager.current.teamB.addTeamPoint(Mathf.FloorToInt(1 * (1 + PRIVORACoreGameManager.current.teamB.ballers[0].data.addPointSpeedPer / 100f)));
        }
    }

    void Update()
    {
        if (text_ == null)
        {
            return;
        }
        autoAddPointByTime();
        updateValue(CMM.current.deltaTime);
        checkJunLinTianXia();
    }

    void checkJunLinTianXia()
    {
        // The effect is shown while teamA's first baller has a positive point speed bonus;
        // SetActive runs only when that state changes.
        if (PRIVORACoreGameManager.current.teamA != null && PRIVORACoreGameManager.current.teamA.ballers[0].data.addPointSpeedPer > 0)
        {
            if (junlintianxiaFx_ != null && !junlintianxiaFx_.gameObject.activeSelf)
            {
                junlintianxiaFx_.gameObject.SetActive(true);
            }
        }
        else
        {
            if (junlintianxiaFx_ != null && junlintianxiaFx_.gameObject.activeSelf)
            {
                junlintianxiaFx_.gameObject.SetActive(false);
            }
        }
    }

    private int tempPoint;
    void updateValue(float deltaTime)
    {
        // Waits while a scale pulse is still running, so the score changes one pulse at a time.
        if (this.transform.numberOfRunningActions() > 0)
        {
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient")
        {
            if (PRIVORACoreGameManager.current.teamA.data.points == cachePoints_)
            {
                return;
            }
            if (PRIVORACoreGameManager.current.teamA.data.points > cachePoints_)
            {
                // The host side jumps straight to the new total and shows the whole gain as
                // floating text, e.g. 7 to 10 shows "+3".
                tempPoint = PRIVORACoreGameManager.current.teamA.data.points - cachePoints_;
                cachePoints_ = PRIVORACoreGameManager.current.teamA.data.points;
                // Stops the previous floating text coroutine so only the newest one runs.
                if (floatingTextAnimation_ != null)
                {
                    StopCoroutine(floatingTextAnimation_);
                }
                floatingTextAnimation_ = floatingTextAnimation(tempPoint, "+");
                StartCoroutine(floatingTextAnimation_);
            }
            else if (PRIVORACoreGameManager.current.teamA.data.points < cachePoints_)
            {
                // Decreases show at once, with no text and no counting.
                cachePoints_ = PRIVORACoreGameManager.current.teamA.data.points;
            }
        }
        else
        {
            if (PRIVORACoreGameManager.current.teamB.data.points == cachePoints_)
            {
                return;
            }
            if (PRIVORACoreGameManager.current.teamB.data.points > cachePoints_)
            {
                // The client side counts up one point per finished pulse, so going from 7 to 10
                // takes three pulses.
                cachePoints_++;
            }
            else if (PRIVORACoreGameManager.current.teamB.data.points < cachePoints_)
            {
                cachePoints_ = PRIVORACoreGameManager.current.teamB.data.points;
            }
        }


        text_.text = "" + cachePoints_;
        // While a skill is active, the next playNumber_ changes get the larger pulse; in auto play
        // no pulse or effect runs.
        if (isUseSkill_ && playNumber_ > 0)
        {
            if (PRIVORACoreGameManager.current.playMode != PRIVORAPlayMode.PRIVORAAutoPlay)
            {
                playNumber_--;
                {
                    if (notFirstLoad)
                    {
                        // Turning the object off and on again restarts the effect from its
                        // beginning.
                        addFx_.gameObject.SetActive(false);
                        addFx_.gameObject.SetActive(true);
                    }

                    notFirstLoad = true;
                    transform.runActions(
                        
                           new CCScaleTo(1.5f, 0.1f),
                           new CCScaleTo(1f, 0.05f));
                }
                return;
            }
        }
        else if (PRIVORACoreGameManager.current.playMode != PRIVORAPlayMode.PRIVORAAutoPlay)
        {
            // Once the skill pulses are used up, the flag is cleared so later changes get the
            // normal pulse.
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
            transform.runActions(new CCScaleTo(1.1f, 0.1f),
                                                       new CCScaleTo(1.0f, 0.05f));
        }
    }

    public IEnumerator floatingTextAnimation(int amount, string operators = "-", float waitTime = 0.5f)
    {
        // The root transform and the number effect are created once, then reused for every gain.
        if (this.rootTrans_ == null)
        {
            this.rootTrans_ = this.transform.GetComponent<RectTransform>();
        }
        var text = operators + amount;
        if (this.numberFX_ == null)
        {
            this.numberFX_ = CMM.current.ui.show<PRIVORANumberFlyFX>(
                "Prefabs/UI/CoreGame/", this.rootTrans_);
        }
        this.numberFX_.transform.SetParent(this.rootTrans_, false);
        this.numberFX_.transform.localPosition = new Vector3(0, 40, 0);
        this.numberFX_.gameObject.SetActive(true);
        this.numberFX_.text = text;
        // Stops the running float so a new gain restarts the animation instead of adding a second
        // one on top.
        this.numberFX_.transform.stopAllAction();
        this.numberFX_.runAction();
        yield return new WaitForEndOfFrame();
    }

    bool b_isResetPos;
    public void setResetPos()
    {
        // Only the first call resets the scale; later calls do nothing.
        if (!b_isResetPos)
        {
            transform.localScale = new Vector3(1, 1, 1);
            b_isResetPos = true;
        }
    }

    public void OnShow()
    {
        transform.localScale = new Vector3(1, 1, 1);
    }

    public void OnClose()
    {
        // A scale of zero hides the score while the object stays active and Update keeps running.
        transform.localScale = Vector3.zero;
    }

    public void runPointAddFX(Vector3 fromWorldPos, int pointChangedCount, float flyIngDurtion)
    {
        StartCoroutine(realRunPointAddFX(fromWorldPos, pointChangedCount, flyIngDurtion));
    }

    IEnumerator realRunPointAddFX(Vector3 fromWorldPos, int pointChangedCount, float flyIngDurtion)
    {
        iconFX_.gameObject.SetActive(true);
        // The world position is mapped to the canvas, then to a position in iconFX_'s space,
        // before the effect is placed there.
        var canvasPosition = PRIVORACoreGameManager.current.convertToCanvasPosition(fromWorldPos);
        canvasPosition = CMM.current.ui.getWoldPosFromScreen(canvasPosition, iconFX_.rectTrans);
        Vector3 toPos = icon_.rectTrans.anchoredPosition;
        iconFX_.rectTrans.position = canvasPosition;
        var move = new CCMoveTo(toPos, flyIngDurtion);
        iconFX_.transform.runAction(move);
        // Waits as long as the move lasts, then hides the effect.
        yield return new WaitForSeconds(flyIngDurtion);
        iconFX_.gameObject.SetActive(false);
    }

    public RectTransform getIconTran()
    {
        // Returns the first child icon found in Start, so it is null until Start has finished.
        return icon2_.rectTrans;
    }

    public void setIsUseSkill(bool value)
    {
        isUseSkill_ = value;
    }

    /// <summary>
    /// Sets how many upcoming score changes get the skill pulse and addFx_ while isUseSkill_ is
    /// set.
    /// </summary>
    public void setPlayNumber(int value)
    {
        playNumber_ = value;
    }

    private Transform rootTrans_;
    private PRIVORANumberFlyFX numberFX_;
}
