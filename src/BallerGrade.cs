/*
 * Weighted grading helpers plus a serializable grade record. GradeCounter collects weighted "sum"
 * entries and multiplying "ratio" entries, and result() returns the weighted average of the sums
 * times every ratio. The static randomFirstFactor overloads draw a random bool weighted by two
 * values. BallerGradeData only stores grade fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using IFix.Core;

/// <summary> grade object </summary>
[Serializable] 
public class GradeObject {
    public float value;
    [HideInInspector]
    public float weight;
    public string tag;

    public override string ToString() {
        return string.Format("[{0:f2}, {1:f2}]", value, weight);
    }
}

/// <summary> grade counter </summary>
[Serializable]
public class GradeCounter {
    [SerializeField]
    private List<GradeObject> sumObjectList_ = new List<GradeObject>();
    [SerializeField]
    private List<GradeObject> ratioOjectList_ = new List<GradeObject>();
    private bool isAdd_;

    /// <summary> random first param </summary>
    [IDTag(0)]
    public static bool randomFirstFactor(float first, float second, float firstAbility, float secondAbility) {
        // s is first's share of the total and r scales it by the abilities; equal abilities give r
        // = 1. For example, first 3, second 1 and abilities 2 and 1 give s = 0.75, r = 1.5 and m =
        // 1.125, which is never beaten by a draw in 0..1, so the result is always true.
        var s = first / (first + second);
        var r = (firstAbility + secondAbility) / (secondAbility) * 0.5f;
        var m = s * r;
        return UnityEngine.Random.Range(0, 1f) < m;
    }

    /// <summary> random first param </summary>
    [IDTag(1)]
    public static bool randomFirstFactor(float first, float second) {
        // first 1 and second 3 give f = 0.25, roughly a one-in-four chance of true. A zero total
        // makes f NaN, and the comparison is then false.
        var f = first / (first + second);
        return UnityEngine.Random.Range(0, 1f) < f;
    }
    #region sum and ratio
    /// <summary> add sum </summary>
    [IDTag(1)]
    public void addSum(float factor, float weightNum = 1.0f) {
        isAdd_ = true;
        sumObjectList_.Add(new GradeObject { value = factor, weight = weightNum });
    }

    /// <summary> add sum for tag</summary>
    [IDTag(0)]
    public void addSum(float factor, string tag, float weightNum = 1.0f)
    {
        isAdd_ = true;
        sumObjectList_.Add(new GradeObject { value = factor, weight = weightNum, tag=tag });
    }

    /// <summary> add ratio </summary>
    [IDTag(1)]
    public void addRatio(float factor) {
        isAdd_ = true;
        ratioOjectList_.Add(new GradeObject { value = factor });
    }

    /// <summary> add ratio for tag </summary>
    [IDTag(0)]
    public void addRatio(float factor,string tag) {
        isAdd_ = true;
        // The NaN weight has no effect on result(), which reads only the value of ratio entries.
        ratioOjectList_.Add(new GradeObject { value = factor, tag=tag, weight=float.NaN });
    }
    #endregion
    /// <summary> result of grade </summary>
    public float result() {
        // With no add since construction the result is 0. clear() leaves the flag set, but empty
        // lists also produce 0.
        if (!isAdd_) {
            return 0;
        }

        // Sums (80, weight 1) and (60, weight 3) give a total weight of 4, so 80×0.25 + 60×0.75 =
        // 65; a ratio of 0.9 then makes 58.5. If every weight is 0, each term divides 0 by 0 and
        // the result is NaN.
        float sumWeightTotal = sumObjectList_.Sum(a => a.weight);
        float result = 0;
        foreach (var e in sumObjectList_) {
            result += e.value * (e.weight / sumWeightTotal);
        }
        foreach (var e in ratioOjectList_) {
            result *= e.value;
        }

        return result;
    }
    /// <summary> clear all value </summary>
    public void clear() {
        sumObjectList_.Clear();
        ratioOjectList_.Clear();
    }
}

[Serializable]
public sealed class BallerGradeData:CCEnity{
    public BallerGradeData():base(){}

    const float grade_max=100f; const float grade_min=0f;

#region 技术特长值 
    public float shootGrade;    /// < 带转修 + 射门特长
    public float shootStoreUpScore;     /// < 射击加成
    public float breakGrade;          /// < 突破特长
    public float holdGrade;             /// < 控球特长系数
    public float defenceGrade;          /// < 防守特长系数
#endregion
}
