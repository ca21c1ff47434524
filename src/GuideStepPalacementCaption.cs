/*
 * Manager-selection step of the lineup guide. It closes itself on the first frame needGuide(2503)
 * returns true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 排兵布阵 - 选经理
/// </summary>
public class GuideStepPalacementCaption : MonoBehaviour
{
    void Start()
    {
    }


    void Update()
    {
        if (GM.current.playerClub.needGuide(2503))
        {
            UIExtend.CCClose(transform, true);

        }
    }
}
