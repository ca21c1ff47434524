/*
 * Reuses TakePassAI with a slightly larger ratio and TakeLongPass animation parameters.
 */
using UnityEngine;
/// <summary>
/// 远距离大力传球
/// </summary>
public class TakeLongPassAI : TakePassAI
{
    public TakeLongPassAI():base()
    {
        ratio += 0.002f;
        param = AnimatorParam.TakeLongPass;
    }
}
