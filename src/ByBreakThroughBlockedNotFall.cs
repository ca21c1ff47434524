/*
 * Same flow as ByBreakThroughBlockedFall, with the ByBlockedNotFall param and clips assigned after
 * the base constructor runs.
 */
using UnityEngine;
/// <summary>
/// 逆向跑位反馈AI(上铲未摔倒状态)
/// </summary>
public class ByBreakThroughBlockedNotFall : ByBreakThroughBlockedFall
{
    public ByBreakThroughBlockedNotFall()
    {
        param = AnimatorParam.ByBlockedNotFall;
        ratio += 0.001f;
        L = "ByBlockedNotFallL";
        R = "ByBlockedNotFallR";
    }

}
