/*
 * Runs a dribbling skill for the ball holder, who wears skill materials carrying the original
 * textures and shows an effect while the skill lasts. The execute coroutine also plays a sound and
 * a ball animation, then drives the player at the opposing goal centre each frame while
 * isSkillXiaoFeiXiao holds. It stops when the match leaves normal play, possession is lost or a
 * stop is requested. For AutoPlay or teamB it also stops when a shot or pass condition holds.
 * stopThisAi puts back the materials saved at the start and turns off the effect and animation.
 */
using UnityEngine;
using System.Collections;

public class XiaoFeiXiaSkillAI : DribblingAI
{
    /// <summary>
    /// Set at the start of execute and reused by changeMaterial, including during stopThisAi.
    /// </summary>
    SkinnedMeshRenderer bodyRenderer;
    SkinnedMeshRenderer headRenderer;

    public Material newBodyMaterial1_;
    public Material newBodyMaterial2_;
    public Material newHeadMaterial_;

    /// <summary>
    /// Saved from the holder's renderers; they supply the textures copied onto the new materials,
    /// and stopThisAi puts them back.
    /// </summary>
    public Material oldBodyMaterial1_;
    public Material oldBodyMaterial2_;
    public Material oldHeadMaterial_;
    /// <summary>
    /// priority ends as HighesetHigher, the later of its two assignments.
    /// </summary>
    public XiaoFeiXiaSkillAI()
    {
        ratio = 0.538f;
        priority = AIPriority.Low;
        level++;
        param = AnimatorParam.Dribbling;
        type = AIType.Initiative;
        priority = AIPriority.HighesetHigher;
    }

    /// <summary>
    /// Builds new arrays because Renderer.materials must be assigned as a whole. The textures
    /// always come from the saved old materials, so on restore each old material gets its own
    /// texture again. bodyRenderer, headRenderer and the old materials must already be set by
    /// execute.
    /// </summary>
    public void changeMaterial(Baller currentBaller, Material newBodyMaterial1, Material newBodyMaterial2, Material newHeadMaterial)
    {
        Material[] bodyMaterials = new Material[2];
        Material[] headMaterials = new Material[1];

        bodyMaterials[0] = newBodyMaterial1;
        bodyMaterials[1] = newBodyMaterial2;

        headMaterials[0] = newHeadMaterial;



        newBodyMaterial1.SetTexture("_MainTex", oldBodyMaterial1_.mainTexture);

        newBodyMaterial2.SetTexture("_MainTex", oldBodyMaterial2_.mainTexture);

        newHeadMaterial.SetTexture("_MainTex", oldHeadMaterial_.mainTexture);


        bodyRenderer.materials = bodyMaterials;
        headRenderer.materials = headMaterials;
    }

    bool isDribblingInGoal = false;
    protected override IEnumerator execute(Baller currentBaller)
    {
        // Reset each run so the near-goal dribble check fires at most once per activation.
        isDribblingInGoal = false;
        bodyRenderer = currentBaller.bodySkinnedMeshRenderer;
        headRenderer = currentBaller.headSkinnedMeshRenderer;

        // The body renderer must hold at least two materials and the head renderer at least one.
        oldBodyMaterial1_ = bodyRenderer.materials[0];
        oldBodyMaterial2_ = bodyRenderer.materials[1];
        oldHeadMaterial_ = headRenderer.materials[0];

        Material body = CMM.current.ui.createMaterial("xfx_body");
        Material head = CMM.current.ui.createMaterial("xfx_head");

        newBodyMaterial1_ = body;
        // The second body slot gets its own copy so the two slots can carry different textures.
        newBodyMaterial2_ = new Material(body);

        newHeadMaterial_ = head;

        changeMaterial(currentBaller, newBodyMaterial1_, newBodyMaterial2_, newHeadMaterial_);//改变队员材质 

        Football football = CoreGameManager.current.football;

        float elapsedTime = 0;
        Vector3 leftGoalpost = currentBaller.theOtherTeam.goalmouthCenterPoint;

        CoreGameManager.current.showOrHideXiaoFeiXiaFx(transform, true);

        currentBaller.TurnToAtOnce(leftGoalpost);
        CoreGameManager.current.stopKinetic();

        string soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId);//播放技能音效
        CoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);

        while (currentBaller.isSkillXiaoFeiXiao())
        {
            if (!isMatchNormal())
            {
                stopThisAi(currentBaller);
                yield break;
            }

            // Shot and pass exits apply only in AutoPlay or for teamB; other holders keep
            // dribbling.
            if (CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB)
            {
                if (canShoot(currentBaller))
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                else if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint) > 24f && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0 && currentBaller.isSkillLianShiFangShou())
                {
                    stopThisAi(currentBaller);
                    currentBaller.isDribblingThinkPassOK = true;
                    yield break;
                }

            }

            // For a team attacking +z, a holder at z=36, x=-10 passes the test; checkDribblingBall
            // then runs once for this run.
            if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35 && Mathf.Abs(currentBaller.transform.position.x) <= 20f&&!isDribblingInGoal)
            {
                isDribblingInGoal = true;
                currentBaller.checkDribblingBall(leftGoalpost);
            }

            // Once the ball's |z| reaches 52.5 the goal check is opened, every frame it stays
            // there.
            if (Mathf.Abs(football.transform.position.z) >= 52.5f)
            {
                football.openGoalCheck();
            }

            if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            // Moves at maximum velocity toward the goal centre while facing it.
            currentBaller.ForwardTo(leftGoalpost, currentBaller.getMaxVelocity(), leftGoalpost);
            yield return new WaitForEndOfFrame();
            elapsedTime += GM.current.deltaTime;
        }
        // When isSkillXiaoFeiXiao turns false, the same restore runs as for the early exits.
        stopThisAi(currentBaller);
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillDribblingAIForbitStealTime = -1;

        currentBaller.isHeadIKEnabled = true;
        CoreGameManager.current.showOrHideXiaoFeiXiaFx(currentBaller.transform, false);
        changeMaterial(currentBaller, oldBodyMaterial1_, oldBodyMaterial2_, oldHeadMaterial_);//切换队员材质

        CoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();

        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
    }


}
