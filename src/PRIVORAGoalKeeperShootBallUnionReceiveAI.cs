/*
 * Base goalkeeper reaction to an incoming shot: it copies the shot snapshot from the keeper, then
 * resolves the outcome as a catch, a push or a goal. A catch pins the ball to the keeper's hand,
 * and a push lobs it to a random rebound point. After either, the keeper's energy is charged from
 * shooter and keeper skill, with a per-shot cap. Crowd audio is chosen by team, club and match
 * type. `initData` must run before the energy, push and sound methods, because they read the
 * copied shooter, header flag and shot data; `stopThisAi` clears the per-shot state afterwards.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAGoalKeeperShootBallUnionReceiveAI : PRIVORAUnionReceiveAI
{
    protected const string L = "L";

    protected const string R = "R";

    protected const float FLOAT_DEFAULT = 0f;

    protected const bool BOOL_DEFAULT = false;

    /// <summary>
    /// Shooter charged by the energy methods; filled by `initData`.
    /// </summary>
    protected PRIVORABaller lastShootBaller;

    [SerializeField] protected PRIVORASaveType saveType_;

    [SerializeField] protected Vector3 shootVelecity_;

    /// <summary>
    /// When set, the energy formulas use header against catch-save instead of shot against
    /// kick-off.
    /// </summary>
    [SerializeField] protected bool isHeadShoot_;

    [SerializeField] protected Vector3 shootDirectyion_;

    [SerializeField] protected Vector3 shootStartPoint_;

    [SerializeField] protected Vector3 shootEndPoint_;

    [SerializeField] protected PRIVORAShootData shootData_;

    [SerializeField] protected int savePointIndex_;

    [SerializeField] protected string stateName_;

    [SerializeField] protected float ballFlyTime_;

    [SerializeField] protected const float NearDistanceAnimationLimit = 0.1f;

    [SerializeField] protected const float MiddleDistanceAnimationLimit = 0.5f;

    [SerializeField] protected float yOffset = 0f;

    protected float paramFixTime = 0f;

    /// <summary>
    /// One-shot latch for the Novice rebound override in `doPushBall`; it is per instance and is
    /// never set back to true here.
    /// </summary>
    private bool isCupYongExe = true;

    public PRIVORAGoalKeeperShootBallUnionReceiveAI()
    {
        // Raises the inherited level by one over the base receive AI, and sets a 0.15 fix time for
        // the SaveBall animator parameter.
        level = level + 1;
        ratio = 0.56f;
        param = PRIVORAAnimatorParam.SaveBall;
        priority = DFCAIPriority.Medium;
        paramFixTime = 0.15f;
    }

    protected Vector3 VECTOR3_DEFAULT = Vector3.zero;

    protected string STRING_DEFAULT = string.Empty;

    /// <summary>
    /// Snapshots the keeper's current shot fields into this AI. Later calls use these copies, not
    /// the keeper's live values.
    /// </summary>
    protected void initData(PRIVORAGoalKeeper goalKeeper)
    {

        lastShootBaller = goalKeeper.lastShootBaller1;
        isHeadShoot_ = goalKeeper.isHeadShoot;
        saveType_ = goalKeeper.saveType1;
        shootVelecity_ = goalKeeper.shootVelecity1;
        shootStartPoint_ = goalKeeper.shootStartPoint1;
        shootEndPoint_ = goalKeeper.shootEndPoint1;
        shootData_ = goalKeeper.shootData;
  
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        yield break;
    }

    /// <summary>
    /// Energy routing depends on `energyAddPer`. When it is zero, only a save or push costs energy,
    /// through `consumeEnergy`, and a goal costs none. Otherwise a save or push uses
    /// `consumeEnergy2` and a goal uses `consumeExtEnergy`.
    /// </summary>
    protected void doConsumeExtEnergy(PRIVORAGoalKeeper keeper, PRIVORASaveType saveType)
    {

        if (keeper.data.energyAddPer == 0)
        {
            if (saveType == PRIVORASaveType.HasSaved || saveType == PRIVORASaveType.HasPushed)
            {
                consumeEnergy(lastShootBaller, keeper);
            }
        }
        else
        {

            if (saveType == PRIVORASaveType.HasSaved || saveType == PRIVORASaveType.HasPushed)
            {
                consumeEnergy2(lastShootBaller, keeper);
            }
            else if (saveType == PRIVORASaveType.GoalIn)
            {
                consumeExtEnergy(lastShootBaller, keeper);
            }
        }
        if(saveType == PRIVORASaveType.HasSaved || saveType == PRIVORASaveType.HasPushed)
        {
            CMM.current.playSoundEffect("Audio/slowCameraReceive");
        }

        // Only a goal conceded by the teamB keeper stores that keeper's HP info.
        if (saveType == PRIVORASaveType.GoalIn && keeper.team == PRIVORACoreGameManager.current.teamB)
        {
            PRIVORACoreGameManager.current.saveGoalKeeperHPInfo(keeper);
        }
        // Any outcome other than a goal, None included, stops the background music and plays a
        // reaction clip. The clip suffix is 1 for a new club, 3 for a YoungCup match and 2
        // otherwise.
        if (saveType != PRIVORASaveType.GoalIn)
        {
            string sceneSound;
            if (keeper.team == PRIVORACoreGameManager.current.teamA)
            {
                CMM.current.backgroudMusic.Stop();
                sceneSound = "Audio/_42OurTeamShootMiss";
                if (DFCGM.current.PRIVORAPlayerClub.isNewClub())
                {
                    sceneSound = sceneSound + "1";
                }
                else if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup)
                {
                    sceneSound = sceneSound + "3";
                }
                else
                {
                    sceneSound = sceneSound + 2;
                }
                CMM.current.playSoundEffectBackup5(sceneSound);
 
            }
            else
            {
                CMM.current.backgroudMusic.Stop();
                // The integer overload excludes 3, so this picks 1 or 2, an even split between the
                // goal clip and the miss clip.
                if (Random.Range(1, 3) == 1)
                {
                    CMM.current.playSoundEffectBackup5("Audio/ourTeamGoal");
                }
                else
                {
                    sceneSound = "Audio/_56OtherTeamShootMiss";
                    if (DFCGM.current.PRIVORAPlayerClub.isNewClub())
                    {
                        sceneSound = sceneSound + "1";
                    }
                    else if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup)
                    {
                        sceneSound = sceneSound + "3";
                    }
                    else
                    {
                        sceneSound = sceneSound + 2;
                    }
                    CMM.current.soundEffectBackup5.loop = false;

                    CMM.current.playSoundEffectBackup5(sceneSound);
                }
            }

        }
    }

    /// <summary>
    /// The two checks read the ball position separately. A long-shot skill is tried outside the
    /// goal area and a low-shot skill inside it.
    /// </summary>
    protected void exePassive(PRIVORAGoalKeeper goalKeeper)
    {
        if (!goalKeeper.team.isInGoalArea(PRIVORACoreGameManager.current.football.transform.position))
        {
            goalKeeper.tryInvokingPassiveSkill("SaveBallWhenLongShootBeforeAICondition");
        }
        if (goalKeeper.team.isInGoalArea(PRIVORACoreGameManager.current.football.transform.position))
        {
            goalKeeper.tryInvokingPassiveSkill("SaveBallWhenLowShootBeforeAICondition");
        }
    }

    /// <summary>
    /// A catch: the ball is snapped to the keeper's left hand, and animator layer 1 is set to full
    /// weight. The keeper becomes the last holder and the receiving baller is cleared, so nobody
    /// else is still set to receive.
    /// </summary>
    protected void doSaveBall(PRIVORAGoalKeeper keeper, PRIVORAFootball football)
    {

		PRIVORACoreGameManager.current.hideBallAllFx();
		CMM.current.playCommentary("_34keeper_save1", 1);
        football.shootStarting = false;
        football.transform.position = keeper.leftHandTransform.position;
        keeper.animator.SetLayerWeight(1, 1f);
        PRIVORACoreGameManager.current.stopKinetic();
        keeper.displayFootballAvatar();
        PRIVORACoreGameManager.current.lastHoldingBaller = keeper;
        football.setColliderEnabled(true);
        PRIVORACoreGameManager.current.receivingBaller = null;
    }

    protected void doPushBall(PRIVORAGoalKeeper keeper, PRIVORAFootball football)
    {

		PRIVORACoreGameManager.current.hideBallAllFx();
		football.shootStarting = false;
        PRIVORACoreGameManager.current.lastHoldingBaller = keeper;
        football.setColliderEnabled(true);
        PRIVORACoreGameManager.current.receivingBaller = null;
        // Default rebound is in the keeper's local frame: x in [-14, 14] and z in [1, 8], in front
        // of the keeper. Its world height is forced to 0.11, so the ball travels low.
        float x = Random.Range(-14f, 14f);
        float z = Random.Range(1f, 8f);
        Vector3 targetLocalPoint = new Vector3(x, 3f, z);
        Vector3 targetWorldPoint = keeper.transform.TransformPoint(targetLocalPoint);
        targetWorldPoint.y = 0.11f;

        // The integer range yields 1..99, so 70 of 99 draws, about 71%, meet the 0.7 threshold.
        float randomPer = Random.Range(1, 100) / 100f;

        // The high rebound also needs |z| below 49. For example, z = -50 gives 2, which is not
        // above 3, so the low default target stays.
        float footballZ = 52f - Mathf.Abs(football.transform.position.z);

        // High rebound: a point 8 to 10 units behind the keeper along local -z, with world height
        // reset to 4..8.
        if (randomPer <= 0.7f&& footballZ>3)
        {
            float targetx = Random.Range(-3.5f, 3.5f);
            float targetY = Random.Range(5, 8f);
            float targetZ = Random.Range(-8, -10f);
            targetLocalPoint = new Vector3(targetx, targetY, targetZ);
            targetWorldPoint = keeper.transform.TransformPoint(targetLocalPoint);
            targetY = Random.Range(4f, 8f);
            targetWorldPoint.y = targetY;
        }

        // In a Novice club match, the first push of a teamA shot is always turned into the same
        // high rebound behind the keeper. This relies on `shootData_` having been set by
        // `initData`.
        if (DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Novice 
            && isCupYongExe && ((UnityEngine.Object)shootData_.lastShootBaller != (UnityEngine.Object)null)&& shootData_.lastShootBaller.team == PRIVORACoreGameManager.current.teamA)
        {
            isCupYongExe = false;
            float targetx = Random.Range(-3.5f, 3.5f);
            float targetY = Random.Range(5, 8f);
            float targetZ = Random.Range(-8, -10f);
            targetLocalPoint = new Vector3(targetx, targetY, targetZ);
            targetWorldPoint = keeper.transform.TransformPoint(targetLocalPoint);
            targetY = Random.Range(4f, 8f);
            targetWorldPoint.y = targetY;
        }

        // Range 0..100 is 101 values, and 50 of them are below 50, so the second save line plays
        // slightly less often than the third.
        if (UnityEngine.Random.Range(0, 101) < 50)
        {
            CMM.current.playCommentary("_34keeper_save2", 1);
        }
        else
        {
            CMM.current.playCommentary("_34keeper_save3", 1);
        }
        football.flyForHeadingPass( targetWorldPoint);

    }

    /// <summary>
    /// Cost of a save without energy addition: shooter skill / keeper skill × shooter HP × 0.66. A
    /// keeper skill of zero or less is treated as 1 to avoid division by zero. Example: shot 80,
    /// kick-off 40, HP 50 gives 66. With `singleShootScoreLimit` 0 and `hpMaxValue` 100, it is
    /// capped at 60.
    /// </summary>
    protected void consumeEnergy(PRIVORABaller shootBaller, PRIVORABaller goalKeeper)
    {


        float goalKeeperSkill = goalKeeper.getGKKickOff(goalKeeper);
        float shootBallerSkill = shootBaller.dataRevise.shoot;
        if (isHeadShoot_)
        {
            goalKeeperSkill = goalKeeper.getGKCatchSaves(goalKeeper);
            shootBallerSkill = shootBaller.dataRevise.header;
        }
        if (goalKeeperSkill <= 0)
        {
            goalKeeperSkill = 1;
        }
        float energy = shootBallerSkill / goalKeeperSkill * shootBaller.hpValue * 0.66f;

        if (goalKeeper.data.singleShootScoreLimit == 0)
        {
            float maxValue = goalKeeper.hpMaxValue * 0.6f;
            if (energy > maxValue)
            {
                energy = maxValue;
            }
        }
        else
        {
            float maxLimit = goalKeeper.data.singleShootScoreLimit / 100f;
            float maxValue = goalKeeper.hpMaxValue * maxLimit;
            if (energy > maxValue)
            {
                energy = maxValue;
            }
        }

        goalKeeper.consumeEnergyForGK(energy,true);

    }

    /// <summary>
    /// Flat cost for a conceded goal: `energyAddPer` percent of `energy`, plus `energyDecrease`.
    /// Example: 20% of 50 plus 5 gives 15. A cap applies only when `singleShootScoreLimit` is
    /// non-zero; there is no 60% default here.
    /// </summary>
    protected void consumeExtEnergy(PRIVORABaller shootBaller, PRIVORABaller goalKeeper)
    {
        float singleShotEnergyAdd = goalKeeper.data.energyAddPer / 100f * goalKeeper.data.energy;
        singleShotEnergyAdd += goalKeeper.data.energyDecrease;
        if (goalKeeper.data.singleShootScoreLimit != 0)
        {
            float maxLimit = goalKeeper.data.singleShootScoreLimit / 100f;
            float maxValue = goalKeeper.hpMaxValue * maxLimit;

            if (singleShotEnergyAdd > maxValue)
            {
                singleShotEnergyAdd = maxValue;
            }
        }

        goalKeeper.consumeEnergyForGK(singleShotEnergyAdd,true);

    }
    /// <summary>
    /// Same base formula as `consumeEnergy`, minus the flat amount from `consumeExtEnergy`.
    /// Example: 66 - 15 = 51. Unlike `consumeEnergy`, a zero `singleShootScoreLimit` leaves the
    /// result uncapped.
    /// </summary>
    protected void consumeEnergy2(PRIVORABaller shootBaller, PRIVORABaller goalKeeper)
    {
        
        float goalKeeperSkill = goalKeeper.getGKKickOff(goalKeeper);
        float shootBallerSkill = shootBaller.dataRevise.shoot;
        if (isHeadShoot_)
        {
            goalKeeperSkill = goalKeeper.getGKCatchSaves(goalKeeper);
            shootBallerSkill = shootBaller.dataRevise.header;
        }
        if (goalKeeperSkill<=0)
        {
            goalKeeperSkill = 1;
        }
        float energy = shootBallerSkill / goalKeeperSkill * shootBaller.hpValue*0.66f;

        float singleShotEnergyAdd = goalKeeper.data.energyAddPer / 100f * goalKeeper.data.energy;
        singleShotEnergyAdd += goalKeeper.data.energyDecrease;
        energy = energy - singleShotEnergyAdd;
        if (goalKeeper.data.singleShootScoreLimit != 0 )
        {
            float maxLimit = goalKeeper.data.singleShootScoreLimit / 100f;
            float maxValue = goalKeeper.hpMaxValue * maxLimit;

            if (energy > maxValue)
            {
                energy = maxValue;
            }
        }

        goalKeeper.consumeEnergyForGK(energy,true);

    }

    /// <summary>
    /// Ends the reaction: it clears per-shot state, zeroes the keeper's temporary velocity and
    /// returns root motion and head IK to normal play. It also clears the ball's real-shot flag.
    /// </summary>
    protected void stopThisAi(PRIVORAGoalKeeper keeper)
    {

        reset();
        keeper.resetTempVelocity(0f, 0f);
        keeper.useRootMotionBySkill = false;
        keeper.isHeadIKEnabled = true;
        PRIVORACoreGameManager.current.football.realShootStarting = false;
    }

    /// <summary>
    /// Clears the outcome, vectors, state name and fly time. `isHeadShoot_`, `shootData_`,
    /// `lastShootBaller`, `savePointIndex_` and `yOffset` keep their values until the next
    /// `initData` or assignment.
    /// </summary>
    protected void reset()
    {
        saveType_ = PRIVORASaveType.None;
        shootVelecity_ = VECTOR3_DEFAULT;
        shootDirectyion_ = VECTOR3_DEFAULT;
        shootStartPoint_ = VECTOR3_DEFAULT;
        shootEndPoint_ = VECTOR3_DEFAULT;
        stateName_ = STRING_DEFAULT;
        ballFlyTime_ = FLOAT_DEFAULT;

    }
}
