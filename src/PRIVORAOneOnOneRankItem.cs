/*
 * Displays one club in the one-on-one ranking: border, name, level, win count, VIP level, win
 * rate, rank medal or number, stars and a self highlight. Clicking the icon, at most once per half
 * second, asks the server whether the club's visiting card is open. It then opens the share board
 * or shows a message. load must run before any click, since showInfo reads the stored
 * oneOnOneClub_.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAOneOnOneRankItem : PRIVORAMaskBehaviour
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
    protected Text ClubLevel;
    [SerializeField]
    protected Text ClubScore;
    [SerializeField]
    protected Text VipLevel;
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
    protected PRIVORAQualityStarSSSGroup starGroup_;
    [SerializeField]
    protected DFCQQBlueVipIcon qqBlueVipIcon_;
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_; 

    protected PRIVORAOneOnOneClub oneOnOneClub_;
    void Start()
    {
        IconBtn.onClick.AddListener(showEnemyInfoClick);
        // Starting at -0.5 lets the first click pass: at Time.time 0 the difference is exactly
        // 0.5, which is not below the limit.
        time_ = -0.5f;
    }
    public void load(PRIVORAOneOnOneClub clud, bool isself)
    {
        // All medal images are hidden first, because a reused row may still show the previous
        // rank's medal.
        for (int i = 0; i < Img.Length; i++)
        {
            Img[i].gameObject.SetActive(false);
        } 

        // The border is rebuilt from scratch under clubBorderTrans on each load.
        UIDFCExtend.PRIVORARemoveAllChildren(clubBorderTrans);
        DFCGM.current.PRIVORAPlayerClub.loadBorder(clud.clubId, clud.borderId, clud.badgeId, clubBorderTrans.transform, PRIVORAMatchType.None, true);

        oneOnOneClub_ = clud;
        ClubName.text = clud.clubName;
        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(clud.clubId);
        }
        ClubLevel.text = clud.clubLevel.ToString();
        ClubScore.text = clud.winCount.ToString();
        VipLevel.text = "vip" + clud.vipLevel.ToString();
        RankNumTxt.text = clud.rank.ToString();
        qqBlueVipIcon_.Show(clud.blueVipInfo);
        // winRate is shown as it is with a percent sign appended, so 57 becomes "57%".
        gold_.text = string.Format("{0}%", clud.winRate);
        // Ranks 1 to 3 show Img[rank-1] in place of the number, so Img needs at least three
        // entries. Any other rank, including 0 or a negative one, shows RankNumTxt.
        if (clud.rank > 0 && clud.rank < 4)
        {
            Img[clud.rank - 1].gameObject.SetActive(true);
            RankNumTxt.gameObject.SetActive(false);
        }
        else
        {
            RankNumTxt.gameObject.SetActive(true);
        }
        for (var i = 0; i < bgGroup_.Length; i++)
        {
            bgGroup_[i].SetActive(false);
        }
        // The own row uses bgGroup_[0] and every other row uses bgGroup_[1], so at least two
        // entries are needed. A row counts as the player's own when isself is set or when the
        // entry id matches the player's club id.
        if (isself || clud.id == DFCGM.current.PRIVORAPlayerClub.id)
        {
            bgGroup_[0].SetActive(true);
            ClubLevel.color = Color.black;
            ClubScore.color = Color.black;
            VipLevel.color = Color.black;
        }
        else
        {
            bgGroup_[1].SetActive(true);
            ClubLevel.color = Color.white;
            ClubScore.color = Color.white;
            VipLevel.color = Color.white;
        }
        // The star is matched on clubId against the player's club id.
        star_.SetActive(clud.clubId == DFCGM.current.PRIVORAPlayerClub.id);
         
        starGroup_.loadStars(clud.score, clud.star, 0);
    }
    private float time_;
    private void showEnemyInfoClick()
    {
        // Clicks less than 0.5 seconds after the last accepted one are ignored.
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
        var instance = new PRIVORAGetVisitingCardFalgWrapper();
        instance.visitedClubId = oneOnOneClub_.clubId;
        yield return StartCoroutine(instance.sync());
        if (instance.hasServerError)
        {
            yield break;
        }
        instance.syncToMemory();
        // The share board opens when the visit card flag is 0 or the club is the player's own. Any
        // other flag shows a short message for 1.5 seconds instead.
        if ( instance.visitCardFlag == 0  || DFCGM.current.PRIVORAPlayerClub.id == oneOnOneClub_.clubId)
        {
            CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/").onLoad(oneOnOneClub_.clubId, instance.visitCardFlag, instance.doubleFlag);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("对方未开启名片"), 1.5f);
        }
    }
}
