/*
 * Same flow as ByBreakThroughTacklingFall, with the ByTacklingNotFall param and BlockedNotTack
 * clips assigned after the base constructor.
 */
using UnityEngine;
/// <summary>
/// 逆向跑位拦截(一般上铲)反馈AI(未摔倒状态)
/// </summary>
public class ByBreakThroughTacklingNotFall : ByBreakThroughTacklingFall
{
    public ByBreakThroughTacklingNotFall()
    {
        param = AnimatorParam.ByTacklingNotFall;
        ratio += 0.001f;
        L = "BlockedNotTackL";
        R = "BlockedNotTackR";
    }

}
