/*
 * Handles the in-match lineup button. After the beginner-guide checks, it opens the lineup board,
 * either from the object pool when caching is on or as a newly shown UI panel, and then closes the
 * match camera and background. play restores the global time scale and shows the pause button
 * unless a goal celebration is under way.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 比赛中按下阵容按钮后要做的事
/// </summary>
public class PRIVORAChangeLineup : PRIVORAButtonClickBehaviour
{
    /// <summary>
    /// 暂存的比赛速度
    /// </summary>
    private float currentSpeedFactor_;

    //是否打开暂停界面
    [SerializeField]
    protected GameObject PauseGameButton_;

    [SerializeField] private GameObject guide_fx; 
    
    private void OnEnable()
    {

    }
    /// <summary>
    /// In golden-award matches the button is moved 8 units down before base setup runs, and the
    /// guide effect always starts hidden.
    /// </summary>
    protected override void Awake() 
    {
        if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GoldenAwards)//点球大战
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 8, transform.localPosition.z);
        }
        base.Awake();
        guide_fx.SetActive(false);
    }

    protected override IEnumerator SyncClick()
    {
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(904))
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("新手引导后开放"), 1.5f);
            yield break;
        }

        // Battle mode is the default. FetterGuide matches open the board only while guide 10404 is
        // passed and 10405 is not; in that case 10405 is closed and the board opens in FetterGuide
        // mode. Any other guide state is refused with the same message.
        PRIVORALineupMatchType m_type = PRIVORALineupMatchType.Battle;
        if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide) {
            if (!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10404)) {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("新手引导后开放"), 1.5f);
                yield break;
            }
            if (!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10405)) {
                DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10405);
                m_type = PRIVORALineupMatchType.FetterGuide;
            } else {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("新手引导后开放"), 1.5f);
                yield break;
            }
        }

        DFCGM.current.PRIVORAPlayerClub.isMatchOpenLineupBoard = true;

        // A pooled board needs loadData followed by OnInit, while the non-cached path only loads
        // data into the panel returned by show.
        if (DFCGM.current.PRIVORAPlayerClub.isCacheLineupBoard) {
            PRIVORALineupBoard lb = DFCGM.current.DFCobjectPool.pop<PRIVORALineupBoard>("Prefabs/UI/Lineup/", CMM.current.ui.transform, null);
            lb.loadData(DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards, m_type);
            lb.OnInit();
        } else {
            CMM.current.ui.show<PRIVORALineupBoard>("Prefabs/UI/Lineup/").loadData(DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards, m_type);
        }
        PRIVORACoreGameManager.current.switchCameras.closeCameraNow();
        PRIVORACoreGameManager.current.closeBackGround();
    }

    public void play()
    {
        PRIVORACoreGameManager.current.setTimeScale(DFCGM.current.TIME_SCALE);

        // The pause button is not shown while the match is in the Celebrate state.
        if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Celebrate)
        {
            PauseGameButton_.gameObject.SetActive(true);
        }
    }
}
