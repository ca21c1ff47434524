/*
 * Renders one row of a one-on-one ranking from a PRIVORAOneOnOneClub and opens that club's
 * visiting card when its icon is tapped. load must run before a tap, because showInfo reads the
 * club that load stores. A tap is debounced, then a coroutine asks the server for the club's card
 * flags and shows either the share board or a notice.
 */
using System.Collections;
using IFix;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAOneOnOneSmallRankItem : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text RankNumTxt;
    [SerializeField]
    protected Transform clubBorderTrans;
    [SerializeField]
    protected GameObject clubBorder;
    [SerializeField]
    protected Text ClubName;
    [SerializeField]
    protected Text ClubScore;
    [SerializeField]
    protected Button IconBtn;
    [SerializeField]
    protected Image[] Img;

    [SerializeField]
    protected GameObject star_;
    [SerializeField]
    private Text gold_;
    [SerializeField]
    protected GameObject[] bgGroup_;
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    protected PRIVORAOneOnOneClub oneOnOneClub_;

    void Start()
    {
        IconBtn.onClick.AddListener(showEnemyInfoClick);
        // Starting at -0.5 lets the first tap pass the 0.5 second check. For example, at Time.time
        // 0 the gap is 0.5, which is not less than 0.5.
        time_ = -0.5f;
    }

    public void load(PRIVORAOneOnOneClub clud, bool isself)
    {
        // Every rank image is hidden first so that a reloaded row keeps no medal from its previous
        // club.
        for (int i = 0; i < Img.Length; i++)
        {
            Img[i].gameObject.SetActive(false);
        }

        // Old border children are removed before the new border is loaded into the same transform.
        UIDFCExtend.PRIVORARemoveAllChildren(clubBorderTrans);
        DFCGM.current.PRIVORAPlayerClub.loadBorder(clud.clubId, clud.borderId, clud.badgeId, clubBorderTrans.transform, PRIVORAMatchType.None, true);

        oneOnOneClub_ = clud;
        ClubName.text = clud.clubName;
        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(clud.clubId);
        }
        ClubScore.text = clud.winCount.ToString();
        RankNumTxt.text = clud.rank.ToString();
        gold_.text = string.Format("{0}%", clud.winRate);

        // Ranks 1 to 3 show an image instead of the number, picked as Img[rank - 1]. For example,
        // rank 2 lights Img[1] and rank 7 shows the text.
        if (clud.rank > 0 && clud.rank < 4)
        {
            Img[clud.rank - 1].gameObject.SetActive(true);
            RankNumTxt.gameObject.SetActive(false);
        }
        else
        {
            RankNumTxt.gameObject.SetActive(true);
        }

        for (int i = 0; i < bgGroup_.Length; i++)
        {
            bgGroup_[i].SetActive(false);
        }

        // bgGroup_[0] marks the player's own row and bgGroup_[1] marks every other row. Both are
        // switched off first, so exactly one is visible.
        if (isself || clud.id == DFCGM.current.PRIVORAPlayerClub.id)
        {
            bgGroup_[0].SetActive(true);
        }
        else
        {
            bgGroup_[1].SetActive(true);
        }

        star_.SetActive(clud.clubId == DFCGM.current.PRIVORAPlayerClub.id);
    }

    private float time_;
    void showEnemyInfoClick()
    {
        // Taps that come less than 0.5 seconds after the last accepted tap are ignored. Only
        // accepted taps reset time_.
        if (Time.time - time_ < 0.5f)
        {
            return;
        }

        time_ = Time.time;
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(showInfo());
    }

    private IEnumerator showInfo()
    {
        var request = new PRIVORAGetVisitingCardFalgWrapper();
        request.visitedClubId = this.oneOnOneClub_.clubId;
        yield return StartCoroutine(request.sync());
        // On a server error the coroutine ends without showing anything.
        if (request.hasServerError)
        {
            yield break;
        }
        request.syncToMemory();
        // The share board opens when the card flag is 0 or the club is the player's own. Otherwise
        // a localized notice shows for 1.5 seconds.
        if (request.visitCardFlag == 0 || DFCGM.current.PRIVORAPlayerClub.id == oneOnOneClub_.clubId)
        {
            CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/").onLoad(this.oneOnOneClub_.clubId, request.visitCardFlag, request.doubleFlag);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("对方未开启名片"), 1.5f);
        }
    }
}
