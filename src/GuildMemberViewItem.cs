/*
 * Adds management and online-status data to a member row. loadData runs the base fill, then shows
 * the manage button only when the player may manage this member. It also sets the VIP level and an
 * offline-time label from the gap between server time and the member's last online time. The
 * manage click finds the enclosing GuildInfoBoard, records the selected member there and opens a
 * tip over it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildMemberViewItem : GuildMemberItem {

    [SerializeField]
    protected Button ButtonManage_;
    [SerializeField]
    protected Text OfflineTime_;
    [SerializeField]
    protected Text VipText_;

    /// <summary>
    /// Hooked in Start, while the base row's button is hooked in Awake.
    /// </summary>
    void Start() {
        this.ButtonManage_.onClick.AddListener(this.ManageClick);
    
    }

    public void loadData(SocietyClub societyClub) {
        base.loadData(societyClub);
        // Privilege ids 1 and 2 count as able to manage.
        bool origanisass = GM.current.playerClub.societyPrivilegeId < 3;
        // A lower privilege id outranks a higher one, so only members below the player get the
        // button.
        bool presiding = GM.current.playerClub.societyPrivilegeId < (int)societyClub_.societyPrivilegeId;
        // Without a GuildInfoBoard ancestor the row is treated as a support-society view, and the
        // button stays hidden.
        bool isInSupportSociety = UIExtend.CCFindInParents<GuildInfoBoard>(transform) == null;
        ButtonManage_.gameObject.SetActive( origanisass && presiding && !isInSupportSociety);
        VipText_.text = societyClub.vipLevel.ToString();
        //表示上下线时间

        if (GM.current.playerClub.serverCurrentTime != new System.DateTime(2010, 1, 1, 1, 1, 1)) {
            System.TimeSpan videoRecentlyOnlineTime = new System.TimeSpan(societyClub.recentlyOnlineTime.Ticks);
            System.TimeSpan serverCurrentTime = new System.TimeSpan(GM.current.playerClub.serverCurrentTime.Ticks);
            string timeStr = null;
             // The colour is reset each time; only the online case below turns it white.
             OfflineTime_.color = new Color(39/255f,55/255f,64/255f);
            // Duration makes the gap positive whichever time is later.
            var span = videoRecentlyOnlineTime.Subtract(serverCurrentTime).Duration();
            // Only a gap of five minutes or less in total counts as online. Under a day, 1h06m
            // shows "just now" and 3h20m shows 3 hours. Gaps of 1 to 7 days show days, and
            // anything longer shows over a week.
            if (span.Days < 1) {
                if (span.Hours <= 1) {
                    if (span.TotalMinutes <= 5) {
                        timeStr = "在线";
                        OfflineTime_.color = Color.white;
                    } else {
                        timeStr = "刚刚";
                    }
                } else if(span.Hours > 1) {
                    timeStr = span.Hours.ToString() + "小时";
                }
            } else if (span.Days >= 1 && span.Days <= 7) {
                timeStr = span.Days.ToString() + "天";
            } else if (span.Days > 7) {
                timeStr = "1周以上";
            }
            OfflineTime_.text = timeStr;
        }
    }

    protected void ManageClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // This relies on a GuildInfoBoard ancestor, which the visibility rule above requires
        // before the button can show.
        guildInfoBoard_ = UIExtend.CCFindInParents<GuildInfoBoard>(transform);
        guildInfoBoard_.selGuilMember = societyClub_;
        CMM.current.ui.show<GuildCheekTip>(guildInfoBoard_.gameObject.transform).loadData(societyClub_);

    }
}
