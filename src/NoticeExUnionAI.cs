/*
 * Accepts every union request: receiveExUinon returns true without storing the group or waking
 * tick, and execute only waits one fixed step.
 */
using System.Collections;
using UnityEngine;

// 联盟指引Demo
public class NoticeExUnionAI : ExUnionAI
{
    public bool isCanExe;

    public NoticeExUnionAI()
    {
        ratio += 0.35122f;
    }

    public void exe()
    {
        isCanExe = true;
    }

    public override bool receiveExUinon(Baller receiver, UnionBallers ub)
    {
        return true;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        yield return new WaitForFixedUpdate();
    }

}
