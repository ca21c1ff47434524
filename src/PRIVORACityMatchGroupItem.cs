/*
 * One slot on the city-match group board. It shows a club's name, its border and badge, optional
 * rank info and a star on the player's own club. Clicking the slot asks the server for the club's
 * visiting-card flag, then opens the share board or shows a message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACityMatchGroupItem : MonoBehaviour
{

    [SerializeField]
    protected Transform clubBorderTrans_;

    [SerializeField]
    protected GameObject bg_;

    // 名字.

    [SerializeField]
    protected Text name_;

    // 金星.

    [SerializeField]
    protected GameObject star_;

    [SerializeField]
    protected Button btnItem_;

    // 查看球员属性
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    private PRIVORACityMatchPlayerInfo privoRaCityMatchPlayerInfo_;

    private void Start()
    {
        btnItem_.onClick.AddListener(iconClick);
    }
    /// <summary>
    /// Clears the previous border before loading the new one, so a reused slot does not stack
    /// icons; the background is hidden once filled.
    /// </summary>
    public void LoadData(PRIVORACityMatchPlayerInfo privoRaCityMatchPlayerInfo)
    {

        privoRaCityMatchPlayerInfo_ = privoRaCityMatchPlayerInfo;

        name_.text = privoRaCityMatchPlayerInfo.clubName;

        star_.SetActive(privoRaCityMatchPlayerInfo.clubId == DFCGM.current.PRIVORAPlayerClub.id);

        if(oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(privoRaCityMatchPlayerInfo.clubId);
        }

        // 加载头像.
        UIDFCExtend.PRIVORARemoveAllChildren(clubBorderTrans_.transform);

        DFCGM.current.PRIVORAPlayerClub.loadBorder(privoRaCityMatchPlayerInfo.clubId, privoRaCityMatchPlayerInfo.borderId, privoRaCityMatchPlayerInfo.badgeId, clubBorderTrans_, PRIVORAMatchType.None, true, 1f, 1f);
        bg_.SetActive(false);
    }

    void iconClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Before LoadData has run, a click only plays the sound.
        if (privoRaCityMatchPlayerInfo_ != null)
        {
            StartCoroutine(showInfo());
        }
    }

    /// <summary>
    /// A positive mirrorClubId replaces clubId in both the request and the share board.
    /// </summary>
    private System.Collections.IEnumerator showInfo()
    {
        PRIVORAGetVisitingCardFalgWrapper sendmsg = new PRIVORAGetVisitingCardFalgWrapper();

        if(privoRaCityMatchPlayerInfo_.mirrorClubId > 0)
            sendmsg.visitedClubId = privoRaCityMatchPlayerInfo_.mirrorClubId;
        else
            sendmsg.visitedClubId = privoRaCityMatchPlayerInfo_.clubId;
        yield return StartCoroutine(sendmsg.sync());

        if (!sendmsg.hasServerError)
        {
            sendmsg.syncToMemory();
            // The board opens when visitCardFlag is 0 or the club is the player's own; otherwise a
            // message shows. A server error shows nothing.
            if(sendmsg.visitCardFlag == 0 || DFCGM.current.PRIVORAPlayerClub.id == privoRaCityMatchPlayerInfo_.clubId)
            {
                PRIVORAShareBoard res = CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/");
                if(privoRaCityMatchPlayerInfo_.mirrorClubId > 0)
                    res.onLoad(privoRaCityMatchPlayerInfo_.mirrorClubId, sendmsg.visitCardFlag, sendmsg.doubleFlag);
                else
                    res.onLoad(privoRaCityMatchPlayerInfo_.clubId, sendmsg.visitCardFlag, sendmsg.doubleFlag);
            }
            else
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("对方未开启名片"), 1.5f);
            }
        }

    }
}
