/*
 * Runs a dribbling skill as a coroutine. The ball carrier is given a swapped outfit material and
 * dribbles toward the opposing goal. It then twice vanishes and reappears further along that line
 * with the ball, before a final carry and cleanup. execute drives every phase frame by frame: the
 * dribble loops end the skill early through stopThisAiNow when the match is not normal, when
 * canShoot allows a shot, or when possession or the AI is lost, while the vanish loops end early
 * only on canShoot. stopThisAiNow restores the materials that execute saved at its start, so every
 * exit path depends on that save having run.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Inherits ratio, param, L and R from LongBallSkillAI; param supplies the animator parameter name
/// and the hitTime and waitingTimeWhenEnding durations that time each dribble phase.
/// </summary>
public class BoltSkillAI : LongBallSkillAI
{
	private const string BoltTranslation = "BoltTranslation";

	/// <summary>
	/// Seconds each vanish phase lasts; the ball slides the full moveDistanse over this span, so at
	/// 0.1 s it is halfway, 1.75 units with the default 3.5.
	/// </summary>
	private const float hideTime = 0.2f;

	/// <summary>
	/// Multiplied by 25 to give the yaw in degrees that setFootballPoint adds; at its default of
	/// zero the ball is placed straight ahead.
	/// </summary>
	private int k;

	public float xOffsetAngle;

	public float xOffsetAngle2;

	private const float goonTime = 2f;

	private const string fxL = "Baller_MessiL";

	private const string fxR = "Baller_MessiR";

	/// <summary>
	/// Filled from the baller at the start of execute; changeMaterial writes to this renderer and
	/// the head one, so both must be set before it runs.
	/// </summary>
	public SkinnedMeshRenderer bodyRenderer;

	public SkinnedMeshRenderer headRenderer;

	/// <summary>
	/// execute sets all six new materials to the same loaded material.
	/// </summary>
	public Material newBodyMaterial1_;

	public Material newBodyMaterial2_;

	public Material newBodyMaterial3_;

	public Material newBodyMaterial4_;

	public Material newBodyMaterial5_;

	public Material newHeadMaterial1_;

	/// <summary>
	/// Saved from the baller's renderers in execute and put back before the closing carry and by
	/// stopThisAiNow; only the first two body slots and the head slot are read from the renderers.
	/// </summary>
	public Material oldBodyMaterial1_;

	public Material oldBodyMaterial2_;

	public Material oldBodyMaterial3_;

	public Material oldBodyMaterial4_;

	public Material oldBodyMaterial5_;

	public Material oldHeadMaterial1_;

	/// <summary>
	/// Backing field for the found property, reset to false each time execute starts.
	/// </summary>
	private bool found_;

	/// <summary>
	/// Set in execute when the baller reports the black lightning state, so stopThisAi knows to
	/// hide those two effects again.
	/// </summary>
	private bool isSkillMessiLighting;

	public float v = 7f;

	public float yOffsetAngle = 15f;

	public float v2 = 5f;

	public float yOffsetAngle2 = -25f;

	/// <summary>
	/// Distance in units the baller jumps toward the goal after each vanish; execute sets it to 5
	/// when isBaShaKing is true, and the value then stays on this instance.
	/// </summary>
	public float moveDistanse = 3.5f;

    public BoltSkillAI()
    {
        // L and R are animator state names; execute plays one of them depending on which side of
        // the pitch the baller is on.
        ratio = 0.1119f;
        param = AnimatorParam.SkillBolt;
        L = "BoltL";
        R = "BoltR";
    }

    /// <summary>
    /// Replaces the whole material arrays: the body renderer gets exactly two slots from mat1 and
    /// mat2, and the head renderer one slot from mat6, so a renderer that had more slots ends up
    /// with only these.
    /// </summary>
    public void changeMaterial(Baller currentBaller, Material mat1, Material mat2, Material mat3, Material mat4, Material mat5, Material mat6)
    {
        Material[] bodyMaterials = new Material[2];
        Material[] headMaterials = new Material[1];
        bodyMaterials[0] = mat1;
        bodyMaterials[1] = mat2;
        headMaterials[0] = mat6;
        bodyRenderer.materials = bodyMaterials;
        headRenderer.materials = headMaterials;
    }

    /// <summary>
    /// Phases run in order: ball settling, a first dribble (hitTime then waitingTimeWhenEnding),
    /// vanish and jump, a second dribble, vanish and jump, a third dribble, then a 1.1 second carry
    /// with the original materials. With the default moveDistanse of 3.5, the two jumps add 7 units
    /// along the starting goal direction.
    /// </summary>
    protected override IEnumerator execute(Baller currentBaller)
    {
        found = false;
        isSkillMessiLighting = false;
        bodyRenderer = currentBaller.bodySkinnedMeshRenderer;
        headRenderer = currentBaller.headSkinnedMeshRenderer;
        // Reads body indexes 0 and 1 and head index 0, so the baller's body renderer needs at
        // least two material slots.
        oldBodyMaterial1_ = bodyRenderer.materials[0];
        oldBodyMaterial2_ = bodyRenderer.materials[1];
        oldHeadMaterial1_ = headRenderer.materials[0];
        string path = "dress3";
        // One material loaded from the dress3 path fills every new slot.
        Material material = CMM.current.ui.createMaterial(path);
        newBodyMaterial1_ = (newBodyMaterial2_ = (newBodyMaterial3_ = (newBodyMaterial4_ = (newBodyMaterial5_ = (newHeadMaterial1_ = material)))));
        changeMaterial(currentBaller, newBodyMaterial1_, newBodyMaterial2_, newBodyMaterial3_, newBodyMaterial4_, newBodyMaterial5_, newHeadMaterial1_);
        // The first skill card's sound id is reused for each of the three appearance sounds.
        string soundEffect = currentBaller.data.skills[0].soundEffectId;
        Football football_ = CoreGameManager.current.football;
        _ = CoreGameManager.current.lastHoldingBaller;
        CoreGameManager.current.stopKinetic();
        float settleFrames = 0f;
        Vector3 groundPoint = Vector3.zero;
        groundPoint.x = CoreGameManager.current.football.transform.position.x;
        groundPoint.y = 0.05f;
        groundPoint.z = CoreGameManager.current.football.transform.position.z;
        // Pulls the ball a third of the way toward a point 0.05 above the ground beneath it each
        // frame, for at most three frames. The loop stops early once within 0.05 units (squared
        // 0.0025) or when the baller no longer has the ball. A ball 0.95 high leaves gaps of 0.9,
        // 0.6 and 0.4, ending about 0.27 above that point.
        while (settleFrames < 3f && (groundPoint - CoreGameManager.current.football.transform.position).sqrMagnitude > 0.0025f && currentBaller == CoreGameManager.current.possessingBaller)
        {
            // A paused frame still counts toward the three frames but moves nothing.
            if (Time.timeScale != 0f)
            {
                CoreGameManager.current.football.transform.position += (groundPoint - CoreGameManager.current.football.transform.position) / 3f;
            }
            settleFrames += 1f;
            yield return new WaitForEndOfFrame();
        }
        // The lightning children are found by name directly under the baller's transform; the flag
        // lets stopThisAi hide them again.
        if (currentBaller.isSkillMessiLighting())
        {
            isSkillMessiLighting = true;
            showOrHideBallerFx(currentBaller.transform, true, "Skill_BlackLightning_First");
            showOrHideBallerFx(currentBaller.transform, true, "Skill_BlackLightning_Second");
        }
        if (currentBaller.isBaShaKing())
        {
            moveDistanse = 5f;
        }
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffect);
        // Direction from the baller to the goal centre, fixed here and reused for every later
        // slide and jump even if the baller turns.
        Vector3 normalized = (currentBaller.theOtherTeam.goalmouthCenterPoint - currentBaller.transform.position).normalized;
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        // Puts the ball 0.25 in front of and 0.12 above the baller in its local frame, after the
        // turn so it sits on the line to goal.
        football_.transform.position = currentBaller.transform.TransformPoint(Vector3.forward * 0.25f + Vector3.up * 0.12f);
        // Chooses the left animation when the baller's x and the team's attack z have opposite
        // signs; an x of -2 with attackForward.z of 1 gives -2, so L plays. An x of exactly zero
        // picks R.
        int side = currentBaller.transform.position.x * currentBaller.team.attackForward.z < 0f ? -1 : 1;
        string animName = ((side < 0) ? L : R);
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        // The ball's collider stays off while the script positions the ball directly each frame.
        football_.setColliderEnabled(false);
        CoreGameManager.current.showOrHideMessiFx(currentBaller.transform, true);
        CoreGameManager.current.showOrHideBallerFx(currentBaller.transform, true, "Baller_Messi");
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        // When this returns true, losing possession or stopAI does not end the skill at once; the
        // dribble loops first count down skillDribblingAIForbitStealTime, which is reset here.
        bool canAddSkillReceiver = CoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller, false);
        if (canAddSkillReceiver)
        {
            currentBaller.resetSkillDribblingAIForbitStealTime();
        }
        currentBaller.useRootMotionBySkill = true;
        currentBaller.isHeadIKEnabled = false;
        currentBaller.animator.Play(animName, 0, 0f);
        // Updating with zero time applies the Play call immediately, so the first frame already
        // shows the start of the chosen animation.
        currentBaller.animator.Update(0f);
        float stepTime = 0f;
        // First dribble phase, lasting param.hitTime as measured by GM.current.deltaTime.
        while (stepTime < param.hitTime)
        {
            if (!isMatchNormal())
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
            if (Time.timeScale != 0f)
            {
                // Each frame the ball is re-placed 0.5 to 0.6 ahead of the baller with a random up
                // offset, then its height is forced to 0.12, giving a jittering touch.
                float disparityx = UnityEngine.Random.Range(0.12f, 0.25f);
                float disparityz = UnityEngine.Random.Range(0.5f, 0.6f);
                Vector3 footballPosition = currentBaller.transform.TransformPoint(Vector3.up * disparityx + Vector3.forward * disparityz);
                footballPosition.y = 0.12f;
                // The ball spins by twice the baller's rigidbody speed in degrees around its
                // velocity direction; at 4 units per second that is 8 degrees this frame. The 1.5
                // scale on the axis does not change the angle.
                float footballTempVelocityMagnitude = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 footballTempVelocityNormalized = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                football_.transform.position = footballPosition;
                football_.transform.Rotate(footballTempVelocityNormalized, footballTempVelocityMagnitude * 2f);
            }
            // canShoot is checked every frame, so a shot chance ends the skill and hands control
            // back.
            if (canShoot(currentBaller))
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            // Phase time advances by GM.current.deltaTime, while the grace timer below uses
            // Time.deltaTime.
            stepTime += GM.current.deltaTime;
            // With the grace window, losing the ball or stopAI ends the skill only once the timer
            // drops below zero; without it, either ends the skill on the same frame.
            if (canAddSkillReceiver)
            {
                currentBaller.skillDribblingAIForbitStealTime -= Time.deltaTime;
                if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
                {
                    if (currentBaller.skillDribblingAIForbitStealTime < 0f)
                    {
                        stopThisAiNow(currentBaller, football_);
                        yield break;
                    }
                }
            }
            else if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
        }
        stepTime = 0f;
        // Second half of the dribble, identical to the first but timed by
        // param.waitingTimeWhenEnding.
        while (stepTime < param.waitingTimeWhenEnding)
        {
            if (!isMatchNormal())
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
            if (Time.timeScale != 0f)
            {
                float disparityx2 = UnityEngine.Random.Range(0.12f, 0.25f);
                float disparityz2 = UnityEngine.Random.Range(0.5f, 0.6f);
                Vector3 position2 = currentBaller.transform.TransformPoint(Vector3.up * disparityx2 + Vector3.forward * disparityz2);
                position2.y = 0.12f;
                float magnitude = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 normalized2 = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                football_.transform.position = position2;
                football_.transform.Rotate(normalized2, magnitude * 2f);
            }
            if (canShoot(currentBaller))
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            stepTime += GM.current.deltaTime;
            if (canAddSkillReceiver)
            {
                currentBaller.skillDribblingAIForbitStealTime -= Time.deltaTime;
                if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
                {
                    if (currentBaller.skillDribblingAIForbitStealTime < 0f)
                    {
                        stopThisAiNow(currentBaller, football_);
                        yield break;
                    }
                }
            }
            else if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
        }
        // Vanish phase: the baller's animator and renderers and the ball's renderer are switched
        // off, and the skill effects are hidden.
        football_.setColliderEnabled(false);
        usingMeshRender(currentBaller, football_, false);
        CoreGameManager.current.showOrHideMessiFx(currentBaller.transform, false);
        CoreGameManager.current.showOrHideBallerFx(currentBaller.transform, false, "Baller_Messi");
        // Offset for the whole slide, computed once and reused by the second vanish.
        Vector3 moveTempVelocity = normalized * moveDistanse;
        Vector3 startPosition = football_.transform.position;
        stepTime = 0f;
        // The ball slides from its start by moveDistanse along the goal direction over hideTime;
        // on the last frame stepTime can pass 0.2, so the ratio may slightly exceed 1.
        while (stepTime < hideTime)
        {
            yield return new WaitForEndOfFrame();
            stepTime += GM.current.deltaTime;
            if (Time.timeScale != 0f)
            {
                football_.transform.position = startPosition + moveTempVelocity * (stepTime / hideTime);
                float hiddenDisparityx = UnityEngine.Random.Range(0.12f, 0.25f);
                float hiddenDisparityz = UnityEngine.Random.Range(0.5f, 0.6f);
                Vector3 hiddenPosition = currentBaller.transform.TransformPoint(Vector3.up * hiddenDisparityx + Vector3.forward * hiddenDisparityz);
                hiddenPosition.y = 0.12f;
                float hiddenVelocityMagnitude = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 hiddenVelocityNormalized = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                football_.transform.Rotate(hiddenVelocityNormalized, hiddenVelocityMagnitude * 2f);
            }
            // Only canShoot ends this phase early, and the renderers are turned back on first so
            // the baller does not stay hidden.
            if (canShoot(currentBaller))
            {
                usingMeshRender(currentBaller, football_, true);
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
        }
        // Jump: the baller is moved moveDistanse along the fixed goal direction and set on the
        // ground, then the ball is put 0.25 ahead at height 0.12.
        Vector3 normalized3 = normalized * moveDistanse;
        Vector3 position3 = currentBaller.transform.position + normalized3;
        position3.y = 0f;
        currentBaller.transform.position = position3;
        football_.transform.position = setFootballPoint(currentBaller);
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffect);
        // Colour index 2 tints the underfoot effect; the sound, effects and animation restart as
        // at the first appearance.
        showSkill(currentBaller, 2);
        usingMeshRender(currentBaller, football_, true);
        CoreGameManager.current.showOrHideMessiFx(currentBaller.transform, true);
        CoreGameManager.current.showOrHideBallerFx(currentBaller.transform, true, "Baller_Messi");
        currentBaller.isHeadIKEnabled = false;
        currentBaller.animator.Play(animName, 0, 0f);
        currentBaller.animator.Update(0f);
        stepTime = 0f;
        // The second appearance repeats the hitTime and waitingTimeWhenEnding dribble with the
        // same exit rules.
        while (stepTime < param.hitTime)
        {
            if (!isMatchNormal())
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
            if (Time.timeScale != 0f)
            {
                float disparityx3 = UnityEngine.Random.Range(0.12f, 0.25f);
                float disparityz3 = UnityEngine.Random.Range(0.5f, 0.6f);
                Vector3 footballPosition2 = currentBaller.transform.TransformPoint(Vector3.up * disparityx3 + Vector3.forward * disparityz3);
                footballPosition2.y = 0.12f;
                float footballTempVelocityMagnitude2 = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 footballTempVelocityNormalized2 = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                football_.transform.position = footballPosition2;
                football_.transform.Rotate(footballTempVelocityNormalized2, footballTempVelocityMagnitude2 * 2f);
            }
            if (canShoot(currentBaller))
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            stepTime += GM.current.deltaTime;
            if (canAddSkillReceiver)
            {
                currentBaller.skillDribblingAIForbitStealTime -= Time.deltaTime;
                if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
                {
                    if (currentBaller.skillDribblingAIForbitStealTime < 0f)
                    {
                        stopThisAiNow(currentBaller, football_);
                        yield break;
                    }
                }
            }
            else if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
        }
        stepTime = 0f;
        while (stepTime < param.waitingTimeWhenEnding)
        {
            if (!isMatchNormal())
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
            if (Time.timeScale != 0f)
            {
                float disparityx4 = UnityEngine.Random.Range(0.12f, 0.25f);
                float disparityz4 = UnityEngine.Random.Range(0.5f, 0.6f);
                Vector3 footballPosition3 = currentBaller.transform.TransformPoint(Vector3.up * disparityx4 + Vector3.forward * disparityz4);
                footballPosition3.y = 0.12f;
                float footballTempVelocityMagnitude3 = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 footballTempVelocityNormalized3 = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                football_.transform.position = footballPosition3;
                football_.transform.Rotate(footballTempVelocityNormalized3, footballTempVelocityMagnitude3 * 2f);
            }
            if (canShoot(currentBaller))
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            stepTime += GM.current.deltaTime;
            if (canAddSkillReceiver)
            {
                currentBaller.skillDribblingAIForbitStealTime -= Time.deltaTime;
                if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
                {
                    if (currentBaller.skillDribblingAIForbitStealTime < 0f)
                    {
                        stopThisAiNow(currentBaller, football_);
                        yield break;
                    }
                }
            }
            else if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
        }
        // The second vanish reuses moveTempVelocity but starts from the ball's current position.
        football_.setColliderEnabled(false);
        usingMeshRender(currentBaller, football_, false);
        CoreGameManager.current.showOrHideMessiFx(currentBaller.transform, false);
        CoreGameManager.current.showOrHideBallerFx(currentBaller.transform, false, "Baller_Messi");
        stepTime = 0f;
        startPosition = football_.transform.position;
        while (stepTime < hideTime)
        {
            yield return new WaitForEndOfFrame();
            stepTime += GM.current.deltaTime;
            // Unlike the first vanish, the ball's position here updates even on frames where
            // timeScale is zero.
            football_.transform.position = startPosition + moveTempVelocity * (stepTime / hideTime);
            if (Time.timeScale != 0f)
            {
                float hiddenDisparityx2 = UnityEngine.Random.Range(0.12f, 0.25f);
                float hiddenDisparityz2 = UnityEngine.Random.Range(0.5f, 0.6f);
                Vector3 hiddenPosition2 = currentBaller.transform.TransformPoint(Vector3.up * hiddenDisparityx2 + Vector3.forward * hiddenDisparityz2);
                hiddenPosition2.y = 0.12f;
                float hiddenVelocityMagnitude2 = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 hiddenVelocityNormalized2 = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                football_.transform.Rotate(hiddenVelocityNormalized2, hiddenVelocityMagnitude2 * 2f);
            }
            if (canShoot(currentBaller))
            {
                usingMeshRender(currentBaller, football_, true);
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
        }
        // Second jump, bringing the total move to twice moveDistanse: 7 units by default, or 10
        // after isBaShaKing.
        Vector3 normalized4 = normalized * moveDistanse;
        Vector3 position4 = currentBaller.transform.position + normalized4;
        position4.y = 0f;
        currentBaller.transform.position = position4;
        football_.transform.position = setFootballPoint(currentBaller);
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffect);
        showSkill(currentBaller, 2);
        usingMeshRender(currentBaller, football_, true);
        CoreGameManager.current.showOrHideMessiFx(currentBaller.transform, true);
        CoreGameManager.current.showOrHideBallerFx(currentBaller.transform, true, "Baller_Messi");
        currentBaller.isHeadIKEnabled = false;
        currentBaller.animator.Play(animName, 0, 0f);
        currentBaller.animator.Update(0f);
        stepTime = 0f;
        // Third appearance, with the same dribble phases and exit checks.
        while (stepTime < param.hitTime)
        {
            if (!isMatchNormal())
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
            if (Time.timeScale != 0f)
            {
                float disparityx5 = UnityEngine.Random.Range(0.12f, 0.25f);
                float disparityz5 = UnityEngine.Random.Range(0.5f, 0.6f);
                Vector3 footballPosition4 = currentBaller.transform.TransformPoint(Vector3.up * disparityx5 + Vector3.forward * disparityz5);
                footballPosition4.y = 0.12f;
                float footballTempVelocityMagnitude4 = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 footballTempVelocityNormalized4 = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                football_.transform.position = footballPosition4;
                football_.transform.Rotate(footballTempVelocityNormalized4, footballTempVelocityMagnitude4 * 2f);
            }
            if (canShoot(currentBaller))
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            stepTime += GM.current.deltaTime;
            if (canAddSkillReceiver)
            {
                currentBaller.skillDribblingAIForbitStealTime -= Time.deltaTime;
                if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
                {
                    if (currentBaller.skillDribblingAIForbitStealTime < 0f)
                    {
                        stopThisAiNow(currentBaller, football_);
                        yield break;
                    }
                }
            }
            else if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
        }
        stepTime = 0f;
        while (stepTime < param.waitingTimeWhenEnding)
        {
            if (!isMatchNormal())
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
            if (Time.timeScale != 0f)
            {
                float disparityx6 = UnityEngine.Random.Range(0.12f, 0.25f);
                float disparityz6 = UnityEngine.Random.Range(0.5f, 0.6f);
                Vector3 footballPosition5 = currentBaller.transform.TransformPoint(Vector3.up * disparityx6 + Vector3.forward * disparityz6);
                footballPosition5.y = 0.12f;
                float footballTempVelocityMagnitude5 = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 footballTempVelocityNormalized5 = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                football_.transform.position = footballPosition5;
                football_.transform.Rotate(footballTempVelocityNormalized5, footballTempVelocityMagnitude5 * 2f);
            }
            if (canShoot(currentBaller))
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            stepTime += GM.current.deltaTime;
            if (canAddSkillReceiver)
            {
                currentBaller.skillDribblingAIForbitStealTime -= Time.deltaTime;
                if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
                {
                    if (currentBaller.skillDribblingAIForbitStealTime < 0f)
                    {
                        stopThisAiNow(currentBaller, football_);
                        yield break;
                    }
                }
            }
            else if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
        }
        // Ball collisions come back on and the original materials return before the closing carry,
        // so the outfit is restored even if the carry is cut short.
        football_.setColliderEnabled(false);
        football_.setCollosionEnabled(true);
        CoreGameManager.current.showOrHideMessiFx(currentBaller.transform, false);
        CoreGameManager.current.showOrHideBallerFx(currentBaller.transform, false, "Baller_Messi");
        changeMaterial(currentBaller, oldBodyMaterial1_, oldBodyMaterial2_, oldBodyMaterial3_, oldBodyMaterial4_, oldBodyMaterial5_, oldHeadMaterial1_);
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        // Animator parameter value 2 marks this closing carry; stopThisAi later sets
        // param.endParamValue.
        currentBaller.animator.SetFloat(param.paramName, 2f);
        currentBaller.isHeadIKEnabled = false;
        // Closing carry of 1.1 seconds: loss of possession or stopAI ends it at once, with no
        // grace window and no isMatchNormal check.
        for (stepTime = 0f; stepTime < 1.1f; stepTime += GM.current.deltaTime)
        {
            if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
            if (Time.timeScale != 0f)
            {
                // Keeps the baller on the ground and holds the ball further out, 1.1 to 1.2 ahead,
                // than in the dribble phases.
                currentBaller.transform.position = new Vector3(currentBaller.transform.position.x, 0f, currentBaller.transform.position.z);
                float disparityx7 = UnityEngine.Random.Range(0.12f, 0.25f);
                float disparityz7 = UnityEngine.Random.Range(1.1f, 1.2f);
                Vector3 footballPosition6 = currentBaller.transform.TransformPoint(Vector3.up * disparityx7 + Vector3.forward * disparityz7);
                footballPosition6.y = 0.12f;
                float footballTempVelocityMagnitude6 = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                Vector3 footballTempVelocityNormalized6 = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 1.5f;
                football_.transform.position = footballPosition6;
                football_.transform.Rotate(footballTempVelocityNormalized6, footballTempVelocityMagnitude6 * 2f);
            }
            if (canShoot(currentBaller))
            {
                stopThisAiNow(currentBaller, football_);
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
        // A normal finish goes through the same cleanup as every early exit.
        stopThisAiNow(currentBaller, football_);
    }

    /// <summary>
    /// Shared exit for every path out of execute: restores the saved materials, hides the skill
    /// effects, runs stopThisAi and turns ball collisions back on. It relies on execute having
    /// saved the old materials first.
    /// </summary>
    protected void stopThisAiNow(Baller currentBaller, Football football)
    {
        changeMaterial(currentBaller, oldBodyMaterial1_, oldBodyMaterial2_, oldBodyMaterial3_, oldBodyMaterial4_, oldBodyMaterial5_, oldHeadMaterial1_);
        CoreGameManager.current.showOrHideMessiFx(currentBaller.transform, false);
        CoreGameManager.current.showOrHideBallerFx(currentBaller.transform, false, "Baller_Messi");
        stopThisAi(currentBaller);
        football.setCollosionEnabled(true);
    }

    /// <summary>
    /// Resets the baller's skill state: hides the lightning effects if execute showed them, clears
    /// root motion, and sets the steal grace timer to -1 so it reads as expired. It also zeroes the
    /// temp velocity, re-enables head IK and sets the animator parameter to its end value.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
	{
		if (isSkillMessiLighting)
		{
			showOrHideBallerFx(currentBaller.transform, false, "Skill_BlackLightning_First");
			showOrHideBallerFx(currentBaller.transform, false, "Skill_BlackLightning_Second");
		}
		currentBaller.useRootMotionBySkill = false;
		currentBaller.skillDribblingAIForbitStealTime = -1f;
		currentBaller.resetTempVelocity(0f, 0f);
		currentBaller.isHeadIKEnabled = true;
		currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
    }

	/// <summary>
	/// Picks one of two kick sounds at random after setting full volume; the integer Random.Range
	/// excludes its upper bound, so kickSound is 1 or 2.
	/// </summary>
	private void kickBall(Baller currentBaller, float speed, float xOffset, float yOffset)
	{
		int kickSound = UnityEngine.Random.Range(1, 3);
		CMM.current.soundEffect.volume = 1f;
		if (kickSound == 1)
		{
			CMM.current.playSoundEffect("Audio/_21KickBall1");
		}
		else
		{
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }
	} 

    /// <summary>
    /// Shooting takes over only in AutoPlay mode or for a teamB baller, and then only when the
    /// baller itself reports it can shoot.
    /// </summary>
    protected bool canShoot(Baller currentBaller)
	{
		return (CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB) && currentBaller.canShoot();
    }

    /// <summary>
    /// Returns a point distance units from the baller along its facing, turned by extra pitch and
    /// yaw in degrees; a yaw of 25 with distance 0.25 gives a spot 0.25 away, 25 degrees off
    /// straight ahead. The y is replaced by its absolute value, so a point below zero is mirrored
    /// above it. The temporary GameObject is created and destroyed within the call.
    /// </summary>
    protected virtual Vector3 generateNewPoint(Baller currentBaller, float xOffsetAngle, float yOffsetAngle, float distance)
    {
        GameObject tempObject = new GameObject();
        tempObject.name = "tempGameObject";
        tempObject.transform.rotation = currentBaller.transform.rotation;
        tempObject.transform.position = currentBaller.transform.position;
        Quaternion aimRotation = Quaternion.Euler(tempObject.transform.rotation.eulerAngles.x + xOffsetAngle, tempObject.transform.rotation.eulerAngles.y + yOffsetAngle, tempObject.transform.rotation.eulerAngles.z);
        Vector3 point = tempObject.transform.position + aimRotation * Vector3.forward * distance;
        point = new Vector3(point.x, Mathf.Abs(point.y), point.z);
        UnityEngine.Object.DestroyImmediate(tempObject);
        return point;
    }

    /// <summary>
    /// Toggles only the first direct child whose name matches exactly; deeper descendants are not
    /// searched.
    /// </summary>
    private void showOrHideBallerFx(Transform trans, bool enbale, string name)
    {
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform child = trans.GetChild(i);
            if (child != null && child.name.Equals(name))
            {
                child.gameObject.SetActive(enbale);
                break;
            }
        }
    }

    /// <summary>
    /// Ball spot for a reappearance: 0.25 ahead of the baller, yawed by 25 times k degrees, at
    /// height 0.12.
    /// </summary>
    private Vector3 setFootballPoint(Baller currentBaller)
    {
        float distance = 0.25f;
        float xOffsetAngle = 0f;
        float yOffsetAngle = 25f * k;
        Vector3 result = generateNewPoint(currentBaller, xOffsetAngle, yOffsetAngle, distance);
        result.y = 0.12f;
        return result;
    }

    /// <summary>
    /// Turns the baller's animator and renderers and the ball's renderer on or off together; the
    /// vanish phases pass false and each reappearance passes true.
    /// </summary>
    private void usingMeshRender(Baller currentBaller, Football football, bool enable)
    {
        currentBaller.usingAnimator(enable);
        currentBaller.useMeshRender(enable);
        football.useMeshRender(enable);
    }

    /// <summary>
    /// Uses the first skill card, as execute does for the sound, and starts the underfoot effect as
    /// a coroutine on this component.
    /// </summary>
    private void showSkill(Baller currentBaller, int colorButton)
    {
        CardSkill cardSkill = currentBaller.data.skills[0];
        currentBaller.addSkillEffect(currentBaller, cardSkill);
        StartCoroutine(showSkillUnderRoot(currentBaller, colorButton));
    }

    /// <summary>
    /// Spawns the SkillFX prefab under the baller's footsteps transform, tints every particle
    /// system found under footsteps with the chosen colour, including any already there, and
    /// removes the effect after 0.5 seconds.
    /// </summary>
    private IEnumerator showSkillUnderRoot(Baller currentBaller, int colorButton)
    {
        if (currentBaller == null)
        {
            yield break;
        }
        // worldPositionStays false keeps the prefab's local placement relative to footsteps.
        UnityEngine.Object.Instantiate(ZalsaRexManager.loadAsset<GameObject>("Prefabs/Ballers/SkillFX")).transform.SetParent(currentBaller.footsteps, worldPositionStays: false);
        ParticleSystem[] componentsInChildren = currentBaller.footsteps.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem particleSystem in componentsInChildren)
        {
            particleSystem.startColor = AIColorButton.Colors[colorButton];
        }
        yield return new WaitForSeconds(0.5f);
        closeSkillUnderRoot(currentBaller);
    }

    /// <summary>
    /// Runs once per child of footsteps, each time looking up the child named SkillFX(Clone), the
    /// name Unity gives an instance of that prefab, and calling destroyThis on its SkillFX
    /// component.
    /// </summary>
    private void closeSkillUnderRoot(Baller currentBaller)
    {
        if (currentBaller == null)
        {
            return;
        }
        string fxName = "SkillFX(Clone)";
        for (int i = 0; i < currentBaller.footsteps.childCount; i++)
        {
            Transform skillFx = currentBaller.footsteps.Find(fxName);
            if (skillFx.GetComponent<SkillFX>())
            {
                skillFx.GetComponent<SkillFX>().destroyThis();
            }
        }
    }

    /// <summary>
    /// Plain wrapper over found_.
    /// </summary>
    protected bool found
    {
        get
        {
            return found_;
        }
        set
        {
            found_ = value;
        }
    }
}
