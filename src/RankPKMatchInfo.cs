/*
 * Fills one PK match ranking row from a RankPKMatchListInfo: club name, strength, rank, gold
 * count, a border prefab with its badge, and a highlighted background and star when the row is the
 * player's own club. Tapping the icon plays a sound and starts a coroutine that requests that
 * club's data by club id. On success it builds an ArenaClub from the stored row plus the reply and
 * opens it on a ShareBoard. load must run before any tap, because the coroutine reads
 * rankPKMatchListInfo_. isBtnClcik is held for the whole request so repeated taps cannot start
 * overlapping requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class RankPKMatchInfo : CCMaskBehaviour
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
    protected Text number;
    [SerializeField]
    protected Button IconBtn;
    [SerializeField]
    protected GameObject star_;
    [SerializeField]
    protected Image Bg_;
    [SerializeField]
    protected Sprite[] bgGroup_;

    protected RankPKMatchListInfo rankPKMatchListInfo_;

    bool isBtnClcik;

    void Start()
    {
        IconBtn.onClick.AddListener(showEnemyInfoClick);
    }

    public void load(RankPKMatchListInfo info)
    {
        rankPKMatchListInfo_ = info;
        ClubName.text = info.name;
        ClubCombat.text = info.strength.ToString();
        RankNumTxt.text = info.rank.ToString();
        number.text = info.goldNum.ToString();
        // Old border children are removed first, so a reused row ends up with only the border
        // created below.
        UIExtend.CCRemoveAllChildren(clubBorderTrans.transform);
        // The value returned by GetBorderId, computed from the row's border id and club id, is
        // appended to the Prefabs/Border/ path to pick the prefab.
        GameObject pbTemp = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(info.borderId, info.id, -99));
        clubBorder = Instantiate(pbTemp) as GameObject;
        clubBorder.transform.SetParent(clubBorderTrans.transform, false);
        clubBorder.GetComponent<BorderAvter>().load((int)info.badgeId, MatchType.None, false, true, true);
        // bgGroup_ needs at least two sprites: index 1 is used for the player's own club and index
        // 0 for every other club.
        Bg_.sprite = info.clubId == GM.current.playerClub.id ? bgGroup_[1] : bgGroup_[0];
        star_.SetActive(info.clubId == GM.current.playerClub.id);
    }

    void showEnemyInfoClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnEnemyInfoClick());
    }

    IEnumerator OnEnemyInfoClick()
    {
        // A tap that arrives while a request is still in flight ends here without doing anything.
        if (isBtnClcik)
        {
            yield break;
        }
        isBtnClcik = true;
        GetSocietyClubInfoByIdWrapper wr = new GetSocietyClubInfoByIdWrapper();
        wr.societyClubId = rankPKMatchListInfo_.clubId;
        yield return StartCoroutine(wr.sync());
        // The flag is cleared on a server error, so the row can be tapped again after a failed
        // request.
        if (wr.hasServerError)
        {
            isBtnClcik = false;
            yield break;
        }
        wr.syncToMemory();
        {
            ArenaClub enemy = new ArenaClub();
            enemy.id = rankPKMatchListInfo_.clubId;
            enemy.borderId = rankPKMatchListInfo_.borderId;
            enemy.clubName = rankPKMatchListInfo_.name;
            enemy.badgeId = rankPKMatchListInfo_.badgeId;
            enemy.commonAttribute = wr.commonAttribute;
            enemy.tmpTotalCardList = wr.tmpTotalCardList;
            enemy.lineup = wr.lineup;
            enemy.lineupGuest = wr.lineupGuest;
            enemy.lineupGuestCards = wr.lineupGuestCards;
            enemy.lineupCards = wr.lineupCards;
            // The area id comes from the current user, not from the row data.
            enemy.clubAreaId = CMM.current.user.areaId;
            CMM.current.playSoundEffect("Audio/hitButton");
            CMM.current.ui.show<ShareBoard>().loadData(enemy,wr.lineupCards);
        }
        isBtnClcik = false;
    }
}
