/*
 * Failed-shot guide step 20302. Start loads its data. A click on the hand position marks the guide
 * closed, restores the time scale and closes the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

/// <summary>
/// 射门失败 - 重新来过 - 回武馆
/// </summary>
public class GuideStepShootingFailed : GuideMatch
{

    void Start()
    {
        changeDressing();

        loadData(new int[]{ 20302});
    }

    /// <summary>
    /// 进入页面
    /// </summary>

    protected override IEnumerator OnHandPosClick()
    {
        GM.current.playerClub.closeGuide(20302);

        CoreGameManager.current.resetTimeScale();

        UIExtend.CCClose(transform, true);

        yield return new WaitForEndOfFrame();
    }
}
