/*
 * Runs a dribbling skill that drives the ball carrier toward the opposing goal mouth while the
 * skill is active. execute caches the player's original materials, swaps in skill materials that
 * keep the original textures, shows the skill effect and starts the ball animator. It then steers
 * the player each frame until the skill ends, the match leaves normal play, a shot becomes
 * possible for AI-controlled sides, or possession is lost. stopThisAi runs on every exit and puts
 * the materials, colliders and effects back.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAXiaoFeiXiaSkillAI : PRIVORADribblingAI
{
    private SkinnedMeshRenderer bodyRenderer;
    private SkinnedMeshRenderer headRenderer;
    public Material newBodyMaterial1_;
    public Material newBodyMaterial2_;
    public Material newHeadMaterial_;
    public Material oldBodyMaterial1_;
    public Material oldBodyMaterial2_;
    public Material oldHeadMaterial_;
    private bool isDribblingInGoal;

    /// <summary>
    /// The second priority assignment is the one that holds.
    /// </summary>
    public PRIVORAXiaoFeiXiaSkillAI()
    {
        ratio = 0.538f;
        priority = DFCAIPriority.Low;
        level++;
        param = PRIVORAAnimatorParam.Dribbling;
        type = DFCAIType.Initiative;
        priority = DFCAIPriority.HighesetHigher;
    }

    /// <summary>
    /// Builds a two-slot body array and a one-slot head array, copying each original's main texture
    /// onto the given material. On restore the originals receive their own textures back. The
    /// cached originals must already be set by execute.
    /// </summary>
    public void changeMaterial(PRIVORABaller currentBaller, Material newBodyMaterial1, Material newBodyMaterial2, Material newHeadMaterial)
    {
        Material[] materialArray = new Material[2];
        Material[] materialArray2 = new Material[1];
        materialArray[0] = newBodyMaterial1;
        materialArray[1] = newBodyMaterial2;
        materialArray2[0] = newHeadMaterial;
        newBodyMaterial1.SetTexture("_MainTex", oldBodyMaterial1_.mainTexture);
        newBodyMaterial2.SetTexture("_MainTex", oldBodyMaterial2_.mainTexture);
        newHeadMaterial.SetTexture("_MainTex", oldHeadMaterial_.mainTexture);
        bodyRenderer.materials = materialArray;
        headRenderer.materials = materialArray2;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // Colliders stay off for the whole skill and are switched back on in stopThisAi.
        currentBaller.setColiderState(false);
        isDribblingInGoal = false;
        bodyRenderer = currentBaller.bodySkinnedMeshRenderer;
        headRenderer = currentBaller.headSkinnedMeshRenderer;
        // In Unity, reading renderer.materials returns instances, and these are kept as the
        // materials restored at the end.
        oldBodyMaterial1_ = bodyRenderer.materials[0];
        oldBodyMaterial2_ = bodyRenderer.materials[1];
        oldHeadMaterial_ = headRenderer.materials[0];
        Material material = CMM.current.ui.createMaterial("xfx_body");
        Material material2 = CMM.current.ui.createMaterial("xfx_head");
        newBodyMaterial1_ = material;
        // The second body slot gets its own copy so each slot can take its own texture; sharing
        // one material would let the second SetTexture overwrite the first.
        newBodyMaterial2_ = new Material(material);
        newHeadMaterial_ = material2;
        changeMaterial(currentBaller, newBodyMaterial1_, newBodyMaterial2_, newHeadMaterial_);
        PRIVORAFootball iteratorVariable2 = PRIVORACoreGameManager.current.football;
        Vector3 iteratorVariable3 = currentBaller.theOtherTeam.goalmouthCenterPoint;
        PRIVORACoreGameManager.current.showOrHideXiaoFeiXiaFx(currentBaller.transform, true);
        currentBaller.TurnToAtOnce(iteratorVariable3);
        PRIVORACoreGameManager.current.stopKinetic();
        string iteratorVariable4 = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + iteratorVariable4);
        // Starts the dribble animation on the ball and fills the inherited dribblingTimeLimit.
        PRIVORACoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);
        float elapsedTime = 0f;
        while (currentBaller.isSkillXiaoFeiXiao())
        {
            if (!isMatchNormal())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            if (!PRIVORACoreGameManager.current.isUseFootBallAnimator)
            {
                PRIVORACoreGameManager.current.isUseFootBallAnimator = true;
            }
            // Only auto-play or teamB stops the skill to shoot, so a manually controlled team A
            // player keeps dribbling.
            if ((PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay) || currentBaller.team == PRIVORACoreGameManager.current.teamB)
            {
                if (canShoot(currentBaller))
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
            }
            // Fires once per run, in the attacking end near the flank: z = 40 with attackForward.z
            // = 1 and x = -22 passes, as 40 >= 35 and 22 >= 20.
            if (((currentBaller.transform.position.z * currentBaller.team.attackForward.z) >= 35f) &&
                (Mathf.Abs(currentBaller.transform.position.x) >= 20f) &&
                (!isDribblingInGoal))
            {
                isDribblingInGoal = true;
                currentBaller.checkDribblingBall(iteratorVariable3);
            }
            if (Mathf.Abs(iteratorVariable2.transform.position.z) >= 52.5f)
            {
                iteratorVariable2.openGoalCheck();
            }
            if ((currentBaller.stopAI || (PRIVORACoreGameManager.current.possessingBaller != currentBaller)))
            {
                stopThisAi(currentBaller);
                yield break;
            }
            // Each frame the player moves toward the goal mouth at the current physics velocity.
            currentBaller.ForwardTo(iteratorVariable3, currentBaller.getPhysicsVelocity(true), iteratorVariable3);
            yield return mms;
            elapsedTime += CMM.current.deltaTime;
        }
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// Does not call the base stop. It resets the skill state, hides the effect, restores the
    /// cached materials and stops the ball animator.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.setColiderState(true);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillDribblingAIForbitStealTime = -1f;
        currentBaller.isHeadIKEnabled = true;
        PRIVORACoreGameManager.current.showOrHideXiaoFeiXiaFx(currentBaller.transform, false);
        changeMaterial(currentBaller, oldBodyMaterial1_, oldBodyMaterial2_, oldHeadMaterial_);
        PRIVORACoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
    }
}
