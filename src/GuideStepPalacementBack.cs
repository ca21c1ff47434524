/*
 * Last lineup guide step, with id 2506. A click on the hand position sends backTapped to a
 * LineupBoard under the same parent. The panel closes once needGuide(2506) returns true.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

/// <summary>
/// 排兵布阵 - 最后的引导，点击完成回上级
/// </summary>
public class GuideStepPalacementBack : GuideStep
{

    protected override void Awake()
    {
        guideId = 2506;
        base.Awake();
    }
    
    protected override IEnumerator OnHandPosClick()
    {
        gameObject.transform.parent.GetComponentInChildren<LineupBoard>().SendMessage("backTapped");

        yield return new WaitForEndOfFrame();
    }

    void Update()
    {
        if (GM.current.playerClub.needGuide(2506))
        {
            UIExtend.CCClose(transform, true);

        }
    }
}
