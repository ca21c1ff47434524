/*
 * Holds one card skill's table row and lazily turns its id columns into runtime objects. Condition
 * ids become AIItem entities and then BallerAICondition objects, each built once on first read.
 * The Buff rows whose skillId column equals this skill's id are wrapped in BUFFWrapper objects
 * carrying the buff's target, chance and this skill's level. The exAI and behavior columns are
 * read by name through getValue, so those field names must match the strings built there;
 * currentExeBehavior then keeps the behavior with the highest weight. Built caches are kept, so
 * later changes to level or the id columns are not seen.
 */
using System;
using UnityEngine;
/// <summary>
/// 卡牌技能数据
/// </summary>
[Serializable]
public class CardSkill : BaseTipData
{

    /// <summary>
    /// Not a table column; its value at the first buffs read is copied into every BUFFWrapper.
    /// </summary>
    public int level;

    [CCTableCol]
    public int resId;
    /// <summary>
    /// 特效表
    /// </summary>
    [CCTableCol]
    public string fxId;
    [CCTableCol]
    public string soundEffectId;
    /// <summary>
    /// 特效挂载位置，0挂载到自己脚部，1挂载到对方脚部
    /// </summary>
    [CCTableCol]
    public int fxPosition;

    /// <summary>
    /// CD额时间,单位ms
    /// </summary>
    [CCTableCol]
    public float cdTime;
    /// <summary>
    /// 技能类型，
    ///     1 对抗技能
    ///     2 临场技能
    ///     3 临场强化技能
    ///     4 体能技能
    ///     5 资讯技能
    /// </summary>
    [CCTableCol]
    public int skillType;
    /// <summary>
    /// 单次消耗技能点数,有值表示为主动技能
    /// </summary>
    [CCTableCol]
    public int consumePoint;
    /// <summary>
    /// 点击条件判定AI
    /// </summary>
    [CCTableCol]
    public int tapCondition;
    private AIItem tapConditionAI_;
    private BallerAICondition tapAICondition_;
    /// <summary>
    /// 触发条件自动释放表
    /// </summary>
    [CCTableCol]
    public int triggerCondition;
    private AIItem triggerConditionAI_;
    private BallerAICondition triggerAICondition_;

    /// <summary>
    /// Filled on the first buffs read; being serialized, a value that comes back non-null skips the
    /// rebuild.
    /// </summary>
    [SerializeField]
    private BUFFWrapper[] buffs_;

    /// <summary>
    /// 增加冲脚我方控球几率
    /// </summary>
    [CCTableCol]
    public int exAI1;

    /// <summary>
    /// 减少冲脚我方控球几率
    /// </summary>
    [CCTableCol]
    public int exAI2;

    [CCTableCol]
    public int exAI3;

    [SerializeField]
    private AIItem[] exAIs_;

    [CCTableCol]
    public int behavior1;
    [CCTableCol]
    public float behavior1Weight;
    [CCTableCol]
    public int behavior2;
    [CCTableCol]
    public float behavior2Weight;
    [CCTableCol]
    public int behavior3;
    [CCTableCol]
    public float behavior3Weight;

    [SerializeField]
    private BehaviorWrapper[] behaviors_;
    /// <summary>
    /// Not serialized; chosen once by currentExeBehavior and then kept.
    /// </summary>
    private BehaviorWrapper currentExeBehavior_;

    /// <summary>
    /// Builds the AIItem only when tapCondition is positive; zero or less leaves it null, and
    /// tapAICondition is then null too.
    /// </summary>
    private AIItem tapConditionAI
    {
        get
        {
            if (tapCondition > 0 &&
                tapConditionAI_ == null)
            {
                tapConditionAI_ = CCEntityFactory.create<AIItem>(tapCondition);
            }
            return tapConditionAI_;
        }
    }
    public BallerAICondition tapAICondition
    {
        get
        {
            // createCondition runs once; while no AIItem exists this stays null and the check
            // repeats on each read.
            if (tapAICondition_ == null &&
                tapConditionAI != null)
            {
                tapAICondition_ = tapConditionAI.createCondition();
            }
            return tapAICondition_;
        }
    }
    public AIItem triggerConditionAI
    {
        get
        {
            if (triggerCondition > 0 &&
                triggerConditionAI_ == null)
            {
                triggerConditionAI_ = CCEntityFactory.create<AIItem>(triggerCondition);
            }
            return triggerConditionAI_;
        }
    }
    public BallerAICondition triggerAICondition
    {
        get
        {
            if (triggerAICondition_ == null &&
                triggerConditionAI != null)
            {
                triggerAICondition_ = triggerConditionAI.createCondition();
            }
            return triggerAICondition_;
        }
    }


    public BUFFWrapper[] buffs
    {
        get
        {
            if (buffs_ == null)
            {
                var buffs = CCEntityFactory.createByNameAndId<Buff>("skillId", id);
                buffs_ = new BUFFWrapper[buffs.Length];
                for (int i = 0; i < buffs.Length; i++)
                {
                    Buff buff = buffs[i];
                    buffs_[i] = new BUFFWrapper();
                    buffs_[i].buff = buff;
                    // Target and chance come from the buff row's skill columns, while level is
                    // this skill's level at the moment of the first read.
                    buffs_[i].target = buff.skillTarget;
                    buffs_[i].pr = buff.skillPr;
                    buffs_[i].level = level;
                }
            }
            return buffs_;
        }
    }
    public AIItem[] exAIs
    {
        get
        {
            if (exAIs_ == null)
            {
                // Slot i reads column exAI(i+1), e.g. i = 0 reads exAI1; a value of 0 or less
                // leaves that slot null, so callers must skip nulls.
                exAIs_ = new AIItem[3];
                for (int i = 0; i < exAIs_.Length; i++)
                {
                    int exAIi = getValue<int>("exAI" + (i + 1));
                    if (exAIi > 0)
                    {
                        exAIs_[i] = CCEntityFactory.create<AIItem>(exAIi);
                    }
                }
            }
            return exAIs_;
        }
    }
    protected BehaviorWrapper[] behaviors
    {
        get
        {
            if (behaviors_ == null)
            {
                // Same pattern as exAIs: slot i reads behavior(i+1) and its matching Weight
                // column; ids of 0 or less leave null slots.
                behaviors_ = new BehaviorWrapper[3];
                for (int i = 0; i < behaviors_.Length; i++)
                {
                    int behavioryi = getValue<int>("behavior" + (i + 1));
                    if (behavioryi > 0)
                    {
                        behaviors_[i] = new BehaviorWrapper();
                        behaviors_[i].behavior = CCEntityFactory.create<AIItem>(behavioryi);
                        behaviors_[i].weight = getValue<float>(string.Format("behavior{0}Weight", i + 1));
                    }
                }
            }
            return behaviors_;
        }
    }
    public BehaviorWrapper currentExeBehavior
    {
        get
        {
            // If every slot is null the field stays null and the scan repeats on each read.
            if (currentExeBehavior_ == null)
            {
                var behaviors = this.behaviors;
                if (behaviors != null)
                {
                    // Starting at float.MinValue lets negative weights win too; the strict > keeps
                    // the earlier slot on ties, e.g. weights 2, 5, 5 pick slot 1.
                    float maxRate = float.MinValue;
                    for (int i = 0; i < behaviors.Length; i++)
                    {
                        var behaviorWrapper = behaviors[i];
                        if (behaviorWrapper != null &&
                            behaviorWrapper.weight > maxRate)
                        {
                            maxRate = behaviorWrapper.weight;
                            currentExeBehavior_ = behaviorWrapper;
                        }
                    }
                }
            }
            return currentExeBehavior_;
        }
    }

}
