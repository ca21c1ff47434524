/*
 * Gives a baller geometric helpers, lookups of the AI objects held by the PRIVORABallerController
 * on the same GameObject, and the code that fires its skills. The book, team, coach, slot-0 and
 * passive skill paths share one pattern. They may show a name pop-up and, for active skills with
 * no executing behavior, play a sound. Each buff wrapper's chance is then rolled against a random
 * value from 0 to 100, and winning wrappers go to PRIVORACoreGameManager.addBuffs, with the first
 * wrapper flagged differently. Movement helpers turn the baller instantly through its transform,
 * and classifiers test another baller's current AI against fixed lists of shooting and aerial
 * skill types.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using IFix.Core;

public partial class PRIVORABaller : PRIVORACharacter
{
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


    #region tool functions
    /// <summary>
    /// Tests the baller passed in, not this one: true when its z position has the opposite sign to
    /// its team's attack direction. With attackForward.z = 1 and z = -5, -5 &lt; 0 gives true;
    /// exactly z = 0 gives false.
    /// </summary>
    public bool isDefinderPosition(PRIVORABaller currentBaller)
    {
        return currentBaller.transform.position.z * currentBaller.team.attackForward.z < 0;
    }

    /// <summary>
    /// Compares the sign of the rigidbody's z velocity with the team's attack direction; a baller
    /// standing still or moving purely sideways returns false.
    /// </summary>
    public bool isAttackDirect()
    {
        return rigidbody_.velocity.z * team.attackForward.z > 0;
    }

    /// <summary>
    /// Same sign test as isAttackDirect, but on the facing taken from the animator's root rotation,
    /// so it answers even while the baller is not moving.
    /// </summary>
    public bool isFaceAttackDirect()
    {
        Vector3 d = animator.rootRotation * Vector3.forward;
        return d.z * team.attackForward.z > 0;
    }

    /// <summary>
    /// Uses the animator root pose; a positive dot product means the point lies within 90 degrees
    /// of the facing. isForntOfMe below asks a similar question using the transform instead.
    /// </summary>
    public bool isFrontOfMe(Vector3 pos)
    {
        Vector3 d = animator.rootRotation * Vector3.forward;
        Vector3 t = (pos - animator.rootPosition).normalized;
        return Vector3.Dot(d, t) > 0;
    }

    /// <summary>
    /// Returns the cosine of the angle between the facing and the point, negated when the point is
    /// on the right (local x &gt; 0). Straight ahead gives 1, 60 degrees left gives 0.5, 60 degrees
    /// right gives -0.5, and 120 degrees right gives -(-0.5) = 0.5.
    /// </summary>
    public float relativeDirection(Vector3 pos)
    {
        Vector3 diffPosition = transform.InverseTransformPoint(pos);
        float angle = Vector3.Angle(transform.forward, pos - transform.position) * Mathf.Deg2Rad;
        if (diffPosition.x > 0)
        {
            return -Mathf.Cos(angle);
        }
        else
        {
            return Mathf.Cos(angle);
        }
    }
    /// <summary>
    /// Unsigned angle in degrees, 0 to 180, measured from the transform; left and right give the
    /// same value.
    /// </summary>
    public float relativeAngle(Vector3 pos)
    {
        return Vector3.Angle(transform.forward, pos - transform.position);
    }
    /// <summary>
    /// As relativeAngle, but measured from the animator root pose rather than the transform.
    /// </summary>
    public float angleToMe(Vector3 pos)
    {
        Vector3 d = animator.rootRotation * Vector3.forward;
        Vector3 t = (pos - animator.rootPosition).normalized;
        return Vector3.Angle(d, t);
    }
    /// <summary>
    /// A point exactly on the forward line (local x = 0) counts as not left.
    /// </summary>
    public bool isLeftOfMe(Vector3 pos)
    {
        return transform.InverseTransformPoint(pos).x < 0;
    }
    public bool isForntOfMe(Vector3 pos)
    {
        return transform.InverseTransformPoint(pos).z > 0;
    }

    public void closeShaderFlash()
    {
    }

    [System.NonSerializedAttribute]
    bool stopShaderFlash1 = false;
    /// <summary>
    /// Runs only while stopShaderFlash1 is true, checked once per full cycle. It sets each non-null
    /// material's _OutlineWidth to 7, one material per frame, waits a frame, then sets each back to
    /// 0 the same way.
    /// </summary>
    IEnumerator shaderFlash()
    {
        while (stopShaderFlash1)
        {
            foreach (Material mat in shaders)
            {
                if (mat != null)
                {
                    mat.SetFloat("_OutlineWidth", 7);
                    yield return new WaitForEndOfFrame();
                }
            }
            yield return new WaitForEndOfFrame();
            foreach (Material mat in shaders)
            {
                if (mat != null)
                {
                    mat.SetFloat("_OutlineWidth", 0);
                    yield return new WaitForEndOfFrame();
                }
            }
            yield return new WaitForEndOfFrame();
        }

    }
    /// <summary>
    /// Returns null when the GameObject has no PRIVORABallerController; otherwise the controller's
    /// findAI&lt;T&gt; decides the result.
    /// </summary>
    public T findControllerAI<T>() where T : DFCAI<PRIVORABaller>
    {
        PRIVORABallerController bc = this.gameObject.GetComponent<PRIVORABallerController>();
        if (bc != null)
        {
            return bc.findAI<T>();
        }
        return null;
    }
    /// <summary>
    /// Looks up the AI whose class name is stored on the first skill's current executing behavior;
    /// returns null if the controller, that skill or its behavior is absent.
    /// </summary>
    public DFCAI<PRIVORABaller> findSkillAI()
    {
         PRIVORABallerController bc = this.gameObject.GetComponent<PRIVORABallerController>();
         DFCAI<PRIVORABaller> skillAI_ = null;
         if (bc != null && data.skills[0] != null && data.skills[0].currentExeBehavior != null)
         {
             skillAI_ = bc.findAI(data.skills[0].currentExeBehavior.behavior.className);
         }
         return skillAI_;
    }

    /// <summary>
    /// Like findSkillAI, but reads the first book skill and checks that array for null and empty
    /// before indexing.
    /// </summary>
    public DFCAI<PRIVORABaller> findBookSkillAI()
    {
        PRIVORABallerController bc = this.gameObject.GetComponent<PRIVORABallerController>();
        DFCAI<PRIVORABaller> skillAI_ = null;
        if (bc != null && (data.bookSkills != null && data.bookSkills.Length > 0 && data.bookSkills[0].currentExeBehavior != null))
        {
            skillAI_ = bc.findAI(data.bookSkills[0].currentExeBehavior.behavior.className);
        }
        return skillAI_;
    }
    /// <summary>
    /// className alone picks the AI. The team skill array only gates the lookup, so any controller
    /// AI with that name is found once the baller has at least one team skill.
    /// </summary>
    public DFCAI<PRIVORABaller> findTeamSkillAI(string className)
    {
        PRIVORABallerController bc = this.gameObject.GetComponent<PRIVORABallerController>();
        DFCAI<PRIVORABaller> skillAI_ = null;
        if (bc != null && (data.teamSkills != null && data.teamSkills.Length > 0))
        {
            skillAI_ = bc.findAI(className);
        }
        return skillAI_;
    }
    /// <summary>
    /// Same gate as findTeamSkillAI, applied to the coach skill array.
    /// </summary>
    public DFCAI<PRIVORABaller> findCoachSkillAI(string className)
    {
        PRIVORABallerController bc = this.gameObject.GetComponent<PRIVORABallerController>();
        DFCAI<PRIVORABaller> skillAI_ = null;
        if (bc != null && (data.coachSkills != null && data.coachSkills.Length > 0))
        {
            skillAI_ = bc.findAI(className);
        }
        return skillAI_;
    }
    /// <summary>
    /// False also covers a baller with no controller, since findControllerAI then returns null.
    /// </summary>
    public bool existAI<T>() where T: DFCAI<PRIVORABaller>
    {
        T skillAI_ = this.findControllerAI<T>();
        return skillAI_ != null;
    }

    /// <summary>
    /// ub defaults to null and is passed through unchanged; nothing happens when no AI of type T
    /// exists.
    /// </summary>
    public void tryInvokingReceiveAI<T>(PRIVORAUnionBallers ub = null) where T : PRIVORAUnionReceiveAI
    {
        T t_ = this.findControllerAI<T>();
        if (t_ != null)
        {
            t_.receive(this, ub);
        }
    }

    /// <summary>
    /// The as cast makes a named AI that is not a PRIVORAUnionReceiveAI behave exactly like a
    /// missing one.
    /// </summary>
    public void tryInvokingReceiveAI(string className, PRIVORAUnionBallers ub)
    {
        PRIVORABallerController bc = this.gameObject.GetComponent<PRIVORABallerController>();
        if (bc != null)
        {
            PRIVORAUnionReceiveAI t_ = bc.findAI(className) as PRIVORAUnionReceiveAI;
            if (t_ != null)
            {
                t_.receive(this, ub);
            }
        }
    }


    /// <summary>
    /// Fires the first book skill: shows its name, plays its sound when no behavior will run, then
    /// rolls each buff. It only proceeds when bookSkills has at least one entry.
    /// </summary>
    public void tryInvokingBookSkillAI()
    {
       if (data.bookSkills != null && data.bookSkills.Length > 0)
       {
           PRIVORACardSkill skill_ = data.bookSkills[0];
           string text = skill_.name;
           showBookActiveFlyingText(text);

           if(skill_.currentExeBehavior == null) //大招无behvior时
           {
               string sid = data.bookSkills[0].soundEffectId;
               CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + sid);
           }
           DFCBUFFWrapper[] wrappers_ = skill_.buffs;
           if (wrappers_ != null)
           {
               for (int i = 0; i < wrappers_.Length; i++)
               {

                   DFCBUFFWrapper wrapper_ = wrappers_[i];
                   // Wrappers with a chance of zero or less never roll.
                   if (wrapper_ != null && wrapper_.pr > 0)  //buff wrapper real data
                   {
                       // pr_ is a percentage compared against a roll from 0 to 100: with pr 30, a
                       // roll of 12.5 applies the buff and a roll of 42 does not. For a buff with
                       // cardPropertyId 67, the chance comes from realValue instead.
                       float pr_ = wrapper_.pr;
                       if (wrapper_.buff != null && wrapper_.buff.cardPropertyId == 67)
                       {
                           pr_ = wrapper_.realValue;
                       }
                       // For cardPropertyId 82, the buff object's duration is overwritten with
                       // realValue before the roll, so it changes whether or not the roll
                       // succeeds.
                       if (wrapper_.buff != null && wrapper_.buff.cardPropertyId == 82)
                          wrapper_.buff.duration = wrapper_.realValue;
                       // A buff applies only if the roll passes, the buff exists and the wrapper's
                       // level is strictly above the buff's beginLevel; a level equal to
                       // beginLevel is skipped.
                       if (UnityEngine.Random.Range(0, 100f) < pr_ && wrapper_.buff != null && wrapper_.level > wrapper_.buff.beginLevel)
                       {
                            // The wrapper at index 0 is passed with the fifth argument true and
                            // every later one with false; all other arguments are identical.
                            if(i == 0) {
                                PRIVORACoreGameManager.current.addBuffs(this, null, wrapper_, skill_, true, false, true);
                            }
                            else 
                            {
                                PRIVORACoreGameManager.current.addBuffs(this, null, wrapper_, skill_, false, false, true);
                            }
                       }
                   }
               }
           }
       }
    }

    /// <summary>
    /// Same show, sound and roll sequence as tryInvokingBookSkillAI, for a team skill passed in.
    /// teamSkill is dereferenced at once, so it must not be null.
    /// </summary>
    public void tryInvokingTeamSkillAI(PRIVORACardSkill teamSkill)
    {
        PRIVORACardSkill skill_ = teamSkill;
        string text = skill_.name;
        
        showActiveFlyingText(text);
        
        if (skill_.currentExeBehavior == null) //大招无behvior时
        {
            // The sound comes from the team skill passed in, as for the coach skill below.
            string sid = teamSkill.soundEffectId;
            CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + sid);
        }
        DFCBUFFWrapper[] wrappers_ = skill_.buffs;
        if (wrappers_ != null)
        {
            for (int i = 0; i < wrappers_.Length; i++)
            {

                DFCBUFFWrapper wrapper_ = wrappers_[i];
                if (wrapper_ != null && wrapper_.pr > 0)  //buff wrapper real data
                {
                    float pr_ = wrapper_.pr;
                    if (wrapper_.buff != null && wrapper_.buff.cardPropertyId == 67)
                    {
                        pr_ = wrapper_.realValue;
                    }
                    if (wrapper_.buff != null && wrapper_.buff.cardPropertyId == 82)
                        wrapper_.buff.duration = wrapper_.realValue;
                    if (UnityEngine.Random.Range(0, 100f) < pr_ && wrapper_.buff != null && wrapper_.level > wrapper_.buff.beginLevel)
                    {
                        if (i == 0)
                        {
                            PRIVORACoreGameManager.current.addBuffs(this, null, wrapper_, skill_, true, false, true);
                        }
                        else
                        {
                            PRIVORACoreGameManager.current.addBuffs(this, null, wrapper_, skill_, false, false, true);
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Applies a coach skill's buffs by the same chance, 67/82 and level rules as
    /// tryInvokingTeamSkillAI.
    /// </summary>
    public void tryInvokingCoachSkillAI(PRIVORACardSkill teamSkill)
    {
        PRIVORACardSkill skill_ = teamSkill;
        string text = skill_.name;

        if (skill_.currentExeBehavior == null) //大招无behvior时
        {
            // As in the team skill path, the sound here comes from the skill passed in; unlike it,
            // no name pop-up is shown.
            string sid = teamSkill.soundEffectId;
            CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + sid);
        }
        DFCBUFFWrapper[] wrappers_ = skill_.buffs;
        if (wrappers_ != null)
        {
            for (int i = 0; i < wrappers_.Length; i++)
            {

                DFCBUFFWrapper wrapper_ = wrappers_[i];
                if (wrapper_ != null && wrapper_.pr > 0)  //buff wrapper real data
                {
                    float pr_ = wrapper_.pr;
                    if (wrapper_.buff != null && wrapper_.buff.cardPropertyId == 67)
                    {
                        pr_ = wrapper_.realValue;
                    }
                    if (wrapper_.buff != null && wrapper_.buff.cardPropertyId == 82)
                        wrapper_.buff.duration = wrapper_.realValue;
                    if (UnityEngine.Random.Range(0, 100f) < pr_ && wrapper_.buff != null && wrapper_.level > wrapper_.buff.beginLevel)
                    {
                        if (i == 0)
                        {
                            PRIVORACoreGameManager.current.addBuffs(this, null, wrapper_, skill_, true, false, true);
                        }
                        else
                        {
                            PRIVORACoreGameManager.current.addBuffs(this, null, wrapper_, skill_, false, false, true);
                        }
                    }
                }
            }
        }
    }




    /// <summary>
    /// Fires the active skill in slot 0: shows its name, plays its sound if it has no behavior,
    /// removes earlier effect objects, then rolls buffs as the other paths do. Returns early when
    /// slot 0 is empty.
    /// </summary>
    public void tryInvokingSkill0ExAI()
    {
        PRIVORACardSkill skill_ = data.skills[0];
        if(skill_ == null)
        {
            return;
        }
        string text = skill_.name;
        showActiveFlyingText(text);

		if(skill_.currentExeBehavior == null) //大招无behvior时
		{  
			string sid = data.skills[0].soundEffectId;
			CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + sid);
		}
        DFCBUFFWrapper[] wrappers_ = skill_.buffs;
        // fxId is a string parsed as an integer; a non-numeric value throws FormatException here,
        // before any effect is removed or any buff is rolled.
        int id = int.Parse(skill_.fxId);
        //清除自己上一次的皮肤UI
        Transform fxRoot = DFCGM.current.transform;
        // Removes children of the DFCGM root that carry Buff_Skill_Tag and are named id +
        // "(Clone)", the name Unity gives an instantiated copy. DestroyImmediate detaches a child
        // at once, so i-- revisits the index the next child slid into. Because n was fixed before
        // the loop, the i >= childCount guard skips indices past the shrunk end.
        for (int i = 0, n = fxRoot.childCount; i < n; i++)
        {
            if (i >= fxRoot.childCount)
                continue;
            Transform child = fxRoot.GetChild(i);
            if (child != null && child.CompareTag(Buff_Skill_Tag) && child.gameObject.name.Equals(id + "(Clone)"))
            {
                GameObject.DestroyImmediate(child.gameObject);
                i--;
            }
        }
        if (wrappers_ != null)
        {
            for (int i = 0; i < wrappers_.Length; i++)
            {
                DFCBUFFWrapper wrapper_ = wrappers_[i];
                if (wrapper_ != null && wrapper_.pr > 0)  //buff wrapper real data
                {
                    float pr_ = wrapper_.pr;
                    if (wrapper_.buff != null && wrapper_.buff.cardPropertyId == 67)
                    {
                        pr_ = wrapper_.realValue;
                    }
                    if (wrapper_.buff != null && wrapper_.buff.cardPropertyId == 82)
                        wrapper_.buff.duration = wrapper_.realValue;
                    // Same chance, 67/82 handling and level rule as the other active skill paths.
                    if (UnityEngine.Random.Range(0, 100f) < pr_ && wrapper_.buff != null && wrapper_.level > wrapper_.buff.beginLevel)
                    {
                        //清除自己上一次的皮肤UI
                        int buffId = wrapper_.buff.fxId;
                        // Before applying a buff whose roll passed, removes existing effect
                        // objects named after that buff's fxId, using the same index-adjusting
                        // sweep as above.
                        for (int j = 0, n1 = fxRoot.childCount; j < n1; j++)
                        {
                            if (j >= fxRoot.childCount)
                                continue;
                            Transform child = fxRoot.GetChild(j);
                            if (child != null && child.CompareTag(Buff_Skill_Tag) && child.gameObject.name.Equals(buffId + "(Clone)"))
                            {
                                GameObject.DestroyImmediate(child.gameObject);
                                j--;
                            }
                        }
                        if (i == 0)
                        {
                            PRIVORACoreGameManager.current.addBuffs(this, null, wrapper_, skill_, true, false, true);
                        }
                        else
                        {
                            PRIVORACoreGameManager.current.addBuffs(this, null, wrapper_, skill_, false, false, true);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Fires every passive skill whose trigger condition class name equals className after
    /// trimming; several matching skills each fire. The controller is cached first, even when
    /// className is empty.
    /// </summary>
    public void tryInvokingPassiveSkill(string className)
    {
        if (this.controller_ == null)
        {
            this.controller_ = this.gameObject.GetComponent<PRIVORABallerController>();
        }
        if (string.IsNullOrEmpty(className))
        {
            return;
        }
        // Slot 0 is skipped for outfield players, and a goalkeeper shifts each index down by one.
        // With four skills, an outfielder checks slots 1, 2 and 3 with isUnLock(2..4), and a
        // goalkeeper checks slots 0, 1 and 2 with isUnLock(1..3).
        for (int i = 1; i < data.skills.Length; i++)
        {
            int p_ = i;
			if(positionType == PRIVORACardPostionMini.GK)
			{
				p_--;
			}
            if (data.skills[p_] != null && isUnLock(p_ + 1) && data.skills[p_].triggerConditionAI != null && data.skills[p_].triggerConditionAI.className == className.Trim())
            {
                string text = data.skills[p_].name;
                int resId = data.skills[p_].resId;
                
                showPassiveFlyingText(text, resId);
                DFCBUFFWrapper[] wrappers_ = data.skills[p_].buffs;
                    if (wrappers_ != null)
                    {
                        for (int j = 0; j < wrappers_.Length; j++)
                        {

                            DFCBUFFWrapper wrapper_ = wrappers_[j];
                            // Passive buffs roll on pr alone, with no 67/82 adjustment and no
                            // beginLevel check, unlike the active skill paths.
                            if (wrapper_ != null && wrapper_.pr > 0)  //buff wrapper real data
                            {
                                if (UnityEngine.Random.Range(0, 100f) < wrapper_.pr)
                                {
                                    // As elsewhere, only the first wrapper gets true as the fifth
                                    // argument.
                                    if (j == 0)
                                    {
                                        PRIVORACoreGameManager.current.addBuffs(this, null, wrapper_, data.skills[p_], true, false, true);
                                    }
                                    else
                                    {
                                        PRIVORACoreGameManager.current.addBuffs(this, null, wrapper_, data.skills[p_], false, false, true);
                                    }
                                }
                            }
                        }
                    }
            }

        }

    }
    #endregion

    #region effect for animation events

    //显示技能飘字
    public void showActiveFlyingText(string text)
    {
        if (PRIVORACoreGameManager.current == null)
            return;

		// Each team owns one pop-up, created lazily on first use and cached on the game manager; a
		// team named neither "PRIVORATeamA" nor "PRIVORATeamB" gets no pop-up.
		if(this.team.name.Equals("PRIVORATeamA"))
		{
			PRIVORAActiveFlyingText_TeamA stext_ = PRIVORACoreGameManager.current.activeFlyingTextTeamA;
			if (stext_ == null)
			{
				stext_ = CMM.current.ui.show<PRIVORAActiveFlyingText_TeamA>("Prefabs/UI/CoreGame/");
				PRIVORACoreGameManager.current.activeFlyingTextTeamA = stext_;
			}
			// stopDisplay runs first so a pop-up still on screen is cut off. disPlayExtend then
			// shows the baller's name, and display shows the skill name with the team.
			stext_.stopDisplay();
			stext_.disPlayExtend(data.name);
			stext_.display(text,team);
		}
		if(this.team.name.Equals("PRIVORATeamB"))
		{
			PRIVORAActiveFlyingText_TeamB stext_ = PRIVORACoreGameManager.current.activeFlyingTextTeamB;
			if (stext_ == null)
			{
				stext_ = CMM.current.ui.show<PRIVORAActiveFlyingText_TeamB>("Prefabs/UI/CoreGame/");
				PRIVORACoreGameManager.current.activeFlyingTextTeamB = stext_;
			}
			stext_.stopDisplay();
			stext_.disPlayExtend(data.name);
			stext_.display(text,team);
		}
 
    }

    /// <summary>
    /// Uses the book pop-ups already stored on the game manager and, unlike showActiveFlyingText,
    /// never creates them; a team with any other name shows nothing.
    /// </summary>
    public void showBookActiveFlyingText(string text)
    {
        if (PRIVORACoreGameManager.current == null)
            return;
        if (this.team.name.Equals("PRIVORATeamA"))
        {

            PRIVORAActiveFlyingText_Book_TeamA stext_ = PRIVORACoreGameManager.current.activeFlyingTextBookTeamA;
            stext_.stopDisplay();
            stext_.disPlayExtend(data.name);
            stext_.display(text, team);
        }
        if (this.team.name.Equals("PRIVORATeamB"))
        {

            PRIVORAActiveFlyingText_Book_TeamB stext_ = PRIVORACoreGameManager.current.activeFlyingTextBookTeamB;
            stext_.stopDisplay();
            stext_.disPlayExtend(data.name);
            stext_.display(text, team);
        }
  
    }


    //pvp---显示技能飘字
    public void pvp_showActiveFlyingText(string msg)
    {
        if (PRIVORACoreGameManager.current == null)
            return;
    }

    /// <summary>
    /// 显示贯彻飘字
    /// </summary>
    /// <param name="text"></param>
    /// <param name="resId"></param>
    public void showPassiveFlyingText(string text, int resId)
    {
    }

    //显示spotai飘字
    public void showSpotFlyingText(string text)
    {
    }

    //显示buff飘字
    public void showBuffFlyingText(DFCBUFFWrapper buffWrapper)
    {
    }

    //显示射门飘字(不在自己的攻防模式下，射门值会被转换成攻防属性应该对应的值).
    public void showOtherTeamShootScoreFlyingText(PRIVORABloodChangeType bloodChangeType, float oriValue, float actuValue)
    {
    }

    /// <summary>
    /// Gives this baller energy equal to 70% of the keeper's missing HP. With hpMaxValue 100 and
    /// hpValue 40, 60 * 0.7 = 42 is passed to recoveryEnergy with false.
    /// </summary>
    public void goalKeeperARecoverryBlood(PRIVORABaller keeper)
    {
        float hpMaxValue_ = keeper.hpMaxValue;
        float holdingValue_ = keeper.hpValue;
        float differValue_ = hpMaxValue_ - holdingValue_;
        float change_ = differValue_ * 0.7f;
        this.recoveryEnergy(change_, false);
    }


    #endregion


    #region user AI
    /// <summary>
    /// Scans the controller's AIs in array order and returns the first of type T that has no
    /// skillData and whose pThink accepts this baller. When none qualifies, it falls back to
    /// findControllerAI&lt;T&gt;, which applies neither condition.
    /// </summary>
    public DFCAI<PRIVORABaller> getPriorityAI<T>() where T : DFCAI<PRIVORABaller>
    {
        PRIVORABallerController bc = this.gameObject.GetComponent<PRIVORABallerController>();
        // No null check on the controller, so a baller without PRIVORABallerController throws here.
        DFCAI<PRIVORABaller>[] AIs = bc.aiArray;
        for (int i = 0, n = AIs.Length; i < n; i++)
        {
            DFCAI<PRIVORABaller> ai_ = AIs[i];
            if (ai_ is T && ai_.skillData == null && ai_.pThink(this))
            {
                return ai_;
            }
        }
        return this.findControllerAI<T>();
    }

    /// <summary>
    /// Plain name lookup with no pThink check; like the generic overload, it dereferences the
    /// controller without a null test.
    /// </summary>
    public DFCAI<PRIVORABaller> getPriorityAI(string className)
    {
        PRIVORABallerController bc = this.gameObject.GetComponent<PRIVORABallerController>();
        return bc.findAI(className);
    }


    #endregion



    #region ball actions
    /// <summary>
    /// Sets the move target to (-999, -999, -999), the same vector RotateToAtOnce passes to
    /// ForwardToWithVelocity. Both linear and angular velocity are zeroed.
    /// </summary>
    public void StopRigibodyMove()
    {
        moveTarget_ = new Vector3(-999, -999, -999);
        rigidbody_.velocity = Vector3.zero;
        rigidbody_.angularVelocity = Vector3.zero;
    }

    #endregion
    

    #region move actions
    /// <summary>
    /// Uses the ball's position at the moment of the call; later ball movement is not followed.
    /// </summary>
    public void TurnToBall()
    {
        RotateToAtOnce(PRIVORACoreGameManager.current.football.transform.position);
    }

    public void TurnTo(Vector3 target)
    {
        ForwardToWithVelocity(target, 0, target);
    }

    // caculate very quickly, but cannot Rotate exactly for long distance
    public void RotateTo(Vector3 target)
    {
        Vector3 localPoint = transform.InverseTransformPoint(target);
        // In local space, Atan2(x, z) is the signed yaw to the target: local (1, 0, 1) gives 45
        // degrees to the right and (-1, 0, 0) gives -90.
        float angleInRad = Mathf.Atan2(localPoint.x, localPoint.z);
        float x = Mathf.Abs(localPoint.x);
        float z = Mathf.Abs(localPoint.z);

        // A target within 0.01 on both local x and z sits on the baller itself, so no turn is made
        // there.
        if (x >= 0.0f && x < 0.01f && z >= 0.0f && z < 0.01f)
        {
            angleInRad = 0;
        }

        float rotationY = angleInRad * Mathf.Rad2Deg;

        // The rotation is relative to the current heading and is applied in one step around the y
        // axis.
        transform.Rotate(0, rotationY, 0);

    }

    [IDTag(00000)]
    public void RotateToAtOnce(Vector3 target)
    {
        // Calls ForwardToWithVelocity with a zero second argument and the target third, then snaps
        // the heading with RotateTo.
        ForwardToWithVelocity(new Vector3(-999, -999, -999), 0, target);
        RotateTo(target);
    }

    /// <summary>
    /// Snaps to the target first, then calls TurnTo, which passes the target as both the first and
    /// third argument of ForwardToWithVelocity.
    /// </summary>
    public void TurnToAtOnce(Vector3 target)
    {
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
        // Jump power grows with target height and is capped at 4: y = 1 gives 3, while y = 3 gives
        // 5, which is capped to 4.
        jumpPower = Mathf.Min(target.y + 2, 4.0f);

        // onGround is cleared before the move is issued; look directions come from lookTarget and
        // bodyLookTarget_.
        Move(target, true, lookTarget.position, 0, 0, 0, bodyLookTarget_, isPossessingBaller());
    }

    public void SlideBy(Vector3 delta)
    {
    }

    public void SlideTo(Vector3 target)
    {
    }
    #endregion

    /// <summary>
    /// Distance on the ground plane with y dropped, truncated rather than rounded to two decimals.
    /// Points 3.14159 apart give FloorToInt(314.159) = 314, returned as 3.14.
    /// </summary>
    public float disBetweenTwoPoints(Vector3 point1, Vector3 point2)
    {
        Vector3 p1=point1,p2=point2;
        p1.y=0;
        p2.y=0;
        return Mathf.FloorToInt((p1-p2).magnitude*100)/100f;
    }

    /// <summary>
    /// True only when the given baller's current AI is one of the listed shooting types; a null
    /// baller or no current AI gives false.
    /// </summary>
    public bool isShootSkillAiExe(PRIVORABaller lastHoldingBaller)
    {
        bool isIn = false;
        if (lastHoldingBaller != null && lastHoldingBaller.currentExeAI != null)
        {
            if(lastHoldingBaller.currentExeAI is PRIVORATerminatorSkillAI
                || lastHoldingBaller.currentExeAI is PRIVORANormalShootSkillAI
                || lastHoldingBaller.currentExeAI is PRIVORANormalShoot2SkillAI
                || lastHoldingBaller.currentExeAI is PRIVORAFlipShootSkillAI
                || lastHoldingBaller.currentExeAI is PRIVORAAnInspiredPassageAI
                || lastHoldingBaller.currentExeAI is PRIVORAKingSkillAI
                || lastHoldingBaller.currentExeAI is PRIVORAOuterFlyingImmortalAI
                || lastHoldingBaller.currentExeAI is PRIVORAShootOverBearingCEOAI
                || lastHoldingBaller.currentExeAI is PRIVORAWorldBallSkillAI
                || lastHoldingBaller.currentExeAI is PRIVORANeuropathyBladeSkillAI
                )
                isIn = true;
        }
        return isIn;
    }

    public bool isSkillAirWithBaller(PRIVORABaller lastHoldingBaller)
    {
        bool isIn = false;
        if (lastHoldingBaller != null && lastHoldingBaller.currentExeAI != null)
        {
            // Besides the listed types, an AI also counts when its full type name equals the class
            // name of the holder's first-skill behavior and that skill's skillType is 5.
            if (lastHoldingBaller.currentExeAI is PRIVORAHeadShootAI //头顶冲吊射
                || lastHoldingBaller.currentExeAI is PRIVORAHeadingPassSkillAI //激情头槌
                || lastHoldingBaller.currentExeAI is PRIVORAAirBombSkillAI //穿梭爆击
                || lastHoldingBaller.currentExeAI is PRIVORAPowerHeaderSkillAI //力顶天门
                || lastHoldingBaller.currentExeAI is PRIVORAMountTaiShanSkillAI //黄山投影
                || lastHoldingBaller.currentExeAI is PRIVORAViolentHeaderSkillAI //恐怖顶门
                || lastHoldingBaller.currentExeAI is PRIVORAScorpionSkillAI //蝎子摆尾
                || lastHoldingBaller.currentExeAI is PRIVORAGodHandsSkillAI //双神脚
                || lastHoldingBaller.currentExeAI is PRIVORAHookSkillAI //勾人
                || lastHoldingBaller.currentExeAI is PRIVORAAngryCeoSkillAI //大怒神
                || lastHoldingBaller.currentExeAI is PRIVORAFishSkillAI //鲶鱼出击
                || (lastHoldingBaller.data.skills[0] != null && lastHoldingBaller.data.skills[0].currentExeBehavior != null && lastHoldingBaller.data.skills[0].currentExeBehavior.behavior != null && (lastHoldingBaller.currentExeAI.GetType().FullName).ToString().Equals(lastHoldingBaller.data.skills[0].currentExeBehavior.behavior.className) && lastHoldingBaller.data.skills[0].skillType == 5)
             )
                isIn = true;
        }
        return isIn;
    }

    //头球AI
    public bool isBallerHasHeadSkillAi(PRIVORABaller lastHoldingBaller)
    {
        // Resolves the holder's slot-0 skill AI through findSkillAI and asks isHasHeadSkillAi
        // about its full type name; the result is false when no such AI is found.
        bool isIn = false;
        DFCAI<PRIVORABaller> skillAI_ = lastHoldingBaller.findSkillAI();

        string className = "";
        if (skillAI_ != null)
        {
            className = skillAI_.GetType().FullName;
            if (className != "" && isHasHeadSkillAi(className))
                isIn = true;
        }
        return isIn;
    }

}
