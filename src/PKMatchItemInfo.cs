/*
 * Shows one club entry in the PK match list with its rank, highest strength and border, and a
 * battle button whose label and sprite follow the entry's PKMatchType state. The player's own
 * entry gets the star and the second background, and its battle button is hidden. Clicking the
 * battle button opens PKMatchRankBorad for the stored entry. Clicking the icon fetches the club's
 * lineup and opens it in ShareBoard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PKMatchItemInfo : MonoBehaviour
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
    protected GameObject star_;

    [SerializeField]
    protected Button RankButton;

    [SerializeField]
    protected Text RankTxt;

    [SerializeField]
    protected Sprite[] ButSprite;

    [SerializeField]
    protected Image BgImage1;
    [SerializeField]
    protected Image BgImage2;


    [SerializeField]
    protected GameObject RankBtnGameObject;

    /// <summary>
    /// Entry from the last loadData call; both click handlers read from it.
    /// </summary>
    private PKMatchBattleInfo PKMatchRankListInfo_;
    private bool isBtnClcik;

    private void Start()
    {
        IconBtn.onClick.AddListener(showEnemyInfoClick);
        RankButton.onClick.AddListener(RankButtonClick);
    }

    public void loadData(PKMatchBattleInfo info)
    {
        PKMatchRankListInfo_ = info;
        ClubName.text = info.name;
        ClubCombat.text = info.highest.ToString();
        RankNumTxt.text = info.rank.ToString();

        UIExtend.CCRemoveAllChildren(clubBorderTrans.transform);
        GameObject avgBtn = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" +
            GM.current.playerClub.GetBorderId(info.borderId, info.clubId, -99));
        clubBorder = Object.Instantiate(avgBtn);
        clubBorder.transform.SetParent(clubBorderTrans.transform, false);
        var clubBorderAvter = clubBorder.GetComponent<BorderAvter>();
        clubBorderAvter.load(info.badgeId, MatchType.None, false, true,true);
        clubBorderAvter.changImg(0.7f, 1.2f);

        clubBorderAvter.loadWorldRank(PKMatchRankListInfo_.clubId, -99);

        star_.SetActive(info.clubId == GM.current.playerClub.id);

        BgImage1.gameObject.SetActive(!(info.clubId == GM.current.playerClub.id));
        BgImage2.gameObject.SetActive(info.clubId == GM.current.playerClub.id);
        // Defaults set before the switch. A state with no case keeps this label, size 16 and an
        // enabled button, and None only turns the button off.
        RankTxt.text = "<color=#7b4603>约战</color>";
        RankTxt.fontSize = 16;
        RankButton.interactable = true;

        switch (info.state)
        {
            case PKMatchType.None:
                RankButton.interactable = false;
                break;
            case PKMatchType.PassiveBattle:
                RankTxt.text = "<color=#592800>对方\n约战</color>";
                RankTxt.fontSize = 14;
                break;
            case PKMatchType.AgreeBattle:
                RankTxt.text = "<color=#00315b>已约战</color>";
                RankTxt.fontSize = 14;
                break;
            case PKMatchType.AlreadyBattle:
                RankTxt.text = "<color=#085000>约战中</color>";
                RankTxt.fontSize = 14;
                break;
        }

        // The state's integer value minus one, floored at 0, picks the sprite. Values 0 and 1 both
        // use ButSprite[0], and 3 uses ButSprite[2].
        RankButton.image.sprite = ButSprite[(int)info.state - 1 < 0 ? 0 : (int)info.state - 1];

        // The battle button is offered only on other clubs' entries whose level is 50 or higher.
        RankBtnGameObject.SetActive(info.clubId != GM.current.playerClub.id && info.level >= 50);

        // The first AgreeBattle entry seen sets the club flag and saves "PkPassiveBattle" as "1"
        // in PlayerPrefs. Later loads skip this because the flag is already true.
        if(info.state == PKMatchType.AgreeBattle && !GM.current.playerClub.isPkPassiveBattle)
        {
            GM.current.playerClub.isPkPassiveBattle = true;
            PlayerPrefs.SetString("PkPassiveBattle", "1");
            PlayerPrefs.Save();
        }
    }

    private void RankButtonClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PKMatchRankBorad>().loadData(PKMatchRankListInfo_);
    }

    private void showEnemyInfoClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnEnemyInfoClick());
    }

    private IEnumerator OnEnemyInfoClick()
    {
        // Stops overlapping lookups from repeated taps; the flag is reset on a server error or
        // after ShareBoard is shown.
        if (isBtnClcik) yield break;

        isBtnClcik = true;

        var async = new GetSocietyClubInfoByIdWrapper();
        async.societyClubId = PKMatchRankListInfo_.clubId;
        yield return StartCoroutine(async.sync());

        if (async.hasServerError)
        {
            isBtnClcik = false;
            yield break;
        }

        async.syncToMemory();

        ArenaClub club = new ArenaClub();
        club.id = PKMatchRankListInfo_.clubId;
        club.borderId = PKMatchRankListInfo_.borderId;
        club.clubName = PKMatchRankListInfo_.name;
        club.badgeId = PKMatchRankListInfo_.badgeId;
        club.tmpTotalCardList = async.tmpTotalCardList;
        club.lineup = async.lineup;
        club.lineupGuest = async.lineupGuest;
        club.lineupGuestCards = async.lineupGuestCards;
        club.lineupCards = async.lineupCards;
        club.clubAreaId = CMM.current.user.areaId;
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<ShareBoard>().loadData(club, async.lineupCards);
        isBtnClcik = false;
    }
}
