/*
 * Per-shot state for the goalkeeper: save type, ball velocity, two animator parameters, the last
 * shooter and the shot point.
 */
using System;
using UnityEngine;

[Serializable]
public class PRIVORAShootData : PRIVORAEnity
{
    public PRIVORASaveType saveType;
    /// <summary>
    /// 足球恒定速率（只给门将使用）
    /// </summary>
    public Vector3 footballVelecity;
    /// <summary>
    /// 第一个阶段
    /// </summary>
    public PRIVORAAnimatorParam param;
    /// <summary>
    /// 第二个阶段，只有在favorSave不为0的时候才会有值
    /// </summary>
    public PRIVORAAnimatorParam speedParam;


    /// <summary>
    /// param是否是向左变化（只给门将使用）
    /// </summary>
    public bool isParamLeft;
    /// <summary>
    /// 最近一个射门者（只给门将使用）
    /// </summary>
    public PRIVORABaller lastShootBaller;
    /// <summary>
    /// 射门点（只给门将使用）
    /// </summary>
    public Vector3 shootPoint;

    /// <summary>
    /// Returns every field to a neutral state: unsaved, zero vectors, no shooter, both animator
    /// parameters set to FarSaveBallTopMiss and the left flag true, ready for the next shot.
    /// </summary>
    public void clear()
    {
        saveType = PRIVORASaveType.UnSave;
        footballVelecity = Vector3.zero;
        param = PRIVORAAnimatorParam.FarSaveBallTopMiss;
        speedParam = PRIVORAAnimatorParam.FarSaveBallTopMiss;
        isParamLeft = true;
        lastShootBaller = null;
        shootPoint = Vector3.zero;
    }
}
