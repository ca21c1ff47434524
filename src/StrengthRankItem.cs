/*
 * Shows one row of a strength ranking. loadData fills in rank, club name and the strength value
 * taken from para1, and swaps backgrounds for the player's own row. It also builds a border badge
 * once and reuses it, and lists the rewards for that rank. A click fetches the ranked club's
 * details from the server. It then copies them with the row's data into an ArenaClub and opens a
 * ShareBoard with its lineup cards.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class StrengthRankItem : MonoBehaviour
{
    [SerializeField]
    protected Text rank_;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Transform badgeRect_;
    [SerializeField]
    protected GameObject badge_;
    [SerializeField]
    protected Text strength_;
    [SerializeField]
    protected Transform reward_;
    [SerializeField]
    protected GameObject meBg_;
    [SerializeField]
    protected GameObject otherBg_;
    [SerializeField]
    protected Button button_;
    protected RankData rankData_;
    public void loadData(RankData rankData, bool isMe = false)
    {
        meBg_.SetActive(isMe);
        otherBg_.SetActive(!isMe);
        rank_.text = rankData.rank.ToString();
        name_.text = rankData.clubName;
        strength_.text = rankData.para1.ToString();
        rankData_ = rankData;
        button_.onClick.AddListener(showLineupClick);

        // The badge prefab is picked from the border of the first data loaded; later loads keep
        // that instance and only reload its contents.
        if(badge_ == null)
        {
            var _prefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(rankData.borderId,rankData.clubId,-99));
            badge_ = Instantiate<GameObject>(_prefab);
            badge_.transform.SetParent(badgeRect_, false);
        }
        var _borderAvter = badge_.GetComponent<BorderAvter>();
        _borderAvter.load(rankData.badgeId, MatchType.None,false,false,true);
        _borderAvter.loadWorldRank(rankData.clubId, -99);
        // Old reward items are removed first so that reloading a row does not stack rewards.
        reward_.CCRemoveAllChildren();
        var _itemGroupItems = GM.current.playerClub.GetItemGroupItemByRank(rankData.rank,GM.current.playerClub.strengthRankRewardData);
        // A null result means no reward tier covers this rank, and the list stays empty.
        if (_itemGroupItems != null)
        {
            foreach (var item in _itemGroupItems)
            {
                CMM.current.ui.show<RewardItem>(reward_).loadData(item,true);
            }
        }
    }

    private void showLineupClick()
    {
        StartCoroutine(lineupClickValue());
    }
    private IEnumerator lineupClickValue()
    {
        var _eaching = new GetSocietyClubInfoByIdWrapper();
        _eaching.societyClubId = rankData_.clubId;
        // Waits for the server sync; on a server error the coroutine stops and no board is shown.
        yield return StartCoroutine(_eaching.sync());
        if (_eaching.hasServerError)
            yield break;
        _eaching.syncToMemory();
        var _arenaClub = new ArenaClub();
        _arenaClub.id = rankData_.clubId;
        _arenaClub.borderId = rankData_.borderId;
        _arenaClub.clubName = rankData_.clubName;
        _arenaClub.badgeId = rankData_.badgeId;
        _arenaClub.commonAttribute = _eaching.commonAttribute;
        _arenaClub.tmpTotalCardList = _eaching.tmpTotalCardList;
        _arenaClub.lineup = _eaching.lineup;
        _arenaClub.lineupGuest = _eaching.lineupGuest;
        _arenaClub.lineupGuestCards = _eaching.lineupGuestCards;
        _arenaClub.lineupCards = _eaching.lineupCards;
        // The area id comes from the current user, not from the ranked club.
        _arenaClub.clubAreaId = CMM.current.user.areaId;
        CMM.current.ui.show<ShareBoard>().loadData(_arenaClub, _eaching.lineupCards);
    }
}
