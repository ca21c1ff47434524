/*
 * Runs a scripted dribbling skill as a coroutine. The baller's materials are swapped for one
 * shared material and the ball is pulled down in front of the feet. The baller then plays the same
 * animation three times, with two short dashes in between; in each dash baller and ball are
 * hidden, the ball slides 3.5 units toward the goal and the baller jumps the same distance. During
 * every animation phase the ball is pinned just ahead of the baller on unpaused frames and spun by
 * the baller's speed, and each frame checks for a match interruption, a shot, or lost possession.
 * The saved materials and the lightning flag are shared between execute and the stop path: every
 * exit from execute goes through stopThisAiNow, which restores materials and effects, closes the
 * camera and resets the baller through stopThisAi.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Overrides execute and stopThisAi from the base skill AI; the material fields and the lightning
/// flag below are written by execute and read back on every stop path.
/// </summary>
public class PRIVORABoltSkillAI : PRIVORALongBallSkillAI {
    private const string BoltTranslation = "BoltTranslation";
    /// <summary>
    /// Length in seconds of each hidden dash; also the share of each teammate's maximum energy
    /// taken in the novice case, e.g. 0.2 of an hpMaxValue of 100 is 20.
    /// </summary>
    private const float hideTime = 0.2f;
    private int k = 0;            //决定旋转方向
    public float xOffsetAngle = 0;
    public float xOffsetAngle2 = 0;
    private const float goonTime = 2f;

    public float v = 7f;
    public float yOffsetAngle = 15f;
    public float v2 = 5f;
    public float yOffsetAngle2 = -25f;
    public float moveDistanse = 3.5f; //向前移动的距离

    private const string fxL = "Baller_MessiL";
    private const string fxR = "Baller_MessiR";

    public SkinnedMeshRenderer bodyRenderer;
    public SkinnedMeshRenderer headRenderer;
    /// <summary>
    /// Replacement materials; execute sets all six to the same material before applying them.
    /// </summary>
    public Material newBodyMaterial1_;
    public Material newBodyMaterial2_;
    public Material newBodyMaterial3_;
    public Material newBodyMaterial4_;
    public Material newBodyMaterial5_;
    public Material newHeadMaterial1_;
    /// <summary>
    /// Body slots 0 and 1 and head slot 0 are captured into these at the start of execute and
    /// written back through changeMaterial when the skill ends or stops.
    /// </summary>
    public Material oldBodyMaterial1_;
    public Material oldBodyMaterial2_;
    public Material oldBodyMaterial3_;
    public Material oldBodyMaterial4_;
    public Material oldBodyMaterial5_;
    public Material oldHeadMaterial1_;

    /// <summary>
    /// Reset to false at the start of each execute run.
    /// </summary>
    private bool found_ = false;

    protected bool found {
        get { return found_; }
        set { found_ = value; }
    }

    /// <summary>
    /// Set only when execute switched the black lightning effects on, so that stopThisAi hides them
    /// only in that case.
    /// </summary>
    private bool isSkillMessiLighting;

    /// <summary>
    /// Fills inherited tuning fields: param supplies the animator parameter and the hitTime and
    /// waitingTimeWhenEnding phase lengths used by execute, and L and R are the animator state
    /// names chosen by side of the pitch.
    /// </summary>
    public PRIVORABoltSkillAI() {
        ratio = 0.1119f;
        param = PRIVORAAnimatorParam.SkillBolt;
        L = "BoltL";
        R = "BoltR";
    }

    /// <summary>
    /// The body renderer receives mat1 and mat2 as a new two-slot array and the head renderer
    /// receives mat6 as a one-slot array, replacing whatever slots each had.
    /// </summary>
    public void changeMaterial(PRIVORABaller currentBaller, Material mat1, Material mat2,
        Material mat3, Material mat4, Material mat5, Material mat6) {
        Material[] mats1 = new Material[2];
        Material[] mats2 = new Material[1];
        mats1[0] = mat1;
        mats1[1] = mat2;
        mats2[0] = mat6;
        bodyRenderer.materials = mats1;
        headRenderer.materials = mats2;
    }

    /// <summary>
    /// Each step yields mms so the skill runs across frames. The order matters: the old materials
    /// are captured before the swap, because stopThisAiNow writes them back on any exit.
    /// </summary>
    protected override IEnumerator execute(PRIVORABaller currentBaller) {
        found = false;
        isSkillMessiLighting = false;

        bodyRenderer = currentBaller.bodySkinnedMeshRenderer;
        headRenderer = currentBaller.headSkinnedMeshRenderer;
        // Reads body slot 1, so the body renderer must have at least two material slots or this
        // throws.
        oldBodyMaterial1_ = bodyRenderer.materials[0];
        oldBodyMaterial2_ = bodyRenderer.materials[1];
        oldHeadMaterial1_ = headRenderer.materials[0];

        string auraName = "dress3";
        // One material is created by name and used for every new slot, so body and head render
        // with the same material for the whole skill.
        Material mat = CMM.current.ui.createMaterial(auraName);
        newBodyMaterial1_ = newBodyMaterial2_ = newBodyMaterial3_ = newBodyMaterial4_ =
            newBodyMaterial5_ = newHeadMaterial1_ = mat;
        changeMaterial(currentBaller, newBodyMaterial1_, newBodyMaterial2_,
            newBodyMaterial3_, newBodyMaterial4_, newBodyMaterial5_, newHeadMaterial1_);

        string soundEffect = currentBaller.data.skills[0].soundEffectId;

        PRIVORAFootball mFootball = PRIVORACoreGameManager.current.football;
        PRIVORABaller originalBaller = PRIVORACoreGameManager.current.lastHoldingBaller;

        PRIVORACoreGameManager.current.stopKinetic();

        //快速跑到足球下面垫球
        float stepCountTemp = 0;
        // Target is the ground point under the ball at height 0.05; the loop ends once the ball is
        // within 0.05 of it (squared 0.0025), after three frames, or when this baller no longer
        // holds possession.
        Vector3 goVector = Vector3.zero;
        goVector.x = PRIVORACoreGameManager.current.football.transform.position.x;
        goVector.y = 0.05f;
        goVector.z = PRIVORACoreGameManager.current.football.transform.position.z;
        while (stepCountTemp < 3f &&
               (PRIVORACoreGameManager.current.football.transform.position - goVector).sqrMagnitude > 0.0025f &&
               currentBaller == PRIVORACoreGameManager.current.possessingBaller
        ) {
            //3F后脱离循环
            if (Time.timeScale != 0) {
                // Each unpaused frame closes a third of the gap. A ball 0.9 above the target is
                // 0.6, 0.4 and about 0.27 away after three frames and is left there. Paused frames
                // still use up one of the three counts.
                PRIVORACoreGameManager.current.football.transform.position =
                    PRIVORACoreGameManager.current.football.transform.position +
                    (goVector - PRIVORACoreGameManager.current.football.transform.position) / 3;
            }

            stepCountTemp += 1;
            yield return mms;
        }

        //black lightning
        if (currentBaller.isSkillMessiLighting()) {
            isSkillMessiLighting = true;
            showOrHideBallerFx(currentBaller.transform, true, "Skill_BlackLightning_First");
            showOrHideBallerFx(currentBaller.transform, true, "Skill_BlackLightning_Second");
        }

        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffect);
        // Computed once, this normalized direction to the goal centre fixes both dashes, even
        // though the baller turns again before each phase.
        Vector3 vDiffForawrd = currentBaller.theOtherTeam.goalmouthCenterPoint - currentBaller.transform.position;
        Vector3 forward = vDiffForawrd.normalized;
        // velocity and velocity2 are later used as target positions for the baller's teleports,
        // not as speeds.
        Vector3 velocity = Vector3.zero;
        Vector3 velocity2 = Vector3.zero;
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);

        // Ball starts 0.25 ahead of the baller and 0.12 up, in the baller's local frame.
        mFootball.transform.position =
            currentBaller.transform.TransformPoint(Vector3.forward * 0.25f + Vector3.up * 0.12f);
        // Picks the animation by the sign of x times the attack direction's z. For example, x = 2
        // with attackForward.z = -1 gives -2, so L; x = 0 gives R.
        int angleDir = currentBaller.transform.position.x *
            currentBaller.team.attackForward.z < 0 ? -1 : 1;
        string animationKey = angleDir < 0 ? L : R;
        //下面处理动画对应的key和fx
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        mFootball.setColliderEnabled(false);

        PRIVORACoreGameManager.current.showOrHideMessiFx(currentBaller.transform, true);
        PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.transform, true, "Baller_Messi");

        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        // When this returns true, the camera below is opened and a steal-protection timer governs
        // how the phase loops react to lost possession.
        bool tempIsSkillGrabUnionReceiveAIAdded =
            PRIVORACoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller, false);

        if (tempIsSkillGrabUnionReceiveAIAdded) {
            //超能力全息技能
            float delayLastTime = param.hitTime * 3 + param.waitingTimeWhenEnding * 3 + 0.6f;
            PRIVORACoreGameManager.current.openBreakthrowCamera(
                1f, delayLastTime,
                new Vector3(-5, 2f, 6),
                new Vector3(5, 2f, 6)
            );

            // The loops count this timer down each frame; while it is not negative, the skill
            // keeps running even after stopAI is set or possession moves to someone else.
            currentBaller.resetSkillDribblingAIForbitStealTime();
        }

        // Both flags are undone in stopThisAi, so every exit path restores root motion off and
        // head IK on.
        currentBaller.useRootMotionBySkill = true;
        currentBaller.isHeadIKEnabled = false;

        // Restarts the state at normalized time 0, and Update(0) applies the pose this frame,
        // before the ball is placed relative to the baller's transform.
        currentBaller.animator.Play(animationKey, 0, 0.0f);
        currentBaller.animator.Update(0);
        float stepCount = 0;
        // First of six timed phases with the same body: hitTime and waitingTimeWhenEnding
        // alternate three times, each advanced by CMM.current.deltaTime after the yield.
        while (stepCount < param.hitTime) {
            if (!isMatchNormal()) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }

            if (Time.timeScale != 0) {
                // The point's y is forced to 0.12 below, so the local up offset only shifts the
                // ball when the baller is tilted; the forward offset jitters it 0.5 to 0.6 ahead
                // each frame.
                float xOffset = Random.Range(0.12f, 0.25f);
                float yOffset = Random.Range(0.5f, 0.6f);

                Vector3 point = currentBaller.transform.TransformPoint(Vector3.up * xOffset +
                    Vector3.forward * yOffset);
                point.y = 0.12f;
                // Spin in degrees is twice the baller's speed about its direction of travel, e.g.
                // 3 units per second gives 6 degrees this frame.
                float angle = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 axis = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                mFootball.transform.position = point;
                mFootball.transform.Rotate(axis, angle * 2);
            }

            // A shot chance ends the skill at once, leaving the baller free to shoot.
            if (canShoot(currentBaller)) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }

            yield return mms;
            stepCount += CMM.current.deltaTime;
            // With protection active, losing possession or stopAI only ends the skill after the
            // timer has gone below zero; without it, either ends the skill immediately.
            if (tempIsSkillGrabUnionReceiveAIAdded) {
                currentBaller.skillDribblingAIForbitStealTime -= CMM.current.deltaTime;
                if ((currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller) &&
                    currentBaller.skillDribblingAIForbitStealTime < 0) {
                    stopThisAiNow(currentBaller, mFootball);
                    yield break;
                }
            } else if (currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }
        }

        float stepCount2 = 0;
        // Same per-frame work as the hit phase, timed by waitingTimeWhenEnding; the animation is
        // not restarted here.
        while (stepCount2 < param.waitingTimeWhenEnding) {
            if (!isMatchNormal()) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }

            if (Time.timeScale != 0) {
                float xOffset = Random.Range(0.12f, 0.25f);
                float yOffset = Random.Range(0.5f, 0.6f);

                Vector3 point = currentBaller.transform.TransformPoint(Vector3.up * xOffset +
                    Vector3.forward * yOffset);
                point.y = 0.12f;
                float angle = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 axis = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                mFootball.transform.position = point;
                mFootball.transform.Rotate(axis, angle * 2);
            }

            if (canShoot(currentBaller)) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }

            yield return mms;
            stepCount2 += CMM.current.deltaTime;
            if (tempIsSkillGrabUnionReceiveAIAdded) {
                currentBaller.skillDribblingAIForbitStealTime -= CMM.current.deltaTime;
                if ((currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller) &&
                    currentBaller.skillDribblingAIForbitStealTime < 0) {
                    stopThisAiNow(currentBaller, mFootball);
                    yield break;
                }
            } else if (currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }
        }

        // Hides baller, animator and ball for the dash, and drops the skill effects so nothing
        // shows while they move.
        mFootball.setColliderEnabled(false);
        usingMeshRender(currentBaller, mFootball, false);
        PRIVORACoreGameManager.current.showOrHideMessiFx(currentBaller.transform, false);
        PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.transform, false, "Baller_Messi");

        // Both dashes reuse this 3.5-unit step along the goal direction fixed earlier.
        Vector3 moveDirection = forward * moveDistanse; //移动方向
        Vector3 startPosition = mFootball.transform.position;
        float t = 0f;
        while (t < hideTime) {
            yield return mms;
            t += CMM.current.deltaTime;
            if (Time.timeScale != 0) {
                // Position is rebuilt from the start point each frame, so at t = 0.1 the ball is
                // halfway, 1.75 units on. Because t can pass hideTime on the last frame, the slide
                // can end slightly beyond 3.5. Paused frames skip the move in this first dash.
                mFootball.transform.position = startPosition + moveDirection * (t / hideTime);
                float xOffset = Random.Range(0.12f, 0.25f);
                float yOffset = Random.Range(0.5f, 0.6f);

                Vector3 point = currentBaller.transform.TransformPoint(Vector3.up * xOffset +
                    Vector3.forward * yOffset);
                point.y = 0.12f;
                float angle = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 axis = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                mFootball.transform.Rotate(axis, angle * 2);
            }

            if (canShoot(currentBaller)) {
                // Meshes were hidden for the dash, so they are shown again before stopping.
                usingMeshRender(currentBaller, mFootball, true);
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }
        }

        // The baller jumps 3.5 along the goal direction and is set on the ground at y 0, since
        // forward can carry a vertical part.
        velocity = currentBaller.transform.position + forward * moveDistanse;
        velocity.y = 0f;
        currentBaller.transform.position = velocity;

        // Ball is placed 0.25 ahead at height 0.12 by setFootballPoint.
        mFootball.transform.position = setFootballPoint(currentBaller);
        // Only in a novice match whose guide step has not been passed does every baller on the
        // team lose hideTime times their maximum energy; this happens after the first dash only.
        if (DFCGM.current.PRIVORAPlayerClub != null &&
            DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Novice &&
            !DFCGM.current.PRIVORAPlayerClub.passGuide(1000)) {
            for (int i = 0; i < currentBaller.team.ballers.Length; i++) {
                PRIVORABaller b = currentBaller.team.ballers[i];
                b.consumeEnergy(b.hpMaxValue * hideTime, true);
            }
        }

        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffect);
        // Colour index 2 selects the tint used for the footsteps effect in showSkillUnderRoot.
        showSkill(currentBaller, 2);
        usingMeshRender(currentBaller, mFootball, true);
        PRIVORACoreGameManager.current.showOrHideMessiFx(currentBaller.transform, true);
        PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.transform, true, "Baller_Messi");

        currentBaller.isHeadIKEnabled = false;

        // Restarts the same animation from its start for the second sequence.
        currentBaller.animator.Play(animationKey, 0, 0.0f);
        currentBaller.animator.Update(0);
        float stepCount3 = 0;
        while (stepCount3 < param.hitTime) {
            if (!isMatchNormal()) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }

            if (Time.timeScale != 0) {
                float xOffset = Random.Range(0.12f, 0.25f);
                float yOffset = Random.Range(0.5f, 0.6f);

                Vector3 point = currentBaller.transform.TransformPoint(Vector3.up * xOffset +
                    Vector3.forward * yOffset);
                point.y = 0.12f;
                float angle = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 axis = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                mFootball.transform.position = point;
                mFootball.transform.Rotate(axis, angle * 2);
            }

            if (canShoot(currentBaller)) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }

            yield return mms;
            stepCount3 += CMM.current.deltaTime;
            if (tempIsSkillGrabUnionReceiveAIAdded) {
                currentBaller.skillDribblingAIForbitStealTime -= CMM.current.deltaTime;
                if ((currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller) &&
                    currentBaller.skillDribblingAIForbitStealTime < 0) {
                    stopThisAiNow(currentBaller, mFootball);
                    yield break;
                }
            } else if (currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }
        }

        float stepCount4 = 0;
        while (stepCount4 < param.waitingTimeWhenEnding) {
            if (!isMatchNormal()) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }

            if (Time.timeScale != 0) {
                float xOffset = Random.Range(0.12f, 0.25f);
                float yOffset = Random.Range(0.5f, 0.6f);

                Vector3 point = currentBaller.transform.TransformPoint(Vector3.up * xOffset +
                    Vector3.forward * yOffset);
                point.y = 0.12f;
                float angle = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 axis = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                mFootball.transform.position = point;
                mFootball.transform.Rotate(axis, angle * 2);
            }

            if (canShoot(currentBaller)) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }

            yield return mms;
            stepCount4 += CMM.current.deltaTime;
            if (tempIsSkillGrabUnionReceiveAIAdded) {
                currentBaller.skillDribblingAIForbitStealTime -= CMM.current.deltaTime;
                if ((currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller) &&
                    currentBaller.skillDribblingAIForbitStealTime < 0) {
                    stopThisAiNow(currentBaller, mFootball);
                    yield break;
                }
            } else if (currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }
        }

        // Second dash, the same as the first except for how paused frames are handled below.
        mFootball.setColliderEnabled(false);
        usingMeshRender(currentBaller, mFootball, false);
        PRIVORACoreGameManager.current.showOrHideMessiFx(currentBaller.transform, false);
        PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.transform, false, "Baller_Messi");

        startPosition = mFootball.transform.position;
        t = 0f;
        // Here the ball is moved even on paused frames, unlike in the first dash.
        while (t < hideTime) {
            yield return mms;
            t += CMM.current.deltaTime;
            mFootball.transform.position = startPosition + moveDirection * (t / hideTime);
            if (Time.timeScale != 0) {
                float xOffset = Random.Range(0.12f, 0.25f);
                float yOffset = Random.Range(0.5f, 0.6f);

                Vector3 point = currentBaller.transform.TransformPoint(Vector3.up * xOffset +
                    Vector3.forward * yOffset);
                point.y = 0.12f;
                float angle = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 axis = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                mFootball.transform.Rotate(axis, angle * 2);
            }

            if (canShoot(currentBaller)) {
                usingMeshRender(currentBaller, mFootball, true);
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }
        }

        // Second jump of the baller, identical to the first but with no energy cost.
        velocity2 = currentBaller.transform.position + forward * moveDistanse;
        velocity2.y = 0f;
        currentBaller.transform.position = velocity2;

        mFootball.transform.position = setFootballPoint(currentBaller);
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffect);
        showSkill(currentBaller, 2);
        usingMeshRender(currentBaller, mFootball, true);
        PRIVORACoreGameManager.current.showOrHideMessiFx(currentBaller.transform, true);
        PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.transform, true, "Baller_Messi");

        currentBaller.isHeadIKEnabled = false;

        currentBaller.animator.Play(animationKey, 0, 0.0f);
        currentBaller.animator.Update(0);
        float stepCount5 = 0;
        while (stepCount5 < param.hitTime) {
            if (!isMatchNormal()) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }

            if (Time.timeScale != 0) {
                float xOffset = Random.Range(0.12f, 0.25f);
                float yOffset = Random.Range(0.5f, 0.6f);

                Vector3 point = currentBaller.transform.TransformPoint(Vector3.up * xOffset +
                    Vector3.forward * yOffset);
                point.y = 0.12f;
                float angle = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 axis = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                mFootball.transform.position = point;
                mFootball.transform.Rotate(axis, angle * 2);
            }

            if (canShoot(currentBaller)) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }

            yield return mms;
            stepCount5 += CMM.current.deltaTime;
            if (tempIsSkillGrabUnionReceiveAIAdded) {
                currentBaller.skillDribblingAIForbitStealTime -= CMM.current.deltaTime;
                if ((currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller) &&
                    currentBaller.skillDribblingAIForbitStealTime < 0) {
                    stopThisAiNow(currentBaller, mFootball);
                    yield break;
                }
            } else if (currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }
        }

        float stepCount6 = 0;
        while (stepCount6 < param.waitingTimeWhenEnding) {
            if (!isMatchNormal()) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }

            if (Time.timeScale != 0) {
                float xOffset = Random.Range(0.12f, 0.25f);
                float yOffset = Random.Range(0.5f, 0.6f);

                Vector3 point = currentBaller.transform.TransformPoint(Vector3.up * xOffset +
                    Vector3.forward * yOffset);
                point.y = 0.12f;
                float angle = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 axis = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                mFootball.transform.position = point;
                mFootball.transform.Rotate(axis, angle * 2);
            }

            if (canShoot(currentBaller)) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }

            yield return mms;
            stepCount6 += CMM.current.deltaTime;
            if (tempIsSkillGrabUnionReceiveAIAdded) {
                currentBaller.skillDribblingAIForbitStealTime -= CMM.current.deltaTime;
                if ((currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller) &&
                    currentBaller.skillDribblingAIForbitStealTime < 0) {
                    stopThisAiNow(currentBaller, mFootball);
                    yield break;
                }
            } else if (currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }
        }

        // The final run-out re-enables ball collision and restores the original materials, then
        // sets the animator parameter to 2.
        mFootball.setColliderEnabled(false);
        mFootball.setCollosionEnabled(true);
        PRIVORACoreGameManager.current.showOrHideMessiFx(currentBaller.transform, false);
        PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.transform, false, "Baller_Messi");

        changeMaterial(currentBaller, oldBodyMaterial1_, oldBodyMaterial2_,
            oldBodyMaterial3_, oldBodyMaterial4_, oldBodyMaterial5_, oldHeadMaterial1_);

        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        currentBaller.animator.SetFloat(param.paramName, 2f);

        currentBaller.isHeadIKEnabled = false;

        float stepEnd = 0;
        // Runs 1.1 s and stops early only on stopAI or lost possession; there is no isMatchNormal
        // check or protection timer here.
        while (stepEnd < 1.1f) {
            //move baller
            if (currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }

            if (Time.timeScale != 0) {
                // Keeps the baller on the ground each unpaused frame, and holds the ball further
                // ahead, 1.1 to 1.2 in local forward.
                currentBaller.transform.position = new Vector3(currentBaller.transform.position.x, 0f,
                    currentBaller.transform.position.z);

                float xOffset = Random.Range(0.12f, 0.25f);
                float yOffset = Random.Range(1.1f, 1.2f);

                Vector3 point = currentBaller.transform.TransformPoint(Vector3.up * xOffset +
                    Vector3.forward * yOffset);
                point.y = 0.12f;
                float angle = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 axis = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                mFootball.transform.position = point;
                mFootball.transform.Rotate(axis, angle * 2);
            }

            if (canShoot(currentBaller)) {
                stopThisAiNow(currentBaller, mFootball);
                yield break;
            }

            yield return mms;
            stepEnd += CMM.current.deltaTime;
        }

        // Normal completion takes the same cleanup as every early exit.
        stopThisAiNow(currentBaller, mFootball);
        yield break;
    }

    /// <summary>
    /// Shared exit for execute: materials, skill effects and the camera are reset, then the baller
    /// via stopThisAi, then ball collision. closeBreakthrowCamera is called whether or not the
    /// camera was opened.
    /// </summary>
    protected void stopThisAiNow(PRIVORABaller currentBaller, PRIVORAFootball football) {
        changeMaterial(currentBaller, oldBodyMaterial1_, oldBodyMaterial2_,
            oldBodyMaterial3_, oldBodyMaterial4_, oldBodyMaterial5_, oldHeadMaterial1_);
        PRIVORACoreGameManager.current.showOrHideMessiFx(currentBaller.transform, false);
        PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.transform, false, "Baller_Messi");
        PRIVORACoreGameManager.current.closeBreakthrowCamera();
        stopThisAi(currentBaller);
        football.setCollosionEnabled(true);
    }

    /// <summary>
    /// Puts the baller back into normal control. The steal timer is set to -1, which the phase
    /// loops treat as expired.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller) {
        if (isSkillMessiLighting) {
            showOrHideBallerFx(currentBaller.transform, false, "Skill_BlackLightning_First");
            showOrHideBallerFx(currentBaller.transform, false, "Skill_BlackLightning_Second");
        }

        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillDribblingAIForbitStealTime = -1;
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.isHeadIKEnabled = true;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
    }

    /// <summary>
    /// Random.Range on integers excludes the upper bound, so i is 1 or 2 and each kick sound is
    /// picked about half the time.
    /// </summary>
    private void kickBall(PRIVORABaller currentBaller, float speed, float xOffset, float yOffset) {
        var i = Random.Range(1, 3);
        if (i == 1) {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        } else {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }
    }

    /// <summary>
    /// True only in auto-play mode or for a baller on teamB, and then only if the baller itself
    /// reports it can shoot.
    /// </summary>
    protected bool canShoot(PRIVORABaller currentBaller) {
        return (
            PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay ||
            currentBaller.team == PRIVORACoreGameManager.current.teamB
        ) && currentBaller.canShoot();
    }

    /// <summary>
    /// A temporary object copies the baller's pose. The point lies distance ahead after adding
    /// xOffsetAngle to pitch and yOffsetAngle to yaw; e.g. yaw +25 with distance 0.25 puts it 0.25
    /// away, swung 25 degrees to the baller's right.
    /// </summary>
    protected virtual Vector3 generateNewPoint(PRIVORABaller currentBaller, float xOffsetAngle, float yOffsetAngle,
        float distance) {
        GameObject go = new GameObject();
        go.name = "tempGameObject";
        go.transform.rotation = currentBaller.transform.rotation;
        go.transform.position = currentBaller.transform.position;
        Quaternion rotation =
            Quaternion.Euler(go.transform.rotation.eulerAngles.x + xOffsetAngle,
                go.transform.rotation.eulerAngles.y + yOffsetAngle, go.transform.rotation.eulerAngles.z);
        Vector3 resulteNewPoint = go.transform.position + rotation * Vector3.forward * distance;
        // A negative height is mirrored to positive.
        resulteNewPoint = new Vector3(resulteNewPoint.x, Mathf.Abs(resulteNewPoint.y), resulteNewPoint.z);
        // Destroyed immediately so the temporary object does not outlive this call.
        Object.DestroyImmediate(go);
        return resulteNewPoint;
    }

    /// <summary>
    /// Searches only direct children of trans and toggles the first one whose name matches; if none
    /// matches nothing happens.
    /// </summary>
    private void showOrHideBallerFx(Transform trans, bool enbale, string name) {
        for (int i = 0, count = trans.childCount; i < count; i++) {
            Transform buffer = trans.GetChild(i);
            if (buffer != null && buffer.name.Equals(name)) {
                buffer.gameObject.SetActive(enbale);
                return;
            }
        }
    }

    /// <summary>
    /// Yaw offset is 25 degrees times k; e.g. k = -1 swings the point 25 degrees to the left. The
    /// Abs height from generateNewPoint is then replaced by the fixed ball height 0.12.
    /// </summary>
    private Vector3 setFootballPoint(PRIVORABaller currentBaller) {
        float distance = 0.25f;
        float xOffsetAngle = 0;
        float yOffsetAngle = 25 * k;
        Vector3 newPoint = generateNewPoint(currentBaller, xOffsetAngle, yOffsetAngle, distance);
        newPoint.y = 0.12f;
        return newPoint;
    }

    /// <summary>
    /// Switches the baller's animator and mesh and the ball's mesh together, so the dashes hide and
    /// show all three at once.
    /// </summary>
    private void usingMeshRender(PRIVORABaller currentBaller, PRIVORAFootball football, bool enable) {
        currentBaller.usingAnimator(enable);
        currentBaller.useMeshRender(enable);
        football.useMeshRender(enable);
    }

    /// <summary>
    /// Uses the baller's first card skill, unless the first book skill is currently executing a
    /// behaviour whose class name equals this object's runtime type, in which case that book skill
    /// is shown.
    /// </summary>
    private void showSkill(PRIVORABaller currentBaller, int colorButton) {
        PRIVORACardSkill currentCardSkill = currentBaller.data.skills[0];
        if (currentBaller.data.bookSkills != null && currentBaller.data.bookSkills.Length > 0 &&
            currentBaller.data.bookSkills[0].currentExeBehavior != null &&
            currentBaller.data.bookSkills[0].currentExeBehavior.behavior.className.Equals(GetType().FullName)) {
            currentCardSkill = currentBaller.data.bookSkills[0];
        }

        currentBaller.addSkillEffect(currentBaller, currentCardSkill);
        StartCoroutine(showSkillUnderRoot(currentBaller, colorButton));
    }

    /// <summary>
    /// The effect is started as its own coroutine, so it keeps running for its 0.5 s even if
    /// execute has already stopped.
    /// </summary>
    private IEnumerator showSkillUnderRoot(PRIVORABaller currentBaller, int colorButton) {
        if (currentBaller == null) {
            yield break;
        }

        GameObject tempTrail =
            Object.Instantiate(PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORACoreGame/PRIVORASkillFX"));
        // Parented with local values kept, then placed at the footsteps origin.
        tempTrail.transform.SetParent(currentBaller.footsteps, false);
        tempTrail.transform.localPosition = Vector3.zero;

        // Tints every particle system under footsteps, including any that were already there, with
        // the chosen colour.
        foreach (ParticleSystem p in currentBaller.footsteps.GetComponentsInChildren<ParticleSystem>()) {
            p.startColor = DFCAIColorButton.Colors[colorButton];
        }

        // WaitForSeconds uses scaled time, so a pause lengthens how long the effect stays.
        yield return new WaitForSeconds(0.5f);
        closeSkillUnderRoot(currentBaller);
    }

    /// <summary>
    /// Looks the clone up by the name Unity gives instantiated copies, repeating the lookup once
    /// per current child of footsteps and letting the effect's own destroyThis remove it.
    /// </summary>
    private void closeSkillUnderRoot(PRIVORABaller currentBaller) {
        if (currentBaller == null) {
            return;
        }

        string name = "PRIVORASkillFX(Clone)";

        for (int i = 0, count = currentBaller.footsteps.childCount; i < count; i++) {
            Transform buffer = currentBaller.footsteps.Find(name);
            if (buffer.GetComponent<PRIVORASkillFX>()) {
                buffer.GetComponent<PRIVORASkillFX>().destroyThis();
            }
        }
    }
}
