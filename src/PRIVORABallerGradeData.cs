using System;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using IFix.Core;

#region 权重计数器
/// <summary>
/// 等级点
/// </summary>
[System.Serializable]
public class PRIVORAGradeObject
{
    /// <summary>
    /// 判定结果
    /// </summary>
    public float value;
    /// <summary>
    /// 权重
    /// </summary>
    [HideInInspector]
    public float weight;
    /// <summary>
    /// 标识信息(用于调试)
    /// </summary>
    public string tag;

    public override string ToString()
    {
        return string.Format("[{0:f2}, {1:f2}]", value, weight);
    }
}

/// <summary>
/// 等级计数器
/// </summary>
[System.Serializable]
public class PRIVORAGradeCounter
{
    /// <summary>
    /// 总和等级点列表
    /// </summary>
    [UnityEngine.SerializeField]
    private List<PRIVORAGradeObject> sumObjectList_ = new List<PRIVORAGradeObject>();
    /// <summary>
    /// 倍数等级点列表
    /// </summary>
    [UnityEngine.SerializeField]
    private List<PRIVORAGradeObject> ratioOjectList_ = new List<PRIVORAGradeObject>();

    /// <summary>
    /// 是否进行了添加等有效动作
    /// </summary>
    bool isAdd_;

    /// <summary>
    /// 根据两个输入值以及两个能力值随机产生第一个
    /// </summary>
    /// <param name="first"></param>
    /// <param name="second"></param>
    /// <param name="firstAbility"></param>
    /// <param name="secondAbility"></param>
    /// <returns></returns>
    [IFix.Core.IDTag(0)]
    public static bool randomFirstFactor(float first, float second, float firstAbility, float secondAbility)
    {
        // Chance that the first side wins, scaled by ability. Example: first=3, second=1,
        // abilities 2 and 2 give 0.75 * (4/2*0.5) = 0.75. A first side with higher ability pushes
        // the rate above the plain share, and a rate of 1 or more always wins. A secondAbility of
        // 0, or first+second of 0, divides by zero.
        float firstRate = first / (first + second);
        float abilityRate = (firstAbility + secondAbility) / secondAbility * 0.5f;
        float resultRate = firstRate * abilityRate;
        return UnityEngine.Random.Range(0f, 1f) < resultRate;
    }

    /// <summary>
    ///根据两个输入值随机产生第一个
    /// </summary>
    /// <param name="first"></param>
    /// <param name="second"></param>
    /// <returns></returns>
    [IFix.Core.IDTag(1)]
    public static bool randomFirstFactor(float first, float second)
    {
        // Plain share draw. Example: first=1, second=3 gives true about 25% of the time.
        float firstRate = first / (first + second);
        return UnityEngine.Random.Range(0f, 1f) < firstRate;
    }

    /// <summary>
    /// 添加总和得分
    /// </summary>
    /// <param name="factor"></param>
    /// <param name="weightNum"></param>
    [IFix.Core.IDTag(1)]
    public void addSum(float factor, float weightNum = 1f)
    {
        isAdd_ = true;
        sumObjectList_.Add(new PRIVORAGradeObject()
        {
            value= factor,
            weight = weightNum,
        });
    }

    /// <summary>
    /// 添加总和得分
    /// </summary>
    /// <param name="factor"></param>
    /// <param name="weightNum"></param>
    /// <param name="tag"></param>
    [IFix.Core.IDTag(0)]
    public void addSum(float factor, string tag, float weightNum = 1f)
    {
        isAdd_ = true;
        sumObjectList_.Add(new PRIVORAGradeObject()
        {
            value = factor,
            weight = weightNum,
            tag = tag,
        });
    }

    /// <summary>
    /// 添加倍数得分
    /// </summary>
    /// <param name="factor">判定结果</param>
    [IFix.Core.IDTag(1)]
    public void addRatio(float factor)
    {
        isAdd_ = true;
        ratioOjectList_.Add(new PRIVORAGradeObject()
        {
            value = factor,
        });
    }

    /// <summary>
    /// 添加倍数得分
    /// </summary>
    /// <param name="factor"></param>
    /// <param name="tag"></param>
    [IFix.Core.IDTag(0)]
    public void addRatio(float factor, string tag)
    {
        isAdd_ = true;
        ratioOjectList_.Add(new PRIVORAGradeObject()
        {
            value = factor,
            tag = tag,
            weight = float.NaN,
        });
    }

    /// <summary>
    /// 获取计算结果
    /// </summary>
    /// <returns></returns>
    public float result()
    {
        // With nothing added the result is 0, not the empty weighted sum.
        if (isAdd_ == false)
        {
            return 0;
        }

        // Sum entries are averaged by weight, then every ratio entry multiplies the total.
        // Example: (80, w1), (60, w3) and ratio 0.5 give (80*0.25 + 60*0.75) * 0.5 = 32.5. Ratio
        // weights, including NaN, are never read.
        float totalWeight = sumObjectList_.Sum(a=>a.weight);

        float resultTemp = 0;
        foreach (PRIVORAGradeObject gradeObject in sumObjectList_)
        {
            resultTemp += gradeObject.value * (gradeObject.weight / totalWeight);
        }

        foreach (PRIVORAGradeObject gradeObject in ratioOjectList_)
        {
            resultTemp = resultTemp * gradeObject.value;
        }

        return resultTemp;
    }

    /// <summary>
    /// 清理列表,开始下次计算
    /// </summary>
    public void clear()
    {
        // isAdd_ stays true after clear, so an empty counter that was used before returns 0 from
        // the sum step, not from the early exit.
        sumObjectList_.Clear();
        ratioOjectList_.Clear();
    }
}
#endregion

/// <summary>
/// 球员等级数据
/// </summary>
[System.Serializable]
public sealed class PRIVORABallerGradeData : PRIVORAEnity
{
    /// <summary>
    /// 等级最大值
    /// </summary>
    const float grade_max = 100f;
    /// <summary>
    /// 等级最小值
    /// </summary>
    const float grade_min = 0f;

    /// <summary>
    /// 射门等级
    /// </summary>
    public float shootGrade;

    /// <summary>
    /// 射门等级的帽顶
    /// </summary>
    public float shootStoreUpScore;

    /// <summary>
    /// 突破等级
    /// </summary>
    public float breakGrade;

    /// <summary>
    /// 控球等级
    /// </summary>
    public float holdGrade;

    /// <summary>
    /// 防守等级
    /// </summary>
    public float defenceGrade;
}
