/*
 * Shows a board of recommended clubs for the player's club. It has a refresh button with a daily
 * limit, an invite-all button and a countdown to the next allowed refresh. Start runs LoadData,
 * which fetches the current list, stores it in recommendClubs_, sets the labels and button states,
 * and then has Reload rebuild the sorted rows. A refresh click greys the refresh button and runs
 * IERefresh, which fetches a new list, restarts the countdown and reloads the rows. Update counts
 * hh:mm:ss down once per second and enables refresh again at zero, while isExe and isExe1 keep
 * each server coroutine from overlapping with itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using UniLinq;

public class GuildNewRecommendBoard: CCMaskBehaviour {
    [SerializeField]
    RectTransform content_;

    [SerializeField]
    protected Button btnRefresh_;

    [SerializeField]
    protected Text refreshCount_;

    [SerializeField]
    protected Button btnAllInvite_;

    [SerializeField]
    protected Text refreshTime_;

    [SerializeField]
    protected GameObject tip_;

    /// <summary>
    /// When false, an invite-all click only shows a message. GetAllInviteState and InviteClub set
    /// this flag, and a successful refresh click resets it to true.
    /// </summary>
    bool canAllInvite_ = true;
    /// <summary>
    /// Cleared on a refresh click and set again only by Refresh, which runs when the countdown ends
    /// or when InitTimer finds the next refresh time already reached.
    /// </summary>
    bool canRefresh_ = true;

    /// <summary>
    /// Countdown state: hh, mm and ss hold the remaining time on the label, and elapsedTime_
    /// gathers frame time until a second has passed.
    /// </summary>
    bool timeStart = false;
    int hh, mm, ss;
    float elapsedTime_ = 0;

    /// <summary>
    /// The last list the server returned. Invite-all sends the ids of every entry here, and
    /// RefreshRecommendClubs marks entries in it.
    /// </summary>
    RecommendClub[] recommendClubs_;

    List<GuildNewRecommendItem> guildNewRecommendItems_;

    void Start() {
        guildNewRecommendItems_ = new List<GuildNewRecommendItem>();
        StartCoroutine(LoadData());
        btnRefresh_.onClick.AddListener(OnRefreshClick);
        btnAllInvite_.onClick.AddListener(OnAllInviteClick);
    }

    /// <summary>
    /// Guard for IERefresh. OnEnable clears it, and clears isExe1 too, so a request cut off while
    /// the flag was set doesn't leave later clicks ignored.
    /// </summary>
    bool isExe = false;

    private void OnEnable() {
        isExe = false;
        isExe1 = false;
    }

    IEnumerator LoadData() {
        GetCurrentRecommendListWrapper wrapper = new GetCurrentRecommendListWrapper();
        wrapper.societyId = GM.current.playerClub.societyId;
        yield return StartCoroutine(wrapper.sync());

        // On a server error nothing else is set, so the board stays empty and the flags keep their
        // defaults.
        if (wrapper.hasServerError)
            yield break;

        wrapper.syncToMemory();

        recommendClubs_ = wrapper.recommendClubs;
        // Remaining refreshes are max minus used; with a max of 5 and 2 used, the label shows 3.
        refreshCount_.text = string.Format("刷新（{0}）", GM.current.playerClub.maxRefreshCount - GM.current.playerClub.refreshCount);

        // Equal times make this false, but InitTimer then takes its else branch and calls Refresh,
        // so the button still ends up enabled.
        canRefresh_ = GM.current.playerClub.nextRefreshTime < GM.current.playerClub.serverCurrentTime;
        InitTimer();
        GetAllInviteState();

        StartCoroutine(Reload(recommendClubs_));
    }

    protected IEnumerator Reload(RecommendClub[] recommendClubs) {
        // The tip shows for a null or empty list, and the old rows are removed either way, so a
        // refresh to an empty list leaves no stale rows.
        tip_.gameObject.SetActive(recommendClubs == null || recommendClubs.Length == 0);

        UIExtend.CCRemoveAllChildren(content_);
        guildNewRecommendItems_.Clear();

        if (recommendClubs == null || recommendClubs.Length == 0)
            yield break;

        // Sorted by higher vipLevel, then later enterGameTime, then higher highest, then ranked
        // before unranked, then lower worldRank. For two clubs tied on the first three keys with
        // worldRank 0 and 5, the rank-5 club comes first; between ranks 3 and 7, rank 3 comes
        // first.
        var clubs = GetRecommendClub(recommendClubs).OrderByDescending(a => a.vipLevel).ThenByDescending(a => a.enterGameTime).ThenByDescending(a => a.highest).ThenByDescending(a => a.haveWorldRank).ThenBy(a => a.worldRank).ToArray();

        for (int i = 0, j = clubs.Length; i < j; i++) {
            RecommendClub recommendClub = clubs[i];
            GuildNewRecommendItem item = CMM.current.ui.show<GuildNewRecommendItem>(content_);
            item.loadData(recommendClub);
            guildNewRecommendItems_.Add(item);
        }
    }

    /// <summary>
    /// Sets haveWorldRank to 1 for a nonzero worldRank and to 0 otherwise. It changes the passed
    /// array in place, returns that same array, and returns null for null.
    /// </summary>
    public RecommendClub[] GetRecommendClub(RecommendClub[] clubs) {
        if (clubs == null)
            return null;

        for (int i = 0, j = clubs.Length; i < j; i++) {
            if (clubs[i].worldRank == 0) {
                clubs[i].haveWorldRank = 0;
            } else {
                clubs[i].haveWorldRank = 1;
            }
        }
        return clubs;
    }

    protected void OnRefreshClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The count test below fails for the same values, so no request is made after this
        // message.
        if (GM.current.playerClub.maxRefreshCount <= GM.current.playerClub.refreshCount) {
            CMM.current.ui.showSingletonMessage(l.localize("今日刷新次数已用完"), 1.5f);
        }
        // Both the timer flag and the remaining count must allow a refresh. Invite-all is
        // re-enabled before the request because the new list has not been invited yet.
        if (canRefresh_ && (GM.current.playerClub.maxRefreshCount - GM.current.playerClub.refreshCount) > 0) {
            canRefresh_ = false;

            Material m = new Material(Shader.Find("Sprites/Gray"));
            btnRefresh_.GetComponent<Image>().material = m;

            canAllInvite_ = true;
            btnAllInvite_.GetComponent<Image>().material = null;

            StartCoroutine(IERefresh());

        }
    }

    IEnumerator IERefresh() {
        // A second start is ignored while a refresh request is still running.
        if (isExe) {
            yield break;
        }

        isExe = true;

        GetRefreshRecommendListWrapper wrapper = new GetRefreshRecommendListWrapper();
        wrapper.societyId = GM.current.playerClub.societyId;
        yield return StartCoroutine(wrapper.sync());

        // On error only isExe is released; the refresh button stays grey until the countdown or a
        // later load enables it.
        if (wrapper.hasServerError) {

            isExe = false;
            yield break;
        }

        wrapper.syncToMemory();

        // Recomputed from the values just synced from the reply.
        refreshCount_.text = string.Format("刷新（{0}）", GM.current.playerClub.maxRefreshCount - GM.current.playerClub.refreshCount);

        InitTimer();
        // Refreshed clubs replace recommendClubs_, so invite-all and RefreshRecommendClubs work
        // on the list that is shown.
        recommendClubs_ = wrapper.recommendClubs;
        StartCoroutine(Reload(recommendClubs_));

        isExe = false;
    }

    protected void OnAllInviteClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (canAllInvite_) {
            //发送服务器请求
            if (recommendClubs_ != null && (recommendClubs_.Length != 0)) {
                StartCoroutine(InviteClub());
            }
        } else {
            CMM.current.ui.showSingletonMessage(l.localize("您已经全部邀请过了"), 1.5f);
        }
    }

    bool isExe1 = false;

    IEnumerator InviteClub() {

        // Same overlap guard as IERefresh, with its own flag, so a refresh and an invite can run
        // at the same time.
        if (isExe1) {
            yield break;
        }

        isExe1 = true;

        InviteClubWrapper wrapper = new InviteClubWrapper();
        wrapper.societyId = GM.current.playerClub.societyId;

        // The ids come from recommendClubs_ as it is when the request starts, in stored order.
        wrapper.clubIds = GetClubIds(recommendClubs_);
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError) {

            isExe1 = false;
            yield break;
        }

        wrapper.syncToMemory();

        // After success every shown row is greyed and the button is disabled; per-club invited
        // values are not read back.
        SetAllInviteState();

        canAllInvite_ = false;
        Material m = new Material(Shader.Find("Sprites/Gray"));
        btnAllInvite_.GetComponent<Image>().material = m;


        isExe1 = false;
    }

    /// <summary>
    /// Collects ids in array order, and returns an empty array for null or empty input.
    /// </summary>
    int[] GetClubIds(RecommendClub[] recommendClubs) {
        List<int> clubIds = new List<int>();

        if (recommendClubs != null && (recommendClubs.Length != 0)) {
            for (int i = 0, j = recommendClubs.Length; i < j; i++) {
                clubIds.Add(recommendClubs[i].id);
            }
        }
        return clubIds.ToArray();

    }

    /// <summary>
    /// Enables invite-all if any stored club has invited equal to 0, and greys it otherwise,
    /// including for a null or empty list.
    /// </summary>
    public void GetAllInviteState() {
        if (recommendClubs_ != null && (recommendClubs_.Length != 0)) {
            for (int i = 0, j = recommendClubs_.Length; i < j; i++) {
                if (recommendClubs_[i].invited == 0) {
                    canAllInvite_ = true;
                    btnAllInvite_.GetComponent<Image>().material = null;
                    return;
                }
            }
        }
        canAllInvite_ = false;
        Material m = new Material(Shader.Find("Sprites/Gray"));
        btnAllInvite_.GetComponent<Image>().material = m;
    }

    public void SetAllInviteState() {
        if ((guildNewRecommendItems_ != null) && (guildNewRecommendItems_.Count > 0)) {
            for (int i = 0, j = guildNewRecommendItems_.Count; i < j; i++) {
                guildNewRecommendItems_[i].SetInviteGray();
            }
        }
    }

    /// <summary>
    /// Marks only the first entry with a matching id. An unknown id changes nothing, and the button
    /// state is not recomputed here.
    /// </summary>
    public void RefreshRecommendClubs(int clubId) {
        if (recommendClubs_ != null && (recommendClubs_.Length != 0)) {
            for (int i = 0, j = recommendClubs_.Length; i < j; i++) {
                if (recommendClubs_[i].id == clubId) {
                    recommendClubs_[i].invited = 1;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Takes the components of the time left, so 1:05:30 gives hh 1, mm 5 and ss 30, and the label
    /// reads 01:05:30.
    /// </summary>
    void InitTimer() {
        DateTime nextTime = GM.current.playerClub.nextRefreshTime;
        DateTime currentTime = GM.current.playerClub.serverCurrentTime;
        if (nextTime > currentTime) {
            TimeSpan ts = nextTime - currentTime;
            hh = ts.Hours;
            mm = ts.Minutes;
            ss = ts.Seconds;
            timeStart = true;
            refreshTime_.gameObject.SetActive(true);
            refreshTime_.text = "距离下次刷新：" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0');
        } else {
            refreshTime_.text = "";
            refreshTime_.gameObject.SetActive(false);
            Refresh();
        }
    }
    void Refresh() {
        canRefresh_ = true;
        btnRefresh_.GetComponent<Image>().material = null;
    }

    void Update() {
        if (timeStart) {
            elapsedTime_ += Time.deltaTime;
            // Each tick takes one second off with borrowing: 01:00:00 becomes 00:59:59, and
            // 00:01:00 becomes 00:00:59. At 00:00:00 the countdown stops and Refresh enables the
            // button.
            if (elapsedTime_ > 1) {
                elapsedTime_ = 0;
                if (ss <= 0) {
                    if (mm <= 0) {
                        if (hh <= 0) {
                            timeStart = false;
                            refreshTime_.text = "";
                            refreshTime_.gameObject.SetActive(false);
                            Refresh();
                        } else {
                            hh--;
                            mm = 59;
                            ss = 59;
                        }
                    } else {
                        mm--;
                        ss = 59;
                    }
                } else {
                    ss--;
                }

                // Rewritten only while counting, so the label cleared on the last tick stays
                // empty.
                if (timeStart) {
                    refreshTime_.text = "距离下次刷新：" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0');
                }
            }
        }
    }
}
