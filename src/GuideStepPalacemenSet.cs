/*
 * Position-select step of the lineup guide. It closes itself on the first frame needGuide(2505)
 * returns true.
 */
using UnityEngine;

/// <summary>
/// 排兵布阵 - 选定位
/// </summary>
public class GuideStepPalacemenSet : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
        if (GM.current.playerClub.needGuide(2505))
        {
            UIExtend.CCClose(transform, true);

        }
    }
}
