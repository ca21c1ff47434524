/*
 * Second manager-selection step. The panel closes itself once needGuide(2504) returns true during
 * Update.
 */
using UnityEngine;

/// <summary>
/// 排兵布阵 - 选择经理
/// </summary>
public class GuideStepPalacementCaptionSet : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
        if (GM.current.playerClub.needGuide(2504))
        {
            UIExtend.CCClose(transform, true);

        }
    }
}
