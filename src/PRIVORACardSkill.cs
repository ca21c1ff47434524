/*
 * Describes one skill row and turns its id columns into runtime objects on first use. Tap and
 * trigger condition ids become DFCAIItem rows and then PRIVORABallerAICondition objects, and buff
 * rows matching the skill id are wrapped with the skill's level and type. Up to three extra AI
 * items and three weighted behaviors are built from numbered columns. Every lazy getter caches in
 * a private field, so later edits to the columns or to level do not reach cached values.
 * DFCBUFFWrapper computes a buff's scaled value, and PRIVORABehaviorWrapper pairs a behavior with
 * its weight.
 */
using System;
using UnityEngine;
using LitJson;

[Serializable]
public class PRIVORACardSkill : PRIVORABaseTipData {
    /// <summary>
    /// Not a table column; it is copied into each wrapper when buffs is first read, so set it
    /// before that.
    /// </summary>
    public int level;
    [PRIVORATableCol]
    public int resId;
    [PRIVORATableCol]
    public string fxId;
    [PRIVORATableCol]
    public string soundEffectId;
    [PRIVORATableCol]
    public int fxPosition;

    [PRIVORATableCol]
    public float cdTime;
    [PRIVORATableCol]
    public int useTimes;

    [PRIVORATableCol]
    public int coachResId;

    [PRIVORATableCol]
    public int skillType;

    [PRIVORATableCol]
    public int consumePoint;
    private DFCAIItem tapConditionAI_;

    [PRIVORATableCol]
    public int tapCondition;
    /// <summary>
    /// Only a positive tapCondition loads an item; otherwise both tap getters return null.
    /// </summary>
    private DFCAIItem tapConditionAI {
        get {
            if (this.tapConditionAI_ == null && this.tapCondition > 0) {
                this.tapConditionAI_ = PRIVORAEntityFactory.create <DFCAIItem> (this.tapCondition);
            }
            return this.tapConditionAI_;
        }
    }

    private PRIVORABallerAICondition tapAICondition_;
    /// <summary>
    /// Builds the condition from the AI item once; stays null while no item exists.
    /// </summary>
    public PRIVORABallerAICondition tapAICondition {
        get {
            if (this.tapAICondition_ == null && this.tapConditionAI != null) {
                this.tapAICondition_ = this.tapConditionAI.createCondition();    
            }
            return this.tapAICondition_;
        }
    }
    private DFCAIItem triggerConditionAI_;

    [PRIVORATableCol]
    public int triggerCondition;
    /// <summary>
    /// Same two-step lazy load as the tap condition, keyed by triggerCondition.
    /// </summary>
    public DFCAIItem triggerConditionAI {
        get {
            if (this.triggerConditionAI_ == null && this.triggerCondition > 0) {
                this.triggerConditionAI_ = PRIVORAEntityFactory.create <DFCAIItem> (this.triggerCondition);
            }
            return this.triggerConditionAI_;
        }
    }
    private PRIVORABallerAICondition triggerAICondition_;
    public PRIVORABallerAICondition triggerAICondition {
        get {
            if (this.triggerAICondition_ == null && this.triggerConditionAI != null) {
                this.triggerAICondition_ = this.triggerConditionAI.createCondition();
            }
            return this.triggerAICondition_;
        }
    }

    private DFCBUFFWrapper[] buffs_;
    /// <summary>
    /// Fetches the buff rows whose skillId column equals this id and wraps each with its
    /// skillTarget, skillPr, this level and skillType; the array is built once.
    /// </summary>
    public DFCBUFFWrapper[] buffs {
        get {
            if (this.buffs_ == null) {
                PRIVORABuff[] blist = PRIVORAEntityFactory.createByNameAndId<PRIVORABuff> ("skillId", this.id);
                this.buffs_ = new DFCBUFFWrapper[blist.Length];
                for (int i = 0; i < blist.Length; i++) {
                    PRIVORABuff d = blist[i];
                    this.buffs_[i] = new DFCBUFFWrapper();
                    this.buffs_[i].buff = d;
                    this.buffs_[i].target = d.skillTarget;
                    this.buffs_[i].pr = d.skillPr;
                    this.buffs_[i].level = this.level;
                    this.buffs_[i].skillType = this.skillType;    
                }
            }
            return this.buffs_;
        }
    }

    [PRIVORATableCol]
    public int exAI1;
    [PRIVORATableCol]
    public int exAI2;
    [PRIVORATableCol]
    public int exAI3;
    private DFCAIItem[] exAIs_;
    /// <summary>
    /// Three slots read by column name, exAI1 to exAI3; a slot whose id is 0 or less stays null, so
    /// callers must check each entry.
    /// </summary>
    public DFCAIItem[] exAIs {
        get {
            if (this.exAIs_ == null) {
                this.exAIs_ = new DFCAIItem[3];
                for (int i = 0; i < this.exAIs_.Length; i++) {
                    int eid = getValue<int> ("exAI" + (i + 1));
                    if (eid > 0) {
                        this.exAIs_[i] = PRIVORAEntityFactory.create <DFCAIItem> (eid);        
                    }
                }
            }
            return this.exAIs_;
        }
    }
    [PRIVORATableCol]
    public int behavior1;
    [PRIVORATableCol]
    public float behavior1Weight;
    [PRIVORATableCol]
    public int behavior2;
    [PRIVORATableCol]
    public float behavior2Weight;
    [PRIVORATableCol]
    public int behavior3;
    [PRIVORATableCol]
    public float behavior3Weight;
    private PRIVORABehaviorWrapper[] behaviors_;
    /// <summary>
    /// Fills slot N from behaviorN and behaviorNWeight only when the behavior id is positive.
    /// </summary>
    protected PRIVORABehaviorWrapper[] behaviors {
        get {
            if (this.behaviors_ == null) {
                this.behaviors_ = new PRIVORABehaviorWrapper[3];
                for (int i = 0; i < this.behaviors_.Length; i++) {
                    int bid = getValue<int> ("behavior" + (i + 1));
                    if (bid > 0) {
                        this.behaviors_[i] = new PRIVORABehaviorWrapper();
                        this.behaviors_[i].behavior = PRIVORAEntityFactory.create <DFCAIItem> (bid);
                        this.behaviors_[i].weight = getValue<float> (string.Format("behavior{0}Weight", i + 1));
                    }
                }
            }
            return this.behaviors_;
        }
    }

    private PRIVORABehaviorWrapper currentExeBehavior_;
    /// <summary>
    /// Picks the filled slot with the strictly largest weight, so a tie keeps the earlier slot:
    /// weights 0.5, 0.8, 0.8 choose the second slot. With no filled slot it stays null and is
    /// retried on each read.
    /// </summary>
    public PRIVORABehaviorWrapper currentExeBehavior {
        get {
            if (this.currentExeBehavior_ == null) {
                PRIVORABehaviorWrapper[] behavs = this.behaviors;
                if (behavs != null) {
                    float lastWeight = float.MinValue;
                    for (int i = 0; i < behavs.Length; i++) {
                        PRIVORABehaviorWrapper bo = behavs[i];
                        if (bo != null && bo.weight > lastWeight) {
                            lastWeight = bo.weight;
                            this.currentExeBehavior_ = bo;
                        }
                    }
                }
            }
            return this.currentExeBehavior_;
        }
    }

    [PRIVORATableCol]
    public int show;
    [PRIVORATableCol]
    public int qualityId;
}

[Serializable]
public sealed class DFCBUFFWrapper : PRIVORAObj {
    public PRIVORABuff buff;
    public int target;
    public float pr;
    public float level;
    public float elapsedTime;
    public int skillType;

    public int index;

    /// <summary>
    /// float.MinValue marks the value as not yet computed.
    /// </summary>
    private float realValue_ = float.MinValue;
    /// <summary>
    /// Caps level − beginLevel at limitLevel, computes seed + factor × (that − 1) once, and negates
    /// the result when isMinus is set. Level 5, beginLevel 1, limitLevel 10, seed 2 and factor 0.5
    /// give 2 + 0.5 × 3 = 3.5.
    /// </summary>
    public float realValue {
        get {
            if (this.realValue_ == float.MinValue && this.realValue_ == float.MinValue) {
                float l = level - buff.beginLevel;
                if (l > buff.limitLevel) {
                    l = buff.limitLevel;
                }
                realValue_ = (buff.seed + buff.factor * (l - 1)) * (buff.isMinus ? -1 : 1);
            }
            return realValue_;
        }
    }

    /// <summary>
    /// Copies each field named by getFieldNames onto a new wrapper through getValue and setValue.
    /// </summary>
    public DFCBUFFWrapper clone() {
        DFCBUFFWrapper result = new DFCBUFFWrapper();
        foreach (var item in this.getFieldNames()) {
            result.setValue(item , this.getValue(item));
        }
        return result;
    }
}

[Serializable]
public sealed class PRIVORABehaviorWrapper {
    public DFCAIItem behavior;
    public float weight;
}
