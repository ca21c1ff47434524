/*
 * Fills one row of a city match ranking with a club's border, name, level, score, VIP level,
 * money, rank and stars, and opens that club's share board when its icon is tapped. load must run
 * before any tap, because the tap coroutine reads the club that load stored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PRIVORACityMatchRankItem : PRIVORAMaskBehaviour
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
    Text gold_;

    [SerializeField]
    protected GameObject[] bgGroup_;
    [SerializeField]
    protected PRIVORAQualityStarSSSGroup starGroup_;
    [SerializeField]
    protected DFCQQBlueVipIcon qqBlueVipIcon_;
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;
    /// <summary>
    /// Set by load and read by showInfo; it stays null until load has run.
    /// </summary>
    protected PRIVORACityMatchClub cityMatchClub_;

    void Start()
    {
        IconBtn.onClick.AddListener(showEnemyInfoClick);
        // Starting at -0.5 lets the first tap pass the 0.5 second throttle even at Time.time 0,
        // since 0 - (-0.5) = 0.5 is not below 0.5.
        time_ = -0.5f;

    }
    public void load(PRIVORACityMatchClub clud,bool isself)
    {
        // All medal images are hidden first, so a reused row keeps no medal from an earlier club.
        for (int i = 0; i < Img.Length; i++)
        {
            Img[i].gameObject.SetActive(false);
        }
        clubBorderTrans.PRIVORARemoveAllChildren();
        DFCGM.current.PRIVORAPlayerClub.loadBorder(clud.clubId, clud.borderId, clud.badgeId, clubBorderTrans.transform, PRIVORAMatchType.None, true, 1f, 1f);
        cityMatchClub_ = clud;
        this.ClubName.text = clud.clubName;
        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(clud.clubId);
        }
        this.ClubLevel.text = clud.clubLevel.ToString();
        this.ClubScore.text = clud.cityMatchScore.ToString();
        this.VipLevel.text = "vip" + clud.vipLevel.ToString();
        this.RankNumTxt.text = clud.rank.ToString();
        qqBlueVipIcon_.Show(clud.blueVipInfo);
        gold_.text = clud.cityMatchMoney.ToString();

        // Ranks 1 to 3 show medal Img[rank-1] in place of the number, so Img needs at least three
        // entries; a rank of 0, a negative rank or a rank of 4 and above shows the number text.
        if (clud.rank>0 && clud.rank<4)
        {
            Img[clud.rank-1].gameObject.SetActive(true);
            this.RankNumTxt.gameObject.SetActive(false);
        }
        else
        {
            this.RankNumTxt.gameObject.SetActive(true);
        }
        for (int i = 0; i < bgGroup_.Length; i++)
        {
            bgGroup_[i].SetActive(false);
        }

        // The own-club row uses bgGroup_[0] with black text, and any other row uses bgGroup_[1]
        // with white text, so bgGroup_ needs at least two entries.
        if (isself ||clud.id == DFCGM.current.PRIVORAPlayerClub.id)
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
        // The star compares clubId with the player's club id, while the background choice above
        // compares id.
        star_.SetActive(clud.clubId == DFCGM.current.PRIVORAPlayerClub.id);
        starGroup_.loadStars(clud.score, clud.star,0);
    }
    void showEnemyInfoClick()
    {
        // Taps closer than 0.5 seconds apart are dropped: after a tap at 2.0, one at 2.3 gives 0.3
        // and is ignored, and one at 2.6 passes.
        if(Time.time - time_ < 0.5f)
        {
            return;
        }
        time_ = Time.time;
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(showInfo());
    }

    IEnumerator showInfo()
    {
        PRIVORAGetVisitingCardFalgWrapper guildPairingWrapper = new PRIVORAGetVisitingCardFalgWrapper();
        guildPairingWrapper.visitedClubId = cityMatchClub_.clubId;
        yield return StartCoroutine(guildPairingWrapper.sync());
        if (guildPairingWrapper.hasServerError)
        {
            yield break;
        }
        guildPairingWrapper.syncToMemory();
        bool showFlag = guildPairingWrapper.visitCardFlag == 1 ? true : false;
        // The player's own club opens the board whatever its flag; any other club needs flag 1, or
        // it gets a localized notice for 1.5 seconds.
        if(showFlag || DFCGM.current.PRIVORAPlayerClub.id == cityMatchClub_.clubId)
        {
            CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/").onLoad(cityMatchClub_.clubId,guildPairingWrapper.visitCardFlag,guildPairingWrapper.doubleFlag);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("对方未开启名片"), 1.5f);
        }
       
    }


    private float time_;
}
