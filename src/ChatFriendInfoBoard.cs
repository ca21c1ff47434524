/*
 * Shows a chat partner's badge, name and level, and lets the player view that club's lineup or add
 * or remove it as a friend. loadData with an AsyncFriend fills the board at once. loadData with
 * ChatData first fetches the friend list to decide whether the message's sender is a friend, and
 * otherwise fills the board from the message's expand data. The button handlers start coroutines
 * that send a request wrapper, stop on a server error, and otherwise call syncToMemory before
 * changing the UI. asyncFriend_ is the state these handlers share, so a loadData call must come
 * before any click.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChatFriendInfoBoard : MonoBehaviour {
    /// <summary>
    /// Starts as an empty AsyncFriend, which the non-friend path of getFriendList fills with the
    /// sender's club id.
    /// </summary>
    private AsyncFriend asyncFriend_ = new AsyncFriend();
    //头像
    [SerializeField] protected Image avatarImage_;
    //昵称text
    [SerializeField] protected Text nameText_;
    //等级text
    [SerializeField] protected Text clubLevelText_;
    //查看布阵按钮
    [SerializeField] protected Button lineupButton_;
    //开始挑战按钮
    [SerializeField] protected Button challengeButton_;
    //添加按钮
    [SerializeField] protected Button addButton_;
    //删除按钮
    [SerializeField] protected Button delButton_;

    // Use this for initialization    
    void Start() {
        lineupButton_.onClick.AddListener(lineupButton_click);
        challengeButton_.onClick.AddListener(challengeButton_click);
        addButton_.onClick.AddListener(addButton_click);
        delButton_.onClick.AddListener(delButton_click);
    }
    /// <summary>
    /// Busy flags, one per coroutine: each is set while its request is pending and cleared on error
    /// or on completion, so repeated taps during a request return at once.
    /// </summary>
    bool b_isClicked, b_isDelClicked, b_friendList;
    //加载聊天玩家信息
    public void loadData(AsyncFriend asyncFriend, bool isFriend = false) {
        // isFriend decides which of the add and delete buttons is visible; only one of them is
        // shown at a time.
        if (isFriend) {
            addButton_.gameObject.SetActive(false);
            delButton_.gameObject.SetActive(true);
        }
        else {
            addButton_.gameObject.SetActive(true);
            delButton_.gameObject.SetActive(false);
        }
        asyncFriend_ = asyncFriend;
        // Makes the shown club the friend and challenge target on GM.current.playerClub, which
        // ChatFriendItem also writes when a row is clicked.
        GM.current.playerClub.yunvaFriendUserId = asyncFriend_.yunvaUserId;
        GM.current.playerClub.challengeFriendClubId = asyncFriend_.friendClubId;
        var badge = CCEntityFactory.create<ClubTeamLogo>(asyncFriend.badgeId);
        avatarImage_.sprite = CMM.current.ui.createSprite((ClassType)badge.resType, badge.resId);
        nameText_.text = asyncFriend.clubName;
        clubLevelText_.text = asyncFriend.clubLevel.ToString();
    }
    //加载好友挑战数据
    public void loadData(ChatData data, bool isFriend = false) {
        // Runs as a coroutine because friendship is only known after the friend list returns.
        StartCoroutine(getFriendList(data, isFriend));
    }
    //查看布阵    
    private void lineupButton_click() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(lineupClickValue());
    }

    IEnumerator lineupClickValue() {
        var request = new GetSocietyClubInfoByIdWrapper();
        request.societyClubId = asyncFriend_.friendClubId;
        yield return StartCoroutine(request.sync());
        // On a server error nothing is shown and asyncFriend_ is left unchanged.
        if (request.hasServerError) {
            yield break;
        }

        request.syncToMemory();
        // Identity fields come from the cached friend, while lineup, card and attribute data come
        // from the request; the area id is the current user's.
        var club = new ArenaClub();
        club.id = asyncFriend_.friendClubId;
        club.borderId = asyncFriend_.borderId;
        club.clubName = asyncFriend_.clubName;
        club.badgeId = asyncFriend_.badgeId;
        club.commonAttribute = request.commonAttribute;
        club.tmpTotalCardList = request.tmpTotalCardList;
        club.lineup = request.lineup;
        club.lineupGuest = request.lineupGuest;
        club.lineupGuestCards = request.lineupGuestCards;
        club.lineupCards = request.lineupCards;
        club.clubAreaId = CMM.current.user.areaId;

        CMM.current.ui.show<ShareBoard>().loadData(club, request.lineupCards);
    }

    //挑战按钮
    private void challengeButton_click() {
        // Makes no request, only shows a message for 1.5 seconds and plays a warning sound.
        CMM.current.ui.showSingletonMessage(l.localize("暂未开放"), 1.5f);
        CMM.current.playSoundEffect("Audio/waringEffect");
    }
    //添加按钮
    private void addButton_click() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(addFriend());
    }

    IEnumerator addFriend() {
        if (b_isClicked) yield break;
        b_isClicked = true;
        var request = new AddFriendApplyWrapper();
        request.applyClubId = asyncFriend_.friendClubId;
        yield return StartCoroutine(request.sync());
        // Clearing the flag on error lets the player tap again to retry; on success the add button
        // is hidden, so this board cannot send a second apply.
        if (request.hasServerError) {
            b_isClicked = false;
            yield break;
        }
        request.syncToMemory();
        addButton_.gameObject.SetActive(false);
        b_isClicked = false;
    }
    //删除按钮
    private void delButton_click() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The removal only starts from the OnConfirm callback, so leaving the confirm board
        // without confirming sends nothing.
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
            string.Format(l.localize("确认将<color=red>{0}</color>移除自己的好友列表吗？"), asyncFriend_.clubName)).OnConfirm = () => {
                StartCoroutine(delFriend());
            };
    }
    IEnumerator delFriend() {
        if (b_isDelClicked) yield break;
        b_isDelClicked = true;
        var request = new RemoveFriendWrapper();
        request.friendId = asyncFriend_.friendClubId;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError) {
            b_isDelClicked = false;
            yield break;
        }
        request.syncToMemory();
        // After a successful removal the board closes itself.
        transform.CCClose();
        b_isDelClicked = false;
    }

    IEnumerator getFriendList(ChatData data, bool isFriend = false) {
        if (b_friendList) yield break;
        // The club id is read from the message's expand data as a string; int.Parse throws if it
        // is not numeric, which happens before b_friendList is set.
        string id = GM.current.playerClub.getClubId(data.expand);
        var friendclubid = int.Parse(id);
        b_friendList = true;
        var request = new GetFriendsWrapper();
        yield return StartCoroutine(request.sync());
        if (request.hasServerError) {
            b_friendList = false;
            yield break;
        }
        request.syncToMemory();
        // Linear scan for the sender: the first entry with a matching club id replaces
        // asyncFriend_ and sets isFriend to true, overriding a false argument. For example, with
        // friend ids 12 and 40 and sender 40, the second entry is used.
        for (int i = 0; i < request.friends.Length; i++) {
            if (request.friends[i].friendClubId == friendclubid) {
                asyncFriend_ = request.friends[i];
                isFriend = true;
                break;
            }
        }
        if (isFriend) {
            addButton_.gameObject.SetActive(false);
            delButton_.gameObject.SetActive(true);
            GM.current.playerClub.yunvaFriendUserId = asyncFriend_.yunvaUserId;
            GM.current.playerClub.challengeFriendClubId = asyncFriend_.friendClubId;
            var badge = CCEntityFactory.create<ClubTeamLogo>(asyncFriend_.badgeId);
            avatarImage_.sprite = CMM.current.ui.createSprite((ClassType)badge.resType, badge.resId);
            nameText_.text = asyncFriend_.clubName;
            clubLevelText_.text = asyncFriend_.clubLevel.ToString();
        }
        else {
            asyncFriend_.friendClubId = friendclubid;   // the club shown, which the add asks
            addButton_.gameObject.SetActive(true);
            delButton_.gameObject.SetActive(false);
            clubLevelText_.text = GM.current.playerClub.getClubLevel(data.expand);
            nameText_.text = GM.current.playerClub.getClubNmae(data.expand);
            var badge = CCEntityFactory.create<ClubTeamLogo>(int.Parse(GM.current.playerClub.getClubBadgeId(data.expand)));
            avatarImage_.sprite = CMM.current.ui.createSprite((ClassType)badge.resType, badge.resId);
        }
        b_friendList = false;
    }
}
