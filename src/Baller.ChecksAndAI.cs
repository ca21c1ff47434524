/*
 * Decides a player's shooting, passing and holder checks, answers direction and facing queries,
 * finds and runs controller AIs, and fires skill buffs with random chances. Its checks read shared
 * match state from CoreGameManager.current (the football, lastHoldingBaller, possessingBaller, the
 * two teams) and the field size from GM.current. The AI overload of canShoot stamps
 * ai.lastThinkTime, and it can use the ShootAIWaitOnceFrame flag to hold back one successful shot.
 * Skill triggering runs from tryInvokingSkill0ExAI or tryInvokingPassiveSkill into
 * CoreGameManager.addBuffs, and only the buff at index 0 gets true as the fifth argument.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public partial class Baller : Character
{
    /// <summary>
    /// Fails while a shot is starting or when this player is not the last holder. Otherwise it
    /// measures the flat distance to the opposing goalmouth centre, rejects it beyond the cutoff,
    /// and ends with a random roll against a chance that falls as the distance grows.
    /// </summary>
    public bool canShoot()
    {
        if (CoreGameManager.current.football.shootStarting)
        {
            return false;
        }
        if (CoreGameManager.current.lastHoldingBaller != this)
        {
            return false;
        }
        float shootPrecision = 0.2f;
        // The allowed range comes from getDistanseByExpression with precision 0.2, then shrinks by
        // 1 unit.
        float maxDistance = CoreGameManager.current.getDistanseByExpression(this, shootPrecision) - 1f;
        Vector3 pos = theOtherTeam.goalmouthCenterPoint;
        float dis = disBetweenTwoPoints(
            transform.position, pos);
        if (dis > maxDistance)
        {
            return false;
        }

        float constent = 0.002f;
        // Chance is (shootDistanse × 0.002 + 10) / distance. For example, shootDistanse 500 gives
        // 11, so at distance 22 the chance is 0.5, and at 11 or closer it reaches 1 or more.
        float prop = (dataRevise.shootDistanse * constent + 10) / dis;
        // The roll is Randaom1_101() divided by 100, and the shot passes when the roll is at or
        // below the chance.
        var roll = CCMath.Randaom1_101() / 100f;
        if (roll <= prop)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The AI overload needs this player to be possessingBaller rather than lastHoldingBaller, and
    /// it also waits for aiThinkTimeLimitFinish. The same distance cutoff and probability as the
    /// plain overload follow.
    /// </summary>
    public bool canShoot(AI<Baller> ai)
    {
        if (CoreGameManager.current.possessingBaller != this)
        {
            return false;
        }

        if (CoreGameManager.current.football.shootStarting)
        {
            return false;
        }

        if (!aiThinkTimeLimitFinish(ai))
        {
            return false;
        }
        float shootPrecision = 0.2f;
        float maxDistance = CoreGameManager.current.getDistanseByExpression(this, shootPrecision) - 1f;
        Vector3 pos = theOtherTeam.goalmouthCenterPoint;
        float dis = disBetweenTwoPoints(
            transform.position, pos);
        if (dis > maxDistance)
        {
            // The think time is stamped when the distance check fails and again before the roll.
            ai.lastThinkTime = Time.time;
            return false;
        }

        ai.lastThinkTime = Time.time;
        float constent = 0.002f;
        float prop = (dataRevise.shootDistanse * constent + 10) / dis;
        var roll = CCMath.Randaom1_101() / 100f;
        if (roll <= prop)
        {
            // On a successful roll with the flag clear, an active skill 0 of type 2 that the team
            // can afford (points ≥ activeSkillPoints) and that passes the side's odds makes this
            // call return false and set the flag. The next successful roll skips this block,
            // clears the flag and returns true.
            if (ShootAIWaitOnceFrame == false)
            {
                if (data.skills[0] != null)
                {
                    if (data.skills[0].skillType == 2)
                    {
                        if (team.data.points >= data.activeSkillPoints)
                        {
                            // && binds tighter than ||, so teamA is tested against
                            // MatchSkillHomeOdds and teamB against data.skillGuestOdds, both with
                            // the same randomSkillRate.
                            if (team == CoreGameManager.current.teamA && randomSkillRate < MatchSkillHomeOdds || team == CoreGameManager.current.teamB && randomSkillRate < data.skillGuestOdds)
                            {
                                ShootAIWaitOnceFrame = true;
                                return false;
                            }
                        }
                    }
                }
            }

            // Every true result clears the flag, so a later success can defer once more.
            ShootAIWaitOnceFrame = false;
            return true;
        }
        return false;
    }

    public bool canDribblingShoot()
    {
        // Uses the plain overload, so it depends on lastHoldingBaller and skips the AI think-time
        // and skill checks.
        return canShoot();
    }

    /// <summary>
    /// True only when the passer stands in the high-ball area and at least one teammate other than
    /// the passer is inside the heading box with |z| greater than 36.
    /// </summary>
    public bool canDribblingPass(Baller currentBaller)
    {
        bool hasHighBall = false;
        if (currentBaller.inPassHighBallArea(currentBaller))
        {
            // Scanning starts at index 1, so ballers[0] is never considered as a target.
            for (int i = 1; i < currentBaller.team.ballers.Length; i++)
            {
                Baller baller = currentBaller.team.ballers[i];
                if (baller != currentBaller)
                {
                    if (currentBaller.inHeadingArea(currentBaller, baller))
                    {
                        if (Mathf.Abs(baller.transform.position.z) > 36)
                        {
                            hasHighBall = true;
                        }
                    }
                }
            }
        }
        return hasHighBall;
    }

    /// <summary>
    /// Tests whether the player stands in one of two side strips at the attacking end. The strips
    /// are x in (W/2 − 13.84, W/2) or its mirror on the negative side, with z between the goal line
    /// L/2 and L/2 − 30, signed toward the attacked goal.
    /// </summary>
    public bool inPassHighBallArea(Baller currentBaller)
    {
        //方向
        Vector3 goalPos = currentBaller.theOtherTeam.goalmouthCenterPoint;
        // z divided by its own absolute value gives +1 or −1, the direction of the opposing goal
        // along z.
        float attackDirction = goalPos.z / Mathf.Abs(goalPos.z);
        //场地高度和宽度
        float fieldWeitgh = GM.current.field.Width;
        float fieldLength = GM.current.field.Length;
        //禁区的中心大四角
        Vector3 adBigFourCorners = new Vector3(fieldWeitgh * 0.5f, 0, fieldLength * 0.5f * attackDirction);
        //禁区的小四角
        Vector3 adSmallFourCorners = new Vector3(fieldWeitgh * 0.5f - 13.84f, 0, (fieldLength * 0.5f - 30f) * attackDirction);
        //防区的中心大四脚
        Vector3 fadBigFourCorners = new Vector3(fieldWeitgh * 0.5f * -1f, 0, fieldLength * 0.5f * attackDirction);
        //防区的中心小四脚
        Vector3 fadSmallFourCorners = new Vector3((fieldWeitgh * 0.5f - 13.84f) * -1f, 0, (fieldLength * 0.5f - 30f) * attackDirction);
        //自身位置
        Vector3 currntPos = currentBaller.transform.position;
        bool inAd = false;

        // When attacking −z the goal-line corner has the more negative z, so the z comparisons
        // swap their bounds.
        if (attackDirction < 0)
        {
            if (currntPos.x > adSmallFourCorners.x && currntPos.x < adBigFourCorners.x && currntPos.z > adBigFourCorners.z && currntPos.z < adSmallFourCorners.z)
            {
                inAd = true;
            }
            if (currntPos.x > fadBigFourCorners.x && currntPos.x < fadSmallFourCorners.x && currntPos.z > fadBigFourCorners.z && currntPos.z < fadSmallFourCorners.z)
            {
                inAd = true;
            }
        }
        else
        {
            if (currntPos.x > adSmallFourCorners.x && currntPos.x < adBigFourCorners.x && currntPos.z > adSmallFourCorners.z && currntPos.z < adBigFourCorners.z)
            {
                inAd = true;
            }
            // Both strips share the same z limits, so the attacking-strip z values also serve for
            // the mirrored strip.
            if (currntPos.x > fadBigFourCorners.x && currntPos.x < fadSmallFourCorners.x && currntPos.z > adSmallFourCorners.z && currntPos.z < adBigFourCorners.z)
            {
                inAd = true;
            }
        }
        return inAd;
    }

    /// <summary>
    /// Tests whether the other player (not currentBaller) is inside a box 28 units wide, x in (−14,
    /// 14), reaching from the attacked goal line to 27.5 units in front of it. A null player gives
    /// false.
    /// </summary>
    public bool inHeadingArea(Baller currentBaller, Baller baller)
    {
        if (baller == null)
        {
            return false;
        }
        //方向
        Vector3 goalPos = currentBaller.theOtherTeam.goalmouthCenterPoint;
        float attackDirction = goalPos.z / Mathf.Abs(goalPos.z);
        //场地高度和宽度
        float fieldWeitgh = GM.current.field.Width;
        float fieldLength = GM.current.field.Length;
        //禁区的中心大四角
        Vector3 flyingHeaderBigFourCorners = new Vector3(14, 0, fieldLength * 0.5f * attackDirction);
        //禁区的头球禁区小四角
        Vector3 flyingHeaderSmallFourCorners = new Vector3(-14f, 0, (fieldLength * 0.5f - 27.5f) * attackDirction);
        //对手的位置
        Vector3 center = baller.transform.position;
        bool inAd = false;

        if (attackDirction < 0)
        {
            if (center.x > flyingHeaderSmallFourCorners.x && center.x < flyingHeaderBigFourCorners.x && center.z > flyingHeaderBigFourCorners.z && center.z < flyingHeaderSmallFourCorners.z)
            {
                inAd = true;
            }
        }
        else
        {
            if (center.x > flyingHeaderSmallFourCorners.x && center.x < flyingHeaderBigFourCorners.x && center.z > flyingHeaderSmallFourCorners.z && center.z < flyingHeaderBigFourCorners.z)
            {
                inAd = true;
            }
        }

        return inAd;
    }

    public bool isHolder()
    {
        // The last holder always counts; otherwise proximity decides.
        if (this == CoreGameManager.current.lastHoldingBaller)
        {
            return true;
        }

        // With the ball collider disabled no one but the last holder counts as holding.
        if (CoreGameManager.current.football.GetComponent<Collider>().enabled == true)
        {
            // A squared distance under 4 means the ball is within 2 units, measured in 3D
            // including height.
            if ((CoreGameManager.current.football.transform.position - transform.position).sqrMagnitude < 4f)
            {
                return true;
            }

            return false;
        }

        return false;
    }

    public float holdingTime
    {
        // Seconds elapsed since resetHoldingTime last stamped holdingTime_.
        get { return Time.time - holdingTime_; }
    }

    public void resetHoldingTime()
    {
        holdingTime_ = Time.time;
    }

    //buff的闪烁
    public void openShaderFlash(int id)
    {
    }

    public void closeShaderFlash()
    {
    }

    /// <summary>
    /// Coroutine that runs once per frame while IsShaderActive and rewrites per-renderer property
    /// blocks on every MeshRenderer under the CharacterPART models. It calls closeShaderFlash when
    /// the loop ends.
    /// </summary>
    IEnumerator shaderFlash()
    {
        // Without a body there is nothing to flash, so the coroutine ends at once.
        if(body==null)
        {
            yield break;
        }
        while (IsShaderActive)
        {
            GameObject[] model = body.GetComponent<CharacterPART>().modeL;
            if (model != null)
            {
                for (int i = 0; i < model.Length; i++)
                {
                    if (model[i] != null)
                    {
                        MeshRenderer[] mesh = model[i].GetComponentsInChildren<MeshRenderer>();
                        if (mesh != null)
                        {
                            for (int j = 0; j < mesh.Length; j++)
                            {
                                // Renderers with no main texture are skipped, except on the models
                                // named CalfShield or TrotterShield.
                                if (mesh[j].material.mainTexture != null  || model[i].name.Equals("CalfShield") || model[i].name.Equals("TrotterShield"))
                                {
                                    // A fresh block per renderer per frame sets fade blending
                                    // (alpha source, one-minus-alpha destination, no depth writes)
                                    // and copies the renderer's main texture so the override keeps
                                    // it.
                                    MaterialPropertyBlock materialProperty = new MaterialPropertyBlock();
                                    materialProperty.SetFloat("_Mode", 2);
                                    materialProperty.SetFloat("_IsFading", 1);
                                    materialProperty.SetInt("_ZWrite", 0);
                                    materialProperty.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                                    materialProperty.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                                    materialProperty.SetTexture("_MainTex", mesh[j].material.mainTexture);
                                    // Green and blue both equal |sin(15·t)|, which repeats every
                                    // π/15 ≈ 0.21 s. At 15·t = π/2 the emission is (0, 1, 1, 0),
                                    // and at 15·t = π it is black.
                                    materialProperty.SetColor("_EmitColor", new Color(0, Mathf.Abs(Mathf.Sin(Time.time*15)), Mathf.Abs(Mathf.Sin(Time.time * 15)), 0));
                                    mesh[j].SetPropertyBlock(materialProperty);
                                }
                            }
                        }
                    }
                }
            }
            // Waits one frame before repainting.
            yield return null;
        }
        closeShaderFlash();
    }



    public bool isExeActiveSkill
    {
        get { return isExeActiveSkill_; }
        set { isExeActiveSkill_ = value; }
    }


    public bool isGrabOrSlide
    {
        get { return isGrabOrSlide_; }
        set { isGrabOrSlide_ = value; }
    }


    public bool isCanCatchUp
    {
        get { return isCanCatchUp_; }
        set { isCanCatchUp_ = value; }
    }

    public bool isDefinderPosition(Baller currentBaller)
    {
        // Checks currentBaller rather than this: a z position whose sign is opposite to the attack
        // direction means the own half, and z = 0 counts as false.
        return (currentBaller.transform.position.z * currentBaller.team.attackForward.z) < 0;
    }

    public bool isAttackDirect()
    {
        // True when the rigidbody's z velocity points the same way as the team's attack, and false
        // when standing still.
        return rigidbody_.velocity.z * team.attackForward.z > 0;
    }

    public bool isFaceAttackDirect()
    {
        // Uses the animator root rotation, not the transform, to read which way the body faces.
        return (animator.rootRotation * Vector3.forward).z * team.attackForward.z > 0;
    }
    //方向   
    public bool isFrontOfMe(Vector3 pos)
    {
        // A positive dot product with the root forward means the point lies within 90° either side
        // of the facing.
        Vector3 forward = animator.rootRotation * Vector3.forward;
        Vector3 toOther = (pos - animator.rootPosition).normalized;
        float facingDot = Vector3.Dot(forward, toOther);
        return facingDot > 0;
    }

    //相对的方向
    public float relativeDirection(Vector3 pos)
    {
        // Returns the cosine of the angle to the point, negated when the point is on the local
        // right. For example, straight ahead gives 1, 45° left gives 0.707, 45° right gives
        // −0.707, and 90° either side gives about 0.
        Vector3 localPos = transform.InverseTransformPoint(pos);
        float angleRadians = Vector3.Angle(transform.forward, pos - transform.position) * Mathf.Deg2Rad;
        if (localPos.x > 0)
        {
            return -Mathf.Cos(angleRadians);
        }
        else
        {
            return Mathf.Cos(angleRadians);
        }

    }
    //相对的角度
    public float relativeAngle(Vector3 pos)
    {
        // Unsigned angle in degrees, 0–180, between the transform forward and the point, with no
        // left or right distinction.
        return Vector3.Angle(transform.forward, pos - transform.position);
    }
    /// <summary>
    /// 角度
    /// </summary>
    public float angleToMe(Vector3 pos)
    {
        // Same measure as relativeAngle, but taken from the animator root pose instead of the
        // transform.
        Vector3 forward = animator.rootRotation * Vector3.forward;
        Vector3 toOther = (pos - animator.rootPosition).normalized;
        return Vector3.Angle(forward, toOther);
    }
    /// <summary>
    /// 是否在左边
    /// </summary>
    public bool isLeftOfMe(Vector3 pos)
    {
        // Local x below zero means left, as seen from the transform.
        return transform.InverseTransformPoint(pos).x < 0;
    }
    /// <summary>
    /// 是否在前边
    /// </summary>
    public bool isForntOfMe(Vector3 pos)
    {
        // Local z above zero means in front, using the transform rather than the animator root as
        // isFrontOfMe does.
        return transform.InverseTransformPoint(pos).z > 0;
    }


    #region AI
    public T findControllerAI<T>() where T : AI<Baller>
    {
        // Returns null when the object has no BallerController.
        var controller = gameObject.GetComponent<BallerController>();
        if (controller != null)
        {
            return controller.findAI<T>();
        }

        return null;
    }

    public AI<Baller> findSkillAI()
    {
        var controller = gameObject.GetComponent<BallerController>();
        if (controller != null)
        {
            // The AI is looked up by the className of the behaviour skill 0 is currently
            // executing, so it is null when nothing runs.
            if (data.skills[0] != null && data.skills[0].currentExeBehavior != null)
            {
                return controller.findAI(data.skills[0].currentExeBehavior.behavior.className);
            }
        }

        return null;
    }

    public bool existAI<T>() where T : AI<Baller>
    {
        return findControllerAI<T>() != null;
    }

    public void tryInvokingReceiveAI<T>(UnionBallers ub = null) where T : UnionReceiveAI
    {
        var ai = findControllerAI<T>();
        if (ai != null)
        {
            // Does nothing when the controller or the AI of type T is missing.
            ai.receive(this, ub);
        }
    }

    public void tryInvokingReceiveAI(string className, UnionBallers ub)
    {
        var controller = gameObject.GetComponent<BallerController>();
        if (controller != null)
        {
            // The as-cast means an AI that is not a UnionReceiveAI is ignored silently.
            var ai = controller.findAI(className) as UnionReceiveAI;
            if (ai != null)
            {
                ai.receive(this, ub);
            }
        }
    }

    /// <summary>
    /// Shows skill 0's name and plays its sound only when no behaviour is executing. It then clears
    /// any earlier effect clones for the skill and rolls each buff's chance, clearing that buff's
    /// old effects and applying it through addBuffs.
    /// </summary>
    public void tryInvokingSkill0ExAI()
    {
        CardSkill skill = data.skills[0];
        if (skill != null)
        {

            string skillName = skill.name;
            showActiveFlyingText(skillName);
            if (skill.currentExeBehavior == null)
            {
                string currentAweSkillID = data.skills[0].soundEffectId;
                CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + currentAweSkillID);
            }
            BUFFWrapper[] buff = skill.buffs;
            // int.Parse throws when fxId is not an integer string.
            int fxId = int.Parse(skill.fxId);
            Transform gmTransform = GM.current.transform;

            //这句循环作用：加载之前删除已有的此技能产生的buffer特效
            for (int i = 0, icout = gmTransform.childCount; i < icout; i++)
            {
                if (i < gmTransform.childCount)
                {
                    Transform chiTrans = gmTransform.GetChild(i);
                    if (chiTrans != null && chiTrans.CompareTag(Buff_Skill_Tag) && chiTrans.gameObject.name.Equals(fxId + "(Clone)"))
                    {
                        GameObject.DestroyImmediate(chiTrans.gameObject);
                        i--;
                    }
                }

            }
            //更新此技能产生的buff特效
            if (buff != null)
            {
                for (int i = 0; i < buff.Length; i++)
                {
                    var buffWrapper = buff[i];
                    if (buffWrapper != null && buffWrapper.pr > 0f)
                    {
                        float randomVal = buffWrapper.pr;
                        // For cardPropertyId 67 the chance comes from realValue instead of pr.
                        if (buffWrapper.buff != null && buffWrapper.buff.cardPropertyId == 67)
                        {
                            randomVal = buffWrapper.realValue;
                        }
                        //战意特质
                        if (buffWrapper.buff != null && buffWrapper.buff.cardPropertyId == 82)
                        {
                            // For cardPropertyId 82 the buff's duration is overwritten with
                            // realValue before the roll, whether or not the roll succeeds.
                            buffWrapper.buff.duration = buffWrapper.realValue;
                        }

                        // The chance is a percentage: pr 30 passes when a uniform 0–100 float
                        // falls under 30.
                        if (UnityEngine.Random.Range(0, 100.0f) < randomVal)
                        {
                            // A buff is applied only when the wrapper's level exceeds the buff's
                            // beginLevel.
                            if (buffWrapper.buff != null && buffWrapper.level > buffWrapper.buff.beginLevel)
                            {
                                int buffid = buffWrapper.buff.fxId;
                                //这句循环作用：加载之前删除已有的此技能产生特效
                                for (int j = 0, jcout = gmTransform.childCount; j < jcout; j++)
                                {
                                    if (j < gmTransform.childCount)
                                    {
                                        Transform chiTrans = gmTransform.GetChild(j);
                                        if (chiTrans != null && chiTrans.CompareTag(Buff_Skill_Tag) && chiTrans.gameObject.name.Equals(buffid + "(Clone)"))
                                        {
                                            GameObject.DestroyImmediate(chiTrans.gameObject);
                                            j--;
                                        }
                                    }

                                }
                                // Only the first buff in the list passes true as the fifth
                                // addBuffs argument, and the rest pass false.
                                if (i == 0)
                                {
                                    CoreGameManager.current.addBuffs(this, null, buffWrapper, skill, true, false, true);
                                }
                                else
                                {
                                    CoreGameManager.current.addBuffs(this, null, buffWrapper, skill, false, false, true);
                                }
                            }
                        }

                    }
                }
            }

        }
    }

    /// <summary>
    /// Caches the controller, then for every unlocked skill whose triggerConditionAI.className
    /// equals the trimmed className, shows the passive text and rolls each of its buffs by pr.
    /// </summary>
    public void tryInvokingPassiveSkill(string className)
    {

        if (controller_ == null)
        {
            controller_ = gameObject.GetComponent<BallerController>();
        }

        // The check runs after the controller is cached, so even an empty name fills controller_.
        if (string.IsNullOrEmpty(className))
        {
            return;
        }
        for (int i = 1; i < data.skills.Length; i++)
        {
            //这是为了补临时断层而打的临时补丁
            int index = i;
            // For a goalkeeper indices shift down by one. With four skills, others read skills 1,
            // 2 and 3, while a keeper reads 0, 1 and 2, and isUnLock still receives 1, 2 and 3
            // either way.
            if (positionType == CardPostionMini.GK)
            {
                index = index - 1;
            }

            CardSkill skill = data.skills[index];
            if (skill != null && isUnLock(index + 1))
            {
                if (skill.triggerConditionAI != null)
                {
                    if (skill.triggerConditionAI.className == className.Trim())
                    {
                        string skillName = skill.name;
                        int resId = skill.resId;
                        showPassiveFlyingText(skillName, resId);
                        BUFFWrapper[] buff = skill.buffs;
                        if (buff != null)
                        {
                            for (int j = 0; j < buff.Length; j++)
                            {
                                var buffWrapper = buff[j];
                                if (buffWrapper != null)
                                {
                                    // pr must be positive, and a uniform 0–100 roll must fall
                                    // under it.
                                    if (buffWrapper.pr > 0f && UnityEngine.Random.Range(0, 100.0f) < buffWrapper.pr)
                                    {
                                        // As in the active path, only the buff at index 0 passes
                                        // true to addBuffs.
                                        if (j == 0)
                                        {
                                            CoreGameManager.current.addBuffs(this, null, buffWrapper, skill, true, false, true);
                                        }
                                        else
                                        {
                                            CoreGameManager.current.addBuffs(this, null, buffWrapper, skill, false, false, true);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }
    }


    /// <summary>
    /// 展示技能名称
    /// </summary>
    /// <param name="text"></param>
    public void showActiveFlyingText(string text)
    {
        if (CoreGameManager.current == null)
            return;
        // The panel is chosen by the team name, so a name other than TeamA or TeamB shows nothing.
        if (team.name.Equals("TeamA"))
        {
            ActiveFlyingText_TeamA activeFlyingTextTeamA = CoreGameManager.current.activeFlyingTextTeamA;
            if (activeFlyingTextTeamA == null)
            {
                // The UI is created on first use and cached on CoreGameManager, so later calls
                // reuse it.
                activeFlyingTextTeamA = CMM.current.ui.show<ActiveFlyingText_TeamA>();
                CoreGameManager.current.activeFlyingTextTeamA = activeFlyingTextTeamA;
            }
            // The running display is stopped before the player name and skill text are shown, so a
            // new skill replaces the old one.
            activeFlyingTextTeamA.stopDisplay();
            activeFlyingTextTeamA.disPlayExtend(data.name);
            activeFlyingTextTeamA.display(text, team);
        }
        if (team.name.Equals("TeamB"))
        {
            ActiveFlyingText_TeamB activeFlyingTextTeamB = CoreGameManager.current.activeFlyingTextTeamB;
            if (activeFlyingTextTeamB == null)
            {
                activeFlyingTextTeamB = CMM.current.ui.show<ActiveFlyingText_TeamB>();
                CoreGameManager.current.activeFlyingTextTeamB = activeFlyingTextTeamB;
            }

            activeFlyingTextTeamB.stopDisplay();
            activeFlyingTextTeamB.disPlayExtend(data.name);
            activeFlyingTextTeamB.display(text, team);
        }
    }

    public void pvp_showActiveFlyingText(string msg)
    {
        if (CoreGameManager.current == null)
            return;
    }

    public void showPassiveFlyingText(string text, int resId)
    {
    }

    public void showSpotFlyingText(string text)
    {
    }

    public void showBuffFlyingText(BUFFWrapper buffWrapper)
    {
    }

    public void showOtherTeamShootScoreFlyingText(BloodChangeType bloodChangeType, float oriValue, float actuValue)
    {
    }

    public void goalKeeperARecoverryBlood(Baller keeper)
    {
        // Heals this player, not the keeper, by 70% of the keeper's missing HP. For example, max
        // 100 with 40 left gives 60 missing and 42 recovered.
        float oriBlood = keeper.hpMaxValue;
        float nowBlood = keeper.hpValue;
        float lostBlood = oriBlood - nowBlood;
        float recovered = lostBlood * 0.7f;
        this.recoveryEnergy(recovered, false);
    }

    public AI<Baller> getPriorityAI<T>() where T : AI<Baller>
    {

        var controller = gameObject.GetComponent<BallerController>();
        // Walks aiArray in order and returns the first AI of type T with no skillData whose pThink
        // agrees.
        var arr = controller.aiArray;
        for (int i = 0, icount = arr.Length; i < icount; ++i)
        {
            var ai = arr[i];
            if (ai is T)
            {
                if (ai.skillData == null)
                {
                    if (ai.pThink(this))
                    {
                        return ai;
                    }
                }
            }
        }

        // If none agrees, it falls back to findControllerAI<T>, which can return an AI that
        // declined or null.
        return findControllerAI<T>();
    }

    public AI<Baller> getPriorityAI(string className)
    {

        var controller = gameObject.GetComponent<BallerController>();
        var arr = controller.findAI(className);

        return arr;
    }
    #endregion


    #region 运动


    public void StopRigibodyMove()
    {
        // The same (−999, −999, −999) vector is passed by RotateToAtOnce.
        moveTarget_ = new Vector3(-999, -999, -999);
        // Linear and angular velocity are both zeroed, so the body halts at once.
        rigidbody_.velocity = Vector3.zero;
        rigidbody_.angularVelocity = Vector3.zero;
    }

    /// <summary>
    /// 朝向球
    /// </summary>
    public void TurnToBall()
    {
        // Snaps the facing to the ball's current position.
        RotateToAtOnce(CoreGameManager.current.football.transform.position);
    }

    public void TurnTo(Vector3 target)
    {
        ForwardToWithVelocity(target, 0, target);
    }

    public void RotateTo(Vector3 target)
    {
        //执行旋转
        Vector3 relativTarget = transform.InverseTransformPoint(target);
        // Atan2 of local x and z gives the signed yaw to the target, and height is ignored. A
        // target at local (1, 0, 1) gives 45°, and (−1, 0, 0) gives −90°.
        float asinRet = Mathf.Atan2(relativTarget.x, relativTarget.z);
        float absX = Mathf.Abs(relativTarget.x);
        float absZ = Mathf.Abs(relativTarget.z);
        // A target within 0.01 of the player on both axes yields no rotation.
        if (absX >= 0 && absX < 0.01f && absZ >= 0 && absZ < 0.01f)
        {
            asinRet = 0;
        }
        float rad = asinRet * Mathf.Rad2Deg;
        // Rotates about local y by the full angle in one step, so the target ends up straight
        // ahead.
        transform.Rotate(0, rad, 0f);
    }

    public void RotateToAtOnce(Vector3 target)
    {
        // The same (−999, −999, −999) vector that StopRigibodyMove stores is passed here, followed
        // by an instant turn toward the target.
        ForwardToWithVelocity(new Vector3(-999, -999, -999), 0, target);
        RotateTo(target);
    }

    public void TurnToAtOnce(Vector3 target)
    {
        // Snaps the facing first, then issues the TurnTo call with the target.
        RotateToAtOnce(target);
        TurnTo(target);
    }
    public void BackwardBy(Vector3 delta)
    {
    }
    public void BackwardTo(Vector3 target)
    {
    }

    public void JumpBy(Vector3 delta)
    {
    }

    public void JumpTo(Vector3 target)
    {
        onGround = false;
        // Jump power is target height plus 2, capped at 4: y 1 gives 3, and y 3 or more gives 4.
        jumpPower = Mathf.Min(target.y + 2, 4);
        Move(target, true, lookTarget.position
            , 0, 0, 0, bodyLookTarget_, isPossessingBaller());
    }

    public void SlideBy(Vector3 delta)
    {
    }

    public void SlideTo(Vector3 target)
    {
        return;
    }
    #endregion

    public float disBetweenTwoPoints(Vector3 point1, Vector3 point2)
    {
        Vector3 flatPoint1 = point1;
        Vector3 flatPoint2 = point2;
        flatPoint1.y = 0;
        flatPoint2.y = 0;
        // Horizontal distance truncated, not rounded, to two decimals: 12.3456 becomes
        // floor(1234.56) / 100 = 12.34.
        return Mathf.FloorToInt((flatPoint1 - flatPoint2).magnitude * 100.0f) / 100.0f;
    }

    /// <summary>
    /// True when the given player's current AI is any of the ten listed shooting-skill types, and
    /// false for null or no AI.
    /// </summary>
    public bool isShootSkillAiExe(Baller lastHoldingBaller)
    {
        if (lastHoldingBaller != null)
        {
            if (lastHoldingBaller.currentExeAI != null)
            {
                if (lastHoldingBaller.currentExeAI is TerminatorSkillAI || lastHoldingBaller.currentExeAI is NormalShootSkillAI || lastHoldingBaller.currentExeAI is NormalShoot2SkillAI || lastHoldingBaller.currentExeAI is FlipShootSkillAI || lastHoldingBaller.currentExeAI is AnInspiredPassageAI || lastHoldingBaller.currentExeAI is KingSkillAI || lastHoldingBaller.currentExeAI is OuterFlyingImmortalAI || lastHoldingBaller.currentExeAI is ShootOverBearingCEOAI || lastHoldingBaller.currentExeAI is WorldBallSkillAI || lastHoldingBaller.currentExeAI is NeuropathyBladeSkillAI)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True for the eleven listed aerial-skill AI types. Failing that, it is true when the running
    /// AI is skill 0's current behaviour and that skill has type 5.
    /// </summary>
    public bool isSkillAirWithBaller(Baller lastHoldingBaller)
    {
        if (lastHoldingBaller != null)
        {
            if (lastHoldingBaller.currentExeAI != null)
            {
                if (lastHoldingBaller.currentExeAI is HeadShootAI || lastHoldingBaller.currentExeAI is HeadingPassSkillAI || lastHoldingBaller.currentExeAI is AirBombSkillAI || lastHoldingBaller.currentExeAI is PowerHeaderSkillAI || lastHoldingBaller.currentExeAI is MountTaiShanSkillAI || lastHoldingBaller.currentExeAI is ViolentHeaderSkillAI || lastHoldingBaller.currentExeAI is ScorpionSkillAI || lastHoldingBaller.currentExeAI is GodHandsSkillAI || lastHoldingBaller.currentExeAI is HookSkillAI || lastHoldingBaller.currentExeAI is AngryCeoSkillAI || lastHoldingBaller.currentExeAI is FishSkillAI)
                {
                    return true;
                }
                if (lastHoldingBaller.data.skills[0] != null)
                {
                    if (lastHoldingBaller.data.skills[0].currentExeBehavior != null)
                    {
                        if (lastHoldingBaller.data.skills[0].currentExeBehavior.behavior != null)
                        {
                            // FullName includes any namespace, so className must hold the full
                            // type name to match.
                            if (lastHoldingBaller.currentExeAI.GetType().FullName.ToString().Equals(lastHoldingBaller.data.skills[0].currentExeBehavior.behavior.className) && lastHoldingBaller.data.skills[0].skillType == 5)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
}
