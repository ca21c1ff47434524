/*
 * Auto-play guide panel. When needGuide(20203) returns true, it restores the game's time scale and
 * then closes itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 自动指引
/// </summary>
public class GuideStepPushAuto : GuideStepEvents
{

    void Awake()
    {

    }
    void Update()
    {
        if (GM.current.playerClub.needGuide(20203))
        {
        //打开自动后，取消游戏暂停

        CoreGameManager.current.resetTimeScale();

            UIExtend.CCClose(transform, true);

        }
    }

}
