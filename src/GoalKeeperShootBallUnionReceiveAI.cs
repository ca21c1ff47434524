/*
 * Provides the helpers a goalkeeper save reaction uses once a shot reaches the keeper. initData
 * copies the pending shot's details from the keeper, and it must run first because the energy,
 * push and passive helpers read lastShootBaller, isHeadShoot_ and shootData_. A save ends in one
 * of two ways: doSaveBall puts the ball in the keeper's hand, and doPushBall deflects it to a
 * random point. doConsumeExtEnergy charges the keeper's energy for the outcome and plays crowd
 * audio. stopThisAi clears the cached shot state and the keeper's motion flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoalKeeperShootBallUnionReceiveAI : UnionReceiveAI
{
    /// <summary>
    /// The shooter whose stats drive the energy charge; only initData sets it, and reset does not
    /// clear it.
    /// </summary>
    protected Baller lastShootBaller;
    [SerializeField]
    protected SaveType saveType_;
    [SerializeField]
    protected Vector3 shootVelecity_;
    [SerializeField]
    protected bool isHeadShoot_;
    [SerializeField]
    protected Vector3 shootDirectyion_;
    [SerializeField]
    protected Vector3 shootStartPoint_;
    [SerializeField]
    protected Vector3 shootEndPoint_;
    [SerializeField]
    protected ShootData shootData_;
    [SerializeField]
    protected int savePointIndex_;
    [SerializeField]
    protected string stateName_;
    [SerializeField]
    protected float ballFlyTime_;
    [SerializeField]
    protected const float NearDistanceAnimationLimit = 0.1f;
    [SerializeField]
    protected const float MiddleDistanceAnimationLimit = 0.5f;
    [SerializeField]
    protected float yOffset;

    protected const string L = "L";
    protected const string R = "R";
    protected const float FLOAT_DEFAULT = 0;
    protected const bool BOOL_DEFAULT = false;

    /// <summary>
    /// The zero vector that reset writes into the shot vectors.
    /// </summary>
    protected Vector3
        VECTOR3_DEFAULT = Vector3.zero;

    protected string STRING_DEFAULT = string.Empty;

    protected float paramFixTime;

    /// <summary>
    /// One-shot flag for the forced high deflection in doPushBall during YoungCup; once cleared, it
    /// stays false for the life of this instance.
    /// </summary>
    private bool isCupYongExe = true;

    /// <summary>
    /// Raises the inherited level by one and sets ratio, animator parameter and priority;
    /// paramFixTime is only stored here.
    /// </summary>
    public GoalKeeperShootBallUnionReceiveAI()
        : base()
    {
        ++this.level;
        this.ratio = 0.56f;
        this.param = AnimatorParam.SaveBall;
        this.priority = AIPriority.Medium;
        paramFixTime = 0.15f;
    }

    /// <summary>
    /// Snapshots the keeper's current shot fields so later steps work on fixed values; call this
    /// before any helper that reads the shooter or the head-shot flag.
    /// </summary>
    protected void initData(GoalKeeper goalKeeper)
    {
        this.lastShootBaller = goalKeeper.lastShootBaller1;
        this.isHeadShoot_ = goalKeeper.isHeadShoot;
        this.saveType_ = goalKeeper.saveType1;
        this.shootVelecity_ = goalKeeper.shootVelecity1;
        this.shootStartPoint_ = goalKeeper.shootStartPoint1;
        this.shootEndPoint_ = goalKeeper.shootEndPoint1;
        this.shootData_ = goalKeeper.shootData;
    }

    /// <summary>
    /// Yields nothing, so a run of this AI finishes on its first step.
    /// </summary>
    protected override IEnumerator execute(Baller currentBaller)
    {
        yield break;
    }

    /// <summary>
    /// energyAddPer picks the formula: at 0, only a save or push costs energy (consumeEnergy) and a
    /// goal costs none; otherwise a save or push uses consumeEnergy2 and a goal uses
    /// consumeExtEnergy. Any other save type charges nothing.
    /// </summary>
    protected void doConsumeExtEnergy(GoalKeeper keeper, SaveType saveType)
    {
        if (keeper.data.energyAddPer == 0)
        {
            if (saveType == SaveType.HasSaved || saveType == SaveType.HasPushed)
            {
                this.consumeEnergy(this.lastShootBaller, keeper);
            }
        }
        else
        {
            if (saveType == SaveType.HasSaved || saveType == SaveType.HasPushed)
            {

                this.consumeEnergy2(this.lastShootBaller, keeper);
            }
            else if (saveType == SaveType.GoalIn)
            {
                this.consumeExtEnergy(this.lastShootBaller, keeper);
            }
        }

        // Audio runs after the energy charge; every outcome except GoalIn, None included, stops
        // the music and plays a miss clip.
        if (saveType == SaveType.HasSaved || saveType == SaveType.HasPushed)
        {
            CMM.current.playSoundEffect("Audio/slowCameraReceive");
        }
        if (saveType != SaveType.GoalIn)
        {
            if (keeper.team == CoreGameManager.current.teamA)
            {
                CMM.current.backgroudMusic.Stop();
                CMM.current.soundEffect.volume = 1;
                // The clip name gets a digit suffix: 1 for a new club, otherwise 3 in YoungCup,
                // otherwise 2. A regular club in any other match type therefore gets a name ending
                // in 2.
                string exeShootShootBest = "Audio/_42OurTeamShootMiss";
                if (GM.current.playerClub.isNewClub())
                {
                    exeShootShootBest = exeShootShootBest + 1;
                }
                else if (CoreGameManager.currentMatchType == MatchType.YoungCup)
                {

                    exeShootShootBest = exeShootShootBest + 3;
                }
                else
                {
                    exeShootShootBest = exeShootShootBest + 2;
                }
                CMM.current.playSoundEffectBackup5(exeShootShootBest);
            }
            else
            {
                CMM.current.backgroudMusic.Stop();
                CMM.current.soundEffect.volume = 1;
                // Range with int bounds excludes the top, so this returns 1 or 2 and each clip has
                // an even chance.
                if (UnityEngine.Random.Range(1, 3) == 1)
                {
                    CMM.current.playSoundEffectBackup5("Audio/ourTeamGoal");
                }
                else
                {
                    string exeShootShootBest = "Audio/_56OtherTeamShootMiss";
                    if (GM.current.playerClub.isNewClub())
                    {
                        exeShootShootBest = exeShootShootBest + 1;
                    }
                    else if (CoreGameManager.currentMatchType == MatchType.YoungCup)
                    {

                        exeShootShootBest = exeShootShootBest + 3;
                    }
                    else
                    {
                        exeShootShootBest = exeShootShootBest + 2;
                    }
                    CMM.current.soundEffectBackup5.loop = false;
                    CMM.current.playSoundEffectBackup5(exeShootShootBest);
                }
            }
        }
    }
    /// <summary>
    /// The two conditions are complements, so each call tries exactly one passive skill, chosen by
    /// whether the ball is in the keeper team's goal area at that moment.
    /// </summary>
    protected void exePassive(GoalKeeper goalKeeper)
    {
        if (!goalKeeper.team.isInGoalArea(CoreGameManager.current.football.transform.position)
            )
            goalKeeper.tryInvokingPassiveSkill("SaveBallWhenLongShootBeforeAICondition");

        if (goalKeeper.team.isInGoalArea(CoreGameManager.current.football.transform.position))
            goalKeeper.tryInvokingPassiveSkill("SaveBallWhenLowShootBeforeAICondition");
    }
    /// <summary>
    /// Catch: clears ball effects and the shooting flag, parks the ball at the left hand, turns
    /// animator layer 1 fully on, stops kinetic play, records the keeper as last holder and clears
    /// receivingBaller.
    /// </summary>
    protected void doSaveBall(GoalKeeper keeper, Football football)
    {
        CoreGameManager.current.hideBallAllFx();
        CMM.current.playCommentary("_34keeper_save1", 1);
        football.shootStarting = false;
        football.transform.position = keeper.leftHandTransform.position;
        keeper.animator.SetLayerWeight(1, 1);
        CoreGameManager.current.stopKinetic();
        keeper.displayFootballAvatar();
        CoreGameManager.current.lastHoldingBaller = keeper;
        football.setColliderEnabled(true);
        CoreGameManager.current.receivingBaller = null;
    }

    protected void doPushBall(GoalKeeper keeper, Football football)
    {
        CoreGameManager.current.hideBallAllFx();
        football.shootStarting = false;
        CoreGameManager.current.lastHoldingBaller = keeper;
        football.setColliderEnabled(true);
        CoreGameManager.current.receivingBaller = null;

        // Default target: a point 1 to 8 ahead of the keeper and up to 14 to either side in
        // keeper-local space, converted to world space, with its height then forced to 0.11.
        float randomX = UnityEngine.Random.Range(-14.0f, 14.0f);
        float randomZ = UnityEngine.Random.Range(1.0f, 8.0f);
        Vector3 loacl = new Vector3(randomX, 3.0f, randomZ);
        Vector3 predictionPosition = keeper.transform.TransformPoint(loacl);
        predictionPosition.y = 0.11f;

        // Integer Range(1,100) gives 1 to 99, so this value runs from 0.01 to 0.99 and the high
        // branch below has about a 70 percent chance.
        float haifStateControl = UnityEngine.Random.Range(1, 100) / 100.0f;

        // The high branch also needs this margin above 3, which means the ball's |z| must be under
        // 49. For example, at z = 50 the margin is 2 and the low target is kept.
        float randomVelocity = 52 - Mathf.Abs(football.transform.position.z);
        // High deflection: up to 3.5 to either side and 8 to 10 behind the keeper locally; after
        // the transform, the world height is rerolled to between 4 and 8.
        if (haifStateControl <= 0.7f && randomVelocity > 3)
        {
            float randomX1 = UnityEngine.Random.Range(-3.5f, 3.5f);
            float randomY = UnityEngine.Random.Range(5.0f, 8.0f);
            float randomZ1 = UnityEngine.Random.Range(-8.0f, -10.0f);
            loacl = new Vector3(randomX1, randomY, randomZ1);
            predictionPosition = keeper.transform.TransformPoint(loacl);

            randomY = UnityEngine.Random.Range(4.0f, 8.0f);
            predictionPosition.y = randomY;
        }
        // In YoungCup, the first push against a teamA shot after this instance is built always
        // takes the high target, overriding whichever branch ran above.
        if (CoreGameManager.currentMatchType == MatchType.YoungCup && isCupYongExe)
        {
            if (this.shootData_.lastShootBaller != null && this.shootData_.lastShootBaller.team == CoreGameManager.current.teamA)
            {
                isCupYongExe = false;
                randomX = UnityEngine.Random.Range(-3.5f, 3.5f);
                float randomY = UnityEngine.Random.Range(5.0f, 8.0f);
                float randomZ1 = UnityEngine.Random.Range(-8.0f, -10.0f);
                loacl = new Vector3(randomX, randomY, randomZ1);
                predictionPosition = keeper.transform.TransformPoint(loacl);

                randomY = UnityEngine.Random.Range(4.0f, 8.0f);
                predictionPosition.y = randomY;
            }
        }
        // 50 of the 101 possible values fall below 50, so save2 is slightly less likely than
        // save3.
        if (UnityEngine.Random.Range(0, 101) < 50)
        {
            CMM.current.playCommentary("_34keeper_save2", 1);
        }
        else
        {
            CMM.current.playCommentary("_34keeper_save3", 1);
        }
        football.flyForHeadingPass(predictionPosition);
    }

    /// <summary>
    /// Energy = shoot / defence × shooter's hpValue × 0.66; a head shot uses header and catch-saves
    /// instead. Defence is raised to 1 when it is not positive, so the division stays finite. For
    /// example, shoot 80, defence 40 and hpValue 30 give 39.6.
    /// </summary>
    protected void consumeEnergy(Baller shootBaller, Baller goalKeeper)
    {
        float defence = goalKeeper.getGKKickOff(goalKeeper);
        float shoot = shootBaller.dataRevise.shoot;
        if (this.isHeadShoot_)
        {
            defence = goalKeeper.getGKCatchSaves(goalKeeper);
            shoot = shootBaller.dataRevise.header;
        }
        if (defence <= 0)
        {
            defence = 1;
        }
        float energy = shoot / defence * shootBaller.hpValue;
        energy = energy * 0.66f;

        // With no per-shot limit, the charge is capped at 60 percent of the keeper's max hp, so a
        // max of 50 cuts 39.6 down to 30. Otherwise the cap is singleShootScoreLimit percent of
        // max hp.
        if (goalKeeper.data.singleShootScoreLimit == 0)
        {
            float maxNumber = goalKeeper.hpMaxValue * 0.6f;
            if (energy > maxNumber)
            {
                energy = maxNumber;
            }
        }
        else
        {
            float percertageNumber = goalKeeper.data.singleShootScoreLimit / 100.0f;
            float maxNumber = goalKeeper.hpMaxValue * percertageNumber;

            if (energy > maxNumber)
            {
                energy = maxNumber;
            }
        }

        goalKeeper.consumeEnergyForGK(energy, true);
    }
    /// <summary>
    /// Flat charge after a goal: energyAddPer percent of the keeper's data energy, plus
    /// energyDecrease. For example, 20 percent of 100 plus 5 gives 25; with a limit of 30 and max
    /// hp 50, it is capped to 15.
    /// </summary>
    protected void consumeExtEnergy(Baller shootBaller, Baller goalKeeper)
    {
        float randomNumber = goalKeeper.data.energyAddPer / 100.0f * goalKeeper.data.energy;
        randomNumber += goalKeeper.data.energyDecrease;

        if (goalKeeper.data.singleShootScoreLimit != 0)
        {
            float percertageNumber = goalKeeper.data.singleShootScoreLimit / 100.0f;
            float maxNumber = goalKeeper.hpMaxValue * percertageNumber;
            if (randomNumber > maxNumber)
            {
                randomNumber = maxNumber;
            }
        }

        // Abs is taken after the cap, so a negative sum still drains energy by its magnitude.
        randomNumber = Mathf.Abs(randomNumber);
        goalKeeper.consumeEnergyForGK(randomNumber, true);
    }

    /// <summary>
    /// Save charge with a reduction: the consumeEnergy base minus the same flat amount that
    /// consumeExtEnergy computes, so 39.6 minus 25 gives 14.6. Unlike consumeEnergy, a limit of 0
    /// means no cap, and there is no Abs, so a reduction larger than the base yields a negative
    /// value.
    /// </summary>
    protected void consumeEnergy2(Baller shootBaller, Baller goalKeeper)
    {
        float defence = goalKeeper.getGKKickOff(goalKeeper);
        float shoot = shootBaller.dataRevise.shoot;

        if (this.isHeadShoot_)
        {
            defence = goalKeeper.getGKCatchSaves(goalKeeper);
            shoot = shootBaller.dataRevise.header;
        }

        if (defence <= 0)
        {
            defence = 1;
        }

        float energy = shoot / defence * shootBaller.hpValue;

        energy = energy * 0.66f;

        float randomNumber = goalKeeper.data.energyAddPer / 100.0f * goalKeeper.data.energy;
        randomNumber += goalKeeper.data.energyDecrease;

        energy -= randomNumber;

        if (goalKeeper.data.singleShootScoreLimit != 0)
        {
            float percertageNumber = goalKeeper.data.singleShootScoreLimit / 100.0f;
            float maxNumber = goalKeeper.hpMaxValue * percertageNumber;
            if (energy > maxNumber)
            {
                energy = maxNumber;
            }
        }

        goalKeeper.consumeEnergyForGK(energy, true);

    }

    /// <summary>
    /// Clears the cached shot values, zeroes the keeper's temporary velocity, hands movement back
    /// from root motion and turns head IK on again.
    /// </summary>
    protected void stopThisAi(GoalKeeper keeper)
    {
        this.reset();
        keeper.resetTempVelocity(0f, 0f);
        keeper.useRootMotionBySkill = false;
        keeper.isHeadIKEnabled = true;
    }

    /// <summary>
    /// Clears only the shot vectors, save type, state name and fly time; the shooter, head-shot
    /// flag, shot data and save point index keep their values.
    /// </summary>
    protected void reset()
    {
        this.saveType_ = SaveType.None;
        this.shootVelecity_ = this.VECTOR3_DEFAULT;
        this.shootDirectyion_ = this.VECTOR3_DEFAULT;
        this.shootStartPoint_ = this.VECTOR3_DEFAULT;
        this.shootEndPoint_ = this.VECTOR3_DEFAULT;
        this.stateName_ = this.STRING_DEFAULT;
        this.ballFlyTime_ = 0f;
    }
}
