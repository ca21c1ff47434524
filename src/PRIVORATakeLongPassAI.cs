/*
 * A long-pass receive that reuses TakePassAI with its own animator parameter and ratio offset.
 */
using UnityEngine;

/// <summary>
///  长传接球
/// </summary>
public class PRIVORATakeLongPassAI : PRIVORATakePassAI
{
    public PRIVORATakeLongPassAI()
    {
        this.ratio += 0.002f;
        this.param = PRIVORAAnimatorParam.TakeLongPass;
    }
}
