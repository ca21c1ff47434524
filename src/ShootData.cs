/*
 * Serializable state of one shot: save type, ball velocity, two animator parameters, a side flag,
 * the last shooter and the shot point.
 */
using UnityEngine;
using System;

[Serializable]
public class ShootData : CCEnity{
    public SaveType saveType;
    public Vector3 footballVelecity;
    public AnimatorParam param;
    public AnimatorParam speedParam;
    public bool isParamLeft;
    public Baller lastShootBaller;
    public Vector3 shootPoint;
    /// <summary>
    /// The reset values are not all type defaults: isParamLeft becomes true and both animator
    /// parameters become FarSaveBallTopMiss.
    /// </summary>
    public void clear() {
        saveType = SaveType.UnSave;
        footballVelecity = Vector3.zero;
        param = AnimatorParam.FarSaveBallTopMiss;
        speedParam = AnimatorParam.FarSaveBallTopMiss;
        isParamLeft = true;
        lastShootBaller = null;
        shootPoint = Vector3.zero;
    }
}
