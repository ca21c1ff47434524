/*
 * Decides how a shot ends and then plays it out. getShootResult uses distance bands and a
 * shot-angle score to decide whether the shot is on target. It then rolls against defenders
 * standing in the corridor to goal (checkLanJie) and against goalkeeper rates built from the
 * keeper's kick-off stat relative to the shooter's shoot stat (checkGKLost). Penalties take their
 * own formulas through getPenaltyKickShootResult. The resulting SaveType goes to shootBallByResult
 * or penaltyKickShootBall, which play audio, kick the ball and start the keeper's reaction. The
 * fields backBlockBallers_ and backBlockBaller_ carry the blockers from the result step to the
 * kick step.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public partial class Baller : Character
{
    /// <summary>
    /// Collects the non-GK opponents, other than defenderBaller, who stand in a strip 4 units wide
    /// running from 1 unit behind the shooter to the goal mouth. It tests each one in a frame that
    /// faces the goal from the shooter, and every opponent in the strip, GK included, gets the
    /// passive-skill trigger.
    /// </summary>
    private Baller[] getBackBlocks(Baller currentBaller, Baller defenderBaller)
    {
        Football football = CoreGameManager.current.football;
        Vector3 targetPos = currentBaller.theOtherTeam.goalmouthCenterPoint;
        // Raising the target to the ball's radius aims the frame at ball height rather than at
        // ground level.
        targetPos.y = football.realRadius;
        int blocksIndex = 0;
        List<Baller> backBlockBallers = new List<Baller>();

        Baller[] ballers = null;

        foreach (Baller opponent in currentBaller.theOtherTeam.ballers)
        {
            backBlockBallers.Add(opponent);
        }
        ballers = backBlockBallers.ToArray();
        backBlockBallers.Clear();

        // A shared scene object serves as the local frame, so its transform is moved and
        // overwritten on every call.
        GameObject FBPos = GameObject.FindObjectOfType<ReferenceObject>().gameObject;
        FBPos.transform.position = currentBaller.transform.position;
        RotateToAtOnce(FBPos.transform, targetPos);
        bool isDefenderHelpRange = false;
        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            Baller opponent = ballers[i];
            float dis = Vector3.Distance(currentBaller.transform.position, targetPos);
            // In this frame x is the sideways offset from the shot line and z is the distance
            // along it toward the goal.
            Vector3 realpos = FBPos.transform.InverseTransformPoint(opponent.transform.position);
            if (realpos.x >= -2 && realpos.x <= 2 && realpos.z >= -1 && realpos.z <= dis)
            {
                opponent.tryInvokingPassiveSkill("AppearInBlookWhenShootAICondition");

                if (opponent.data.footballerPosition1 != CardPostion.GK)
                {
                    if (opponent != defenderBaller)
                    {
                        blocksIndex++;
                        isDefenderHelpRange = true;
                        backBlockBallers.Add(opponent);
                    }
                }
            }
        }
        if (!isDefenderHelpRange && blocksIndex != 0)
        {
            isOnlyGKDefense = true;
        }
        return backBlockBallers.ToArray();

    }

    /// <summary>
    /// Returns true when the keeper is judged beaten. The angle is 0 when the keeper stands exactly
    /// on the line between shooter and goal centre, and it grows as he drifts off that line. Only
    /// angles above 60 get a roll.
    /// </summary>
    private bool isGKLost()
    {
        Vector3 ballPoint = transform.position;
        Vector3 GKPoint = theOtherTeam.GKBaller.transform.position;
        Vector3 backLinePoint = theOtherTeam.goalmouthCenterPoint;
        backLinePoint.y = 0f;

        float angle = Vector3.Angle((ballPoint - GKPoint), (backLinePoint - GKPoint));
        angle = 180 - Mathf.Abs(angle);

        bool result = false;
        if (Mathf.Abs(angle) > 60)
        {			
			int rand = UnityEngine.Random.Range (1, 101);
            float catchSaves = getGKCatchSaves(theOtherTeam.GKBaller);

            // Worked example: angle 90 with catchSaves 10000 gives 0.4 + (1.5 - 1) = 0.9. A higher
            // catchSaves shrinks the middle term, so the keeper is beaten less often.
            float noLostRate = 0.4f + (angle / 60f / (catchSaves / 10000f) - 1);
			// rand/100f is one of 0.01 to 1.00.
			if (rand/100f < noLostRate) {
				result = true;
			}
        }

        return result;
    }

    /// <summary>
    /// The chance that a blocker stops the shot is 1 - 0.95^n for n blockers, corrected by the
    /// shooter's and one random blocker's intercept stats, which are added as they are. Example: 2
    /// blockers with AntiShootInterceptPer 0.1 and shootInterceptPer 0.05 give 0.0975 - 0.05 =
    /// 0.0475.
    /// </summary>
    private float getBackDefenderRate(int backBlocks, Baller currentBaller, Baller[] backBlockBallers)
    {
        float defenderRateBaseValue = 0.95f;
        int randIndex = UnityEngine.Random.Range(0, backBlocks);
        float pRate1;
        Baller blocker = currentBaller;
        pRate1 = currentBaller.data.AntiShootInterceptPer;
        float result;
        if (backBlocks > 0)
        {
            blocker = backBlockBallers[randIndex];
            // The chosen blocker is kept so that shootBallByResult can hand him the ball when the
            // shot hits a defender.
            backBlockBaller_=blocker;
            float pRate2 = blocker.data.shootInterceptPer;
            result = (1 - Mathf.Pow(defenderRateBaseValue, backBlocks)) + (-pRate1 + pRate2);
        }
        else
        {
            // With no blockers the power term is 1 - 1 = 0, so only -pRate1 remains. checkLanJie
            // ignores this value when there are no blockers.
            result = (1 - Mathf.Pow(defenderRateBaseValue, backBlocks)) + (-pRate1);
        }

        return result;
    }

    private float getFreeKickBackDefenderRate()
    {
        float defenderRateBaseValue = 0.15f;

        float defenderRateMax = 2f;
        float rateBaseValue = 0.85f;
        //防守平均值
        float defenderTackleAvg = theOtherTeam.ballers.Where(a => a.positionType != CardPostionMini.GK).Sum(a => a.dataRevise.tackle) / 9f;

        float result = 0f;
        float defenderRate;
        // The shoot-to-tackle ratio is capped at 2 on either side. Example: avg 100 and shoot 50
        // gives (max(-1.96, -2) + 1) * 0.85 = -0.817, so the result is 0.967. Shoot 150 and avg
        // 100 gives (1.485 - 1) * 0.85 = 0.412, so the result is -0.262.
        defenderRate = dataRevise.shoot < defenderTackleAvg ? (Mathf.Max(defenderTackleAvg / (dataRevise.shoot + 1) * -1f, defenderRateMax * -1f) + 1f) * rateBaseValue : (Mathf.Min(dataRevise.shoot / (defenderTackleAvg + 1), defenderRateMax) - 1) * rateBaseValue;
        result = defenderRateBaseValue - defenderRate;
        return result;
    }

    /// <summary>
    /// The push threshold is 0.9 times the kick-off/shoot ratio, lowered by the keeper's
    /// saveBallPer and by the shooter's shootPer. With equal stats and zero percentages it is 0.9,
    /// against a saved rate of 0.5.
    /// </summary>
    private float getGKPushedRate(Baller GKBaller)
    {
        float gkKickOff = getGKKickOff(GKBaller) / dataRevise.shoot / 2f * 1.8f;
        float pRate = GKBaller.data.saveBallPer / 100f;
        float shootPer = data.shootPer / 100;
        return (gkKickOff / (1 + pRate)) * (1 - shootPer);
    }

    /// <summary>
    /// The saved rate starts at half the kick-off/shoot ratio. checkGKLost compares one roll
    /// against it first and then against the larger push rate, so the push rate works as a
    /// cumulative threshold.
    /// </summary>
    private float getGKSavedRate(Baller GKBaller)
    {
        float baseRate = getGKKickOff(GKBaller) / dataRevise.shoot / 2f;
        float saveNormalRate = GKBaller.data.saveNormalBallPer / 100f;
        float pRate = GKBaller.data.saveBallPer / 100f;
        float shootPer = data.shootPer / 100;
        return baseRate * (1 + saveNormalRate) * (1 + pRate) * (1 - shootPer);
    }


    private float getGKSavedRateWithPushRate(float savedRate, float pushRate, Baller GKBaller)
    {
        float pushPer = GKBaller.data.pushPer / 100;
        // Moves the saved rate toward the push rate by pushPer: saved 0.5, push 0.9 and pushPer 50
        // give 0.7. The result is clamped at 0 but not above.
        float result = savedRate + ((pushRate - savedRate) * pushPer);
        if (result < 0) result = 0;
        return result;
    }

    /// <summary>
    /// getGKKickOff and getGKCatchSaves add the same two skill bonuses to different stats. Within
    /// one check both read the same randomShiZiHouRate, because no reset happens between the calls.
    /// </summary>
    public float getGKKickOff(Baller GKBaller)
    {
        float gkKickOff = GKBaller.dataRevise.kickOff;
        if (GKBaller.isShiZiHouNew() && GKBaller.randomShiZiHouRate < GKBaller.data.doubleRandomRate)
        {
            gkKickOff += GKBaller.data.kickOffRate;
        }
        if (GKBaller.isYueZhanYueYong())
        {
            float skillKickOffPer = GKBaller.data.kickOffAdd / 100f;
            gkKickOff += GKBaller.baseData.kickOff * skillKickOffPer * GKBaller.gkKickOffAddTimes;
        }
        return gkKickOff;
    }

    public float getGKCatchSaves(Baller GKBaller)
    {
        float gkCatchSaves = GKBaller.dataRevise.catchSaves;
        if (GKBaller.isShiZiHouNew() && GKBaller.randomShiZiHouRate < GKBaller.data.doubleRandomRate)
        {
            gkCatchSaves += GKBaller.data.catchSavesRate;
        }
        if (GKBaller.isYueZhanYueYong())
        {
            float skillCatchSavesPer = GKBaller.data.catchSavesAdd / 100f;
            gkCatchSaves += GKBaller.baseData.catchSaves * skillCatchSavesPer * GKBaller.gkCatchSavesAddTimes;
        }
        return gkCatchSaves;
    }

    /// <summary>
    /// Returns the on-target chance. t is how far the shot distance lies into the [distanse1,
    /// distanse2] band, reduced by the skill accuracy and clamped at 0. The value is (1 - t) *
    /// ang/100 * 1.3 and is not clamped above, so it can exceed 1. Example: band 20–30, distance
    /// 25, ang 100 gives 0.65.
    /// </summary>
    private float shootOutRange(float distanse1, float distanse2, float playerShootDis, float ang)
    {
        float result = (playerShootDis - distanse1) / (distanse2 - distanse1);
        result = result - data.skillAdditionalAccuracyPer / 100;
        result = Mathf.Max(0, result);
        result = (1f - result) * (ang / 100f);
        result *= 1.3f;
        return result;
    }
    private float freeKickShootOutRange(float distanse1, float distanse2, float playerShootDis)
    {
        float result = (playerShootDis - distanse1) / (distanse2 - distanse1);
        result = result - data.skillAdditionalAccuracyPer / 100;
        result = Mathf.Max(0, result);
        return result;
    }

    public SaveType getPenaltyKickShootResult()
    {
        SaveType saveType = SaveType.None;
        theOtherTeam.GKBaller.resetRandomShiZiHouRate();
        // The on-target chance is 1 - min(ratio * 0.05, 0.2), so it never drops below 0.8. A
        // kick-off/shoot ratio of 2 gives 0.9.
        if (UnityEngine.Random.Range(0f, 1f) < penaltyKickShootOnRange())
        {
            float rand = UnityEngine.Random.Range(0f, 1f);
            float savedRate = getPenaltyKickGKSavedRate(theOtherTeam.GKBaller);
            float pushRate = getPenaltyKickGKPushedRate(theOtherTeam.GKBaller);

            addSubmitMatchData(CheckType.Penalty, false, rand, savedRate, pushRate);

            // One roll is tested against the saved rate and then against the pushed rate. Ratio 1
            // with zero percentages gives saved 0.1 and pushed 0.3.
            if (rand <= savedRate)
            {
                saveType = SaveType.HasSaved;
            }
            else if (rand <= pushRate)
            {
                saveType = SaveType.HasPushed;
            }
            else
            {
                saveType = SaveType.GoalIn;
            }
        }
        else
        {
            saveType = SaveType.UnSave;
        }
        return saveType;
    }

    public void penaltyKickShootBall(SaveType saveType)
    {
        if (!isUseOtherSHootAudio)
        {
            CMM.current.soundEffect.volume = 1f;
            CMM.current.playSoundEffect("Audio/shoot");
        }
        else
        {
            isUseOtherSHootAudio = false;
        }
        Football football = CoreGameManager.current.football;
        Vector3 targetPos = Vector3.zero;
        // The target point depends on the outcome. It is worked out before the kick because
        // GKAction needs it.
        targetPos = getShootingPoint(saveType);

        kineticShootBall(targetPos);
        // GKAction reads the ball's velocity after kineticShootBall has run, so this order must
        // hold.
        GKAction(saveType, football.GetComponent<Rigidbody>().velocity, football.transform.position, targetPos, false);
    }

    private float penaltyKickShootOnRange()
    {
        float gkKickOff = getGKKickOff(theOtherTeam.GKBaller);
        float limitRateMax = 0.05f;
        float limitRateMin = 0.2f;
        return 1 - Mathf.Min(gkKickOff / this.dataRevise.shoot * limitRateMax, limitRateMin);
    }
    private float getPenaltyKickGKSavedRate(Baller GKBaller)
    {
        // When the ratio is below 0.9 this rate turns negative, and the keeper can then never hold
        // the penalty.
        float rate1 = getGKKickOff(GKBaller) / this.dataRevise.shoot - 0.9f;
        float rate2 = GKBaller.data.saveBallPer / 100f;
        float rate3 = this.data.penaltyPer / 100f;
        return rate1 * (1 + rate2) / (1 + rate3);
    }
    private float getPenaltyKickGKPushedRate(Baller GKBaller)
    {
        float rate1 = getGKKickOff(GKBaller) / this.dataRevise.shoot - 0.7f;
        float rate2 = GKBaller.data.saveBallPer / 100f;
        return rate1 / (1 + rate2);
    }

    public SaveType getShootResult()
    {
        CoreGameManager.current.needShowShootCamera = false;
        CoreGameManager.current.willShowShootCamera = false;

        SaveType saveType = SaveType.None;
        // checkLanJie reads this field later, so it must be filled before either branch below
        // runs.
        backBlockBallers_ = getBackBlocks(this, lastDefenseBaller);
        float[] limitRangeArray = limitRange(this);
        float limitRangeMax = limitRangeArray[0];
        float limitRangeMin = limitRangeArray[1];
        CoreGameManager.current.getDistanseByExpression2(this, 0.2f);
        float fromGoalDistance=Vector3.Distance(this.transform.position, theOtherTeam.goalmouthCenterPoint);
        shootAngle = getAng();
        // Three bands: within limitRangeMin, between the limits, and beyond limitRangeMax, which
        // is always off target. getAng never returns more than 100, so shootAngle >= 100 means a
        // clear angle that skips the accuracy roll.
        if (fromGoalDistance <= limitRangeMin)
        {
            if (shootAngle >= 100f)
            {
                saveType = checkLanJie();
            }
            else
            {
				float r = UnityEngine.Random.Range(1, 101)/100f;
				if (r > shootOutRange(limitRangeMin, limitRangeMax, fromGoalDistance, shootAngle)) {
					saveType = SaveType.UnSave;
				} else {
					saveType = checkLanJie();
				}
            }

            // In the close band these overrides replace any result, even an off-target one. In the
            // middle band they apply only when the shot is on target.
            if (this.team == CoreGameManager.current.teamA && CoreGameManager.currentMatchType == MatchType.YoungCup)
            {
                // The first teamA shot in this mode is forced to be pushed, and every later one is
                // forced into the goal.
                if (this.firstYoungCup)
                {
                    this.firstYoungCup = false;
                    saveType = SaveType.HasPushed;
                }
                else
                {
                    saveType = SaveType.GoalIn;
                }
            }
            if (this.team == CoreGameManager.current.teamA && CoreGameManager.currentMatchType == MatchType.Guide && CoreGameManager.current.guideState)
            {
                saveType = SaveType.GoalIn;
            }
        }
        else if (fromGoalDistance >= limitRangeMin && fromGoalDistance <= limitRangeMax)
        {
            if (UnityEngine.Random.Range(1, 101) / 100f > shootOutRange(limitRangeMin, limitRangeMax, fromGoalDistance, shootAngle))
            {
                saveType = SaveType.UnSave;
            }
            else
            {
                saveType = checkLanJie();
                if (this.team == CoreGameManager.current.teamA && CoreGameManager.currentMatchType == MatchType.YoungCup)
                {
                    if (this.firstYoungCup)
                    {
                        this.firstYoungCup = false;
                        saveType = SaveType.HasPushed;
                    }
                    else
                    {
                        saveType = SaveType.GoalIn;
                    }
                }
                if (this.team == CoreGameManager.current.teamA && CoreGameManager.currentMatchType == MatchType.Guide && CoreGameManager.current.guideState)
                {
                    saveType = SaveType.GoalIn;
                }
            }
        }
        else
        {
            saveType = SaveType.UnSave;
        }
        return saveType;
    }

    private SaveType checkLanJie()
    {
        SaveType saveType = SaveType.UnSave;
        // Set by getShootResult just before this call.
        Baller[] backBlockBallersLocal = backBlockBallers_;

        int backBlocks = backBlockBallersLocal.Length;
        float defenderRate = getBackDefenderRate(backBlocks, this, backBlockBallersLocal);
        // Both conditions are needed because the rate for zero blockers is not a real probability.
        if (backBlocks > 0 && UnityEngine.Random.Range(0f, 1f) < defenderRate)
        {
            saveType = SaveType.ShooOnDefenderBody;
        }
        else
        {
            saveType = checkGKLost();
        }
        return saveType;
    }

    private SaveType checkGKLost()
    {
        SaveType saveType = SaveType.UnSave;
        theOtherTeam.GKBaller.resetRandomShiZiHouRate();
        bool isGKLost = this.isGKLost();
        float rand = UnityEngine.Random.Range(1, 101) / 100f;
        float savedRate = getGKSavedRate(theOtherTeam.GKBaller);
        float pushRate = getGKPushedRate(theOtherTeam.GKBaller);
        savedRate = getGKSavedRateWithPushRate(savedRate, pushRate, theOtherTeam.GKBaller);

        addSubmitMatchData(CheckType.Normal, isGKLost, rand, savedRate, pushRate);

        // A beaten keeper means a goal whatever the roll. The rates are still computed so they can
        // be passed to addSubmitMatchData.
        if (isGKLost)
        {
            saveType = SaveType.GoalIn;
        }
        else
        {
            if (rand <= savedRate)
            {
                saveType = SaveType.HasSaved;
            }
            else if (rand <= pushRate)
            {
                saveType = SaveType.HasPushed;
            }
            else
            {
                saveType = SaveType.GoalIn;
            }
        }
        return saveType;
    }

    private void addSubmitMatchData(CheckType checkType, bool isGKLosing, float rand, float saveRate, float pushRate)
    {

    }

    /// <summary>
    /// Measures the angle at the goal on the shooter's side (z = ±52.5, with z = 0 counted as
    /// positive) between the pitch centre and the shooter. Up to 45° scores 100, 45–70° scores 120
    /// - angle, and beyond that 100 - angle. Example: 60° scores 60, and the score drops from 50 to
    /// 30 across 70°.
    /// </summary>
    private float getAng()
    {
        float zSign = 1f;
        if (transform.position.z < 0)
        {
            zSign = -1f;
        }
        Vector3 map_onGoalPos = new Vector3(0, 0, 0) - new Vector3(0, 0, zSign * 52.5f);
        Vector3 player_onGoalPos = transform.position - new Vector3(0, 0, zSign * 52.5f);


        float angle = Vector3.Angle(map_onGoalPos.normalized, player_onGoalPos.normalized);

        float exRange = 100f;

        if (angle <= 45)
        {
            exRange = 100f;
        }
        else if (angle > 45 && angle <= 70)
        {
            exRange = 120f - angle;
        }
        else
        {
            exRange = 100f - angle;
        }
        return exRange;
    }

    public void shootBallByResult(SaveType type, Vector3 targetPos)
    {
        Football football = CoreGameManager.current.football;

        // The slow-camera sound replaces the normal kick sound, and the one-shot
        // isUseOtherSHootAudio flag is left untouched in that case.
        if (CoreGameManager.current.willShowShootCamera)
        {
            CMM.current.playSoundEffect("Audio/slowCameraShoot");
        }
        else
        {
            if (!isUseOtherSHootAudio)
            {
                CMM.current.soundEffect.volume = 1f;
                CMM.current.playSoundEffect("Audio/shoot");
            }
            else
            {
                isUseOtherSHootAudio = false;
            }
        }

        switch (type)
        {
            case SaveType.UnSave:
                break;
            case SaveType.ShooOnDefenderBody:
                if (backBlockBaller_ != null)
                {
                    // Uses the blocker chosen in getBackDefenderRate.
                    backBlockBaller_.tryInvokingReceiveAI<ImmidiateForwardAI>(null);
                }
                break;
        }
        // An off-target result gets no kick or keeper reaction here.
        if (type != SaveType.UnSave)
        {
            kineticShootBall(targetPos);
            GKAction(type, football.GetComponent<Rigidbody>().velocity, transform.position, targetPos, false);
        }
    }

    void playKickBallAudio()
    {
        string file = "CardName/" + baseData.sound;
        CMM.current.playCommentary(file, 1);
        if (theOtherTeam.isInGoalArea(transform.position))
        {
            // The int overload of Random.Range excludes its maximum, so this picks clip 1, 2 or 3.
            CMM.current.playCommentary("_28shot" + UnityEngine.Random.Range(1, 4).ToString(), 1);
        }
        else
        {
            CMM.current.playCommentary("_29fierce_shot", 1);
        }
    }
}
