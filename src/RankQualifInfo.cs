/*
 * Fills one qualifying ranking row from a QualifyingClub: name, highest value, rank, and a border
 * with its badge and world rank. For ranks 1 to 3 the rank number is replaced by a medal image.
 * Taps are throttled by time rather than by a flag. An accepted tap requests that club's league
 * info, builds an ArenaClub from the stored club and the reply, and shows it on a ShareBoard. For
 * NPC clubs it also closes the honor room on that board.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class RankQualifInfo : CCMaskBehaviour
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
    protected Text ClubCombat;
    [SerializeField]
    protected Button IconBtn;
    [SerializeField]
    protected Image[] Img;
    [SerializeField]
    protected GameObject star_;
    [SerializeField]
    protected Image Bg_;
    [SerializeField]
    protected Sprite[] bgGroup_;

    protected QualifyingClub qualifyClubClub_;

    float time_;
    void Start()
    {
        IconBtn.onClick.AddListener(showEnemyInfoClick);
        // Starting at -0.5 makes Time.time - time_ at least 0.5 for any Time.time of 0 or more, so
        // the first tap is always accepted.
        time_ = -0.5f;
    }

    public void load(QualifyingClub clud,bool isself)
    {
        qualifyClubClub_ = clud;
        ClubName.text = clud.name;
        ClubCombat.text = clud.highest.ToString();
        RankNumTxt.text = clud.rank.ToString();       
        
        GameObject pbTemp = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(clud.borderId, clud.id, -99));
        clubBorder = Instantiate(pbTemp) as GameObject;
        clubBorder.transform.SetParent(clubBorderTrans.transform, false);
        BorderAvter ba = clubBorder.GetComponent<BorderAvter>();
        ba.load(clud.badgeId, MatchType.None, false, true, true);
        ba.loadWorldRank(clud.id, -99);

        // Ranks 1 to 3 map to Img[0] to Img[2]: rank 2 activates Img[1] and hides the number text.
        // Other ranks change neither the images nor the text.
        if (clud.rank > 0 && clud.rank < 4)
        {
            Img[clud.rank - 1].gameObject.SetActive(true);
            RankNumTxt.gameObject.SetActive(false);
        }
        // isself lets the caller force the highlighted background, but the star below follows only
        // the club id.
        if (isself || clud.id == GM.current.playerClub.id)
        {
            Bg_.sprite = bgGroup_[1];
        }
        else
        {
            Bg_.sprite = bgGroup_[0];
        }
        star_.SetActive(clud.id == GM.current.playerClub.id);
    }

    void showEnemyInfoClick()
    {
        // Taps less than 0.5 seconds after the last accepted tap are dropped. No flag is held
        // while the request runs, so a slow request can overlap a later one.
        if(Time.time - time_ < 0.5f)
        {
            return;
        }
        time_ = Time.time;
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnEnemyInfoClick());
    }

    IEnumerator OnEnemyInfoClick()
    {
        GetQualifyLeaguerInfo wr = new GetQualifyLeaguerInfo();
        wr.otherCludID = qualifyClubClub_.id;
		wr.npc = qualifyClubClub_.npc;
		// homeoraway is set to 1 before the request and read back when choosing cards: any value
		// above zero selects lineupGuestCards.
		wr.homeoraway = 1;
        yield return StartCoroutine(wr.sync());
        if (wr.hasServerError)
        {
            yield break;
        }
        wr.syncToMemory();
        {
            ArenaClub enemy = new ArenaClub();
            enemy.id = qualifyClubClub_.id;
            enemy.borderId = qualifyClubClub_.borderId;
            enemy.clubName = qualifyClubClub_.name;
            enemy.badgeId = qualifyClubClub_.badgeId;
            enemy.commonAttribute = wr.commonAttribute;
            enemy.tmpTotalCardList = wr.tmpTotalCardList;
            enemy.lineup = wr.lineup;
            enemy.lineupGuest = wr.lineupGuest;
            enemy.lineupGuestCards = wr.lineupGuestCards;
            enemy.lineupCards = wr.lineupCards;
            // NPC clubs (npc > 0) get -99 as their area id instead of the user's area id.
            enemy.clubAreaId = qualifyClubClub_.npc>0 ? -99 : CMM.current.user.areaId;
            Card[] currCards = wr.homeoraway > 0 ? wr.lineupGuestCards :wr.lineupCards;
            var sb = CMM.current.ui.show<ShareBoard>();
            sb.loadData(enemy, currCards);
            // closeHonorRoom is called only after loadData has filled the board, and only for NPC
            // clubs.
            if (qualifyClubClub_.npc > 0)
            {
                sb.closeHonorRoom();
            }
        }
    }
}
