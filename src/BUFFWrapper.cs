using System;
using UnityEngine;

/// <summary>
/// One buff applied at a given skill level, together with its target, probability and runtime
/// progress.
/// </summary>
[Serializable]
public sealed class BUFFWrapper : CCObj
{
    public Buff buff;
    public int target;
    public float pr;
    public float level;
    /// <summary>
    /// 当前持续时间
    /// </summary>
    public float elapsedTime;
    /// <summary>
    /// 当前执行的索引
    /// </summary>
    public int index;
    /// <summary>
    /// float.MinValue marks a value not yet computed, so a result equal to it would be computed
    /// again.
    /// </summary>
    private float realValue_ = float.MinValue;
    public float realValue {
        get {
            if (realValue_ == float.MinValue)
            {
                if (realValue_ == float.MinValue)
                {
                    // Example: level 5, beginLevel 1, limitLevel 10, seed 2, factor 0.5 gives real
                    // = 4 and a value of 2 + 0.5*3 = 3.5, which is negated when isMinus is set.
                    float real = level - buff.beginLevel;
                    if (real > buff.limitLevel)
                    {
                        real = buff.limitLevel;
                    }
                    realValue_ = (buff.seed + buff.factor * (real - 1)) * (buff.isMinus ? -1 : 1);
                }
            }
            return realValue_;
        }
    }

    /// <summary>
    /// 表参数: the value the buff table gives this buff (the timed tactics set it).
    /// </summary>
    public int tableParam0;

    // The baller the buff is on (attachOwner), so it can be taken off again.
    private Baller owner_;

    /// <summary>
    /// A wrapper of the buff with this id at level 1, always applying, aimed at targetType. The
    /// caster is the baller it is made for.
    /// </summary>
    public static BUFFWrapper Allocate(int buffId, BUFFTARGETTYPE targetType, Baller caster)
    {
        BUFFWrapper wrapper = new BUFFWrapper();
        wrapper.buff = CCEntityFactory.create<Buff>(buffId);
        wrapper.target = (int)targetType;
        wrapper.pr = 100f;
        wrapper.level = 1f;
        return wrapper;
    }

    /// <summary>
    /// Puts the buff on the baller (Baller.addBuff).
    /// </summary>
    public void attachOwner(Baller owner)
    {
        owner_ = owner;
        owner.addBuff(this);
    }

    /// <summary>
    /// Takes the buff off the baller it was put on, undoing its stat change.
    /// </summary>
    public void removeFromOwner()
    {
        if (owner_ != null)
        {
            owner_.removeBuff(this);
            owner_ = null;
        }
    }

    /// <summary>
    /// Copies every field reported by getFieldNames into a new wrapper.
    /// </summary>
    public BUFFWrapper clone()
    {
        BUFFWrapper bw = new BUFFWrapper();
        foreach (string name in getFieldNames())
        {
            bw.setValue(name, getValue(name));
        }
        return bw;
    
    }
}
