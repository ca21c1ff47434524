/*
 * Shows one qualifying-rank row for a club. load draws the border, names, level, score, VIP and
 * rank, and builds reward items. It then picks the own-club or other-club background and the star.
 * The club it was given is kept, so that a tap on the icon can ask the server for the
 * visiting-card flag. Depending on that flag, the tap either opens the share board or shows a
 * message.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PRIVORARankQualifInfo : PRIVORAMaskBehaviour
{
    [SerializeField] protected Text RankNumTxt;

    [SerializeField] protected Transform clubBorderTrans;
    [SerializeField] protected GameObject clubBorder;
    [SerializeField] protected Text ClubName;
    [SerializeField] protected Text ClubLevel;

    [SerializeField] protected Text ClubScore;

    [SerializeField] protected Text VipLevel;
    [SerializeField] protected Button IconBtn;
    [SerializeField] protected Image[] Img; //0-2为rank3个

    [SerializeField] protected GameObject star_;

    [SerializeField] private RectTransform conter_;

    [SerializeField] protected GameObject[] bgGroup_;

    [SerializeField] protected PRIVORAQualityStarSSSGroup starGroup_;

    [SerializeField] protected DFCQQBlueVipIcon qqBlueVipIcon_;

    [SerializeField] protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    protected PRIVORAQualifyingClub qualifyClubClub_;

    /// <summary>
    /// Time of the last accepted icon tap, used by showEnemyInfoClick to drop taps less than 0.5 s
    /// apart.
    /// </summary>
    float time_;
    // Use this for initialization
    void Start()
    {
        this.IconBtn.onClick.AddListener(this.showEnemyInfoClick);
        // The start value lets the first tap pass even at Time.time 0, because 0 - (-0.5) = 0.5,
        // which is not below 0.5.
        time_ = -0.5f;
    }

    public void load( PRIVORAQualifyingClub clud, bool isself )
    {
        // All rank images are hidden first, so a reused row never keeps the image from its
        // previous club.
        for ( var i = 0; i < Img.Length; i++ )
        {
            Img[i].gameObject.SetActive( false );
        }

        UIDFCExtend.PRIVORARemoveAllChildren( clubBorderTrans );
        DFCGM.current.PRIVORAPlayerClub.loadBorder( clud.clubId, clud.borderId, clud.badgeId, clubBorderTrans.transform, PRIVORAMatchType.None, true );

        // showInfo reads the club id from here, so load must run before the icon is tapped.
        qualifyClubClub_ = clud;

        ClubName.text = clud.clubName;

        if ( oneOnOneRankInfo_ != null )
        {
            oneOnOneRankInfo_.LoadRankData(clud.clubId);
        }
        
        ClubLevel.text = clud.clubLevel.ToString();
        ClubScore.text = clud.score.ToString();
        VipLevel.text = "vip" + clud.vipLevel.ToString();

        RankNumTxt.text = clud.rank.ToString();

        qqBlueVipIcon_.Show(clud.blueVipInfo);

        // Reward items are only rebuilt while the container is active; an inactive container keeps
        // its old children.
        if ( this.conter_.gameObject.activeSelf == true )
        {
            UIDFCExtend.PRIVORARemoveAllChildren( conter_ );
            PRIVORAItemGroup itemGroup = null;


            // A rankReward of zero or below creates no group, so no items are added.
            if ( clud.rankReward > 0 )
            {
                itemGroup = PRIVORAEntityFactory.create<PRIVORAItemGroup>( clud.rankReward );
            }


            if ( itemGroup != null && itemGroup.groupItems != null )
            {
                var groupItemsLength = itemGroup.groupItems.Length;
                for ( var i = 0; i < groupItemsLength; i++ )
                {
                    CMM.current.ui.show<PRIVORARechargeItem>( "Prefabs/UI/Active/", conter_ ).loadData( itemGroup.groupItems[i] );
                }
            }
        }

        // Ranks 1 to 3 use Img[0] to Img[2] in place of the number; for example, rank 2 shows
        // Img[1]. Any other rank, including 0, shows the number text.
        if ( clud.rank > 0 && clud.rank < 4 )
        {
            Img[clud.rank - 1].gameObject.SetActive( true );
            RankNumTxt.gameObject.SetActive( false );
        }
        else
        {
            RankNumTxt.gameObject.SetActive( true );
        }

        for (var i = 0; i < bgGroup_.Length; i++)
        {
            bgGroup_[i].SetActive(false);
        }
        // A row counts as the player's own when isself is set or the row's id matches the player
        // club id. Own rows get bgGroup_[0] with black text; all other rows get bgGroup_[1] with
        // white text.
        if ( isself || clud.id == DFCGM.current.PRIVORAPlayerClub.id )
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


        // The star checks clubId against the player club id, while the background check above uses
        // id.
        star_.SetActive( clud.clubId == DFCGM.current.PRIVORAPlayerClub.id );
        starGroup_.loadStars( clud.score, clud.star);
    }

    void showEnemyInfoClick()
    {
        // Taps that come within 0.5 s of the last accepted one are ignored.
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
        var ie = new PRIVORAGetVisitingCardFalgWrapper();
        ie.visitedClubId = qualifyClubClub_.clubId;
        yield return StartCoroutine(ie.sync());
        // On a server error nothing opens and no message is shown.
        if (ie.hasServerError)
            yield break;
        ie.syncToMemory();
        // The share board opens when the flag is 0 or the row is the player's own club; otherwise
        // a message is shown for 1.5 s.
        if (ie.visitCardFlag == 0 || DFCGM.current.PRIVORAPlayerClub.id == qualifyClubClub_.clubId)
            CMM.current.ui
                .showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/")
                .onLoad(qualifyClubClub_.clubId, ie.visitCardFlag, ie.doubleFlag);
        else
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("对方未开启名片"), 1.5f);
    }
}
