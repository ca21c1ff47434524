/*
 * Shows one friend-list row with badge, name, level and an online or offline state for an
 * AsyncFriend. loadData fills the row and then computes that state. A click on the row makes this
 * friend the chat target: it sets the title on the parent BigChatBoard and writes the target ids
 * on GM.current.playerClub. The info button opens ChatFriendInfoBoard in friend mode. parentBoard_
 * must carry a BigChatBoard, because both the state check and the row click read it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatFriendItem : MonoBehaviour {
    private AsyncFriend asyncFriend_;
    //头像
    [SerializeField] protected Image avatarImage_;
    //昵称text
    [SerializeField] protected Text nameText_;
    //等级text
    [SerializeField] protected Text clubLevelText_;
    //状态text
    [SerializeField] protected Text stateText_;
    //彩色变灰色
    [SerializeField] protected Image[] greyImages_;
    //查看详细信息按钮
    [SerializeField] protected Button infoButton_;
    //点击按钮
    [SerializeField] protected Button clickButton_;
    public Transform parentBoard_;

    // Use this for initialization    
    void Start() {
        infoButton_.onClick.AddListener(infoButton_click);
        clickButton_.onClick.AddListener(clickButton_click);
    }
    //加载好友数据
    public void loadData(AsyncFriend asyncFriend) {
        asyncFriend_ = asyncFriend;
        var badge = CCEntityFactory.create<ClubTeamLogo>(asyncFriend.badgeId);
        avatarImage_.sprite = CMM.current.ui.createSprite((ClassType)badge.resType, badge.resId);
        nameText_.text = asyncFriend.clubName;
        clubLevelText_.text = asyncFriend.clubLevel.ToString();
        onLineOffLine();
    }

    private void onLineOffLine() {
        // The state is only computed when the server time differs from a fixed DateTime value;
        // otherwise stateText_ keeps its previous text.
        if (GM.current.playerClub.serverCurrentTime != new System.DateTime(2010, 1, 1, 1, 1, 1)) {

            System.TimeSpan enterGameTime = new System.TimeSpan(asyncFriend_.enterGameTime.Ticks);
            System.TimeSpan serverCurrentTime = new System.TimeSpan(GM.current.playerClub.serverCurrentTime.Ticks);
            // Duration makes the gap absolute, so an enter time on either side of the server time
            // is measured the same way. For example, entering at 10:00 with a server time of 10:07
            // gives 7 minutes, which is over 5 and so counts as offline.
            System.TimeSpan subtrac = enterGameTime.Subtract(serverCurrentTime).Duration();
            stateText_.color = Color.green;
            stateText_.text = "在线";
            if (subtrac.TotalMinutes > 5) {
                // Offline also shows the parent board's offLineRect_ and turns every greyImages_
                // entry black.
                parentBoard_.GetComponent<BigChatBoard>().offLineRect_.gameObject.SetActive(true);
                stateText_.color = Color.grey;
                stateText_.text = "离线";
                for (int i = 0, max = greyImages_.Length; i < max; i++) {
                    greyImages_[i].color = Color.black;
                }
            }
        }
    }
    //查看详细信息按钮
    private void infoButton_click() {
        CMM.current.ui.show<ChatFriendInfoBoard>().loadData(asyncFriend_, true);
    }
    //点击切换聊天对象
    private void clickButton_click() {
        parentBoard_.GetComponent<BigChatBoard>().titleNameText_.text = asyncFriend_.clubName;
        GM.current.playerClub.yunvaFriendUserId = asyncFriend_.yunvaUserId;
        GM.current.playerClub.challengeFriendClubId = asyncFriend_.friendClubId;
        // The state is recomputed on each click, against the current server time.
        onLineOffLine();
    }
}
