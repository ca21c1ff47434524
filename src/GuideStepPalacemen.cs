/*
 * Lineup guide panel that closes itself on the first frame needGuide(2502) returns true.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 排兵布阵总教学
/// </summary>
public class GuideStepPalacemen : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
        if (GM.current.playerClub.needGuide(2502))
        {
            UIExtend.CCClose(transform, true);

        }
    }
}
