/*
 * Drives a friends panel with three tabs: current friends, recommendations with search, and
 * incoming requests. Each tab toggles its bottom bar and highlight objects, then runs a coroutine
 * that syncs a server wrapper and rebuilds content_ with one item per returned entry. Each
 * coroutine guards itself with its own bool flag, so repeat clicks are ignored while its request
 * is running, and it clears that flag on every exit. The request tab records the applicants' club
 * ids in allFriendIds, which the agree-all and reject-all buttons send. The friend tab caches its
 * wrapper so the add tab can enforce the friend cap.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class FriendBoard : CCMaskBehaviour
{
    public Sprite selectedImg;
    public Sprite unselectedImg;

    public Color selectedColor = Color.white;
    public Color unselectedColor = new Color(164f / 255, 234 / 255f, 232 / 255f, 1f);

    [SerializeField]
    protected Image redImage;

    [SerializeField]
    protected Button applyFriendButton_;

    [SerializeField]
    protected Button addFriendButton_;

    [SerializeField]
    protected Button myFriendButton_;

    [SerializeField]
    protected Transform applyFriendButtonSelected_;

    [SerializeField]
    protected Transform addFriendButtonSelected_;

    [SerializeField]
    protected Transform myFriendButtonSelected_;

    [SerializeField]
    protected GameObject leftImageButtons_;

    [SerializeField]
    protected RectTransform content_;

    [SerializeField]
    protected RectTransform bottomSearch_;

    [SerializeField]
    protected Button serachButton_;

    [SerializeField]
    protected InputField searchInput_;

    [SerializeField]
    protected Text inputText_;

    [SerializeField]
    protected RectTransform bottomOneButton_;

    [SerializeField]
    protected Button buttonAgreeAll_;

    [SerializeField]
    protected Button buttonRejectAll_;

    [SerializeField]
    protected Button buttonRefresh_;

    [SerializeField]
    protected Text levelGameText_;

    /// <summary>
    /// Result of the most recent successful friend-list sync. It stays null until getFriendList
    /// completes once, and while it is null addFriendButton_click skips the cap check.
    /// </summary>
    private GetFriendsWrapper getFriendsWrapper_;

    /// <summary>
    /// Club ids of the applicants shown in the request tab, or null when that list came back empty
    /// or has not loaded. Agree-all and reject-all treat null as an empty list.
    /// </summary>
    private int[] allFriendIds;

    /// <summary>
    /// Friend cap compared against the cached friend count before the recommendation tab opens.
    /// </summary>
    private int maxFriendsNumber_ = 100;

    void Start()
    {
        // The red dot on the request tab mirrors the global notification flag, and opening that
        // tab clears both.
        redImage.gameObject.SetActive(CCGlobalVariable.notifyFriendsApply);

        applyFriendButton_.onClick.AddListener(applyFriendButton_click);
        addFriendButton_.onClick.AddListener(addFriendButton_click);
        myFriendButton_.onClick.AddListener(myFriendButton_click);
        serachButton_.onClick.AddListener (serachButton_click);
        buttonAgreeAll_.onClick.AddListener (buttonAgreeAll_click);
        buttonRejectAll_.onClick.AddListener (buttonRejectAll_click);
        buttonRefresh_.onClick.AddListener (buttonRefresh_click);

        // Both bottom bars start hidden, and the friend tab loaded next keeps them hidden.
        bottomSearch_.gameObject.SetActive (false);
        bottomOneButton_.gameObject.SetActive (false);

        StartCoroutine(getFriendList());
    }

    void applyFriendButton_click()
    {       
        redImage.gameObject.SetActive(false);
        CCGlobalVariable.notifyFriendsApply = false;
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(getFriendsApplyList());

    }

    void addFriendButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Uses the count from the last friend-list sync. For example, 99 cached friends passes,
        // while 100 shows the limit message and returns before any request.
        if(getFriendsWrapper_ != null && getFriendsWrapper_.friends.Length >= maxFriendsNumber_)
        {
            CMM.current.ui.showSingletonMessage(l.localize("您的好友数量已经达到上限。"),1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(getRecommendFriendsList());
    }

    void buttonRefresh_click()
    {
        CMM.current.playSoundEffect ("Audio/hitButton");
        // Reloads recommendations without touching tab visuals, using a guard flag separate from
        // the recommendation tab's.
        StartCoroutine (refreshRecommendFriendsList ());
    }

    void myFriendButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(getFriendList());
    }
    
    IEnumerator getFriendList()
    {
        // Tab visuals change before the guard check, so the highlight switches even when a
        // previous load is still pending and this call exits early.
        bottomOneButton_.gameObject.SetActive (false);
        bottomSearch_.gameObject.SetActive (false);

        levelGameText_.gameObject.SetActive (true);
        buttonRefresh_.gameObject.SetActive (false);
        applyFriendButtonSelected_.gameObject.SetActive (false);
        addFriendButtonSelected_.gameObject.SetActive (false);
        myFriendButtonSelected_.gameObject.SetActive (true);

        if(b_isClicked)
        {
            yield break;
        }
        b_isClicked = true;

        GetFriendsWrapper wrapper = new GetFriendsWrapper();
        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError)
        {
            b_isClicked = false;
            yield break;
        }
        wrapper.syncToMemory();
        // The wrapper is cached even if the user has since left this tab, so the friend cap
        // reflects the latest successful sync.
        getFriendsWrapper_ = wrapper;
        // If another tab was opened during the sync, its highlight has replaced this one, and the
        // friend list is not drawn over that tab's content.
        if(!myFriendButtonSelected_.gameObject.activeSelf)
        {
            b_isClicked = false;
            yield break;
        }
        // Clears the previous items before creating one FriendItem per friend; an empty result
        // leaves content_ empty.
        UIExtend.CCRemoveAllChildren(content_);
        

        if(wrapper.friends.Length > 0)
        {
            foreach(var v in wrapper.friends)
            {
                CMM.current.ui.show<FriendItem>(content_).loadData(v);
            }
        }
        b_isClicked = false;
    }

    /// <summary>
    /// Set while a friend-list request is pending; cleared on error, on the tab check and on
    /// completion.
    /// </summary>
    bool b_isClicked = false;
    IEnumerator getRecommendFriendsList()
    {
        bottomOneButton_.gameObject.SetActive (false);
        bottomSearch_.gameObject.SetActive (true);

        levelGameText_.gameObject.SetActive (true);
        buttonRefresh_.gameObject.SetActive (true);
        applyFriendButtonSelected_.gameObject.SetActive (false);
        addFriendButtonSelected_.gameObject.SetActive (true);
        myFriendButtonSelected_.gameObject.SetActive (false);

        if(b_isRecommendClicked)
        {
            yield break;
        }
        b_isRecommendClicked = true;


        GetRecommendFriendWrapper wrapper = new GetRecommendFriendWrapper();
        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError)
        {
            b_isRecommendClicked = false;
            yield break;
        }
        wrapper.syncToMemory();
        UIExtend.CCRemoveAllChildren(content_);
        

        if(wrapper.recommendfriends.Length > 0)
        {
            foreach(var v in wrapper.recommendfriends)
            {
                CMM.current.ui.show<FriendRecommendItem>(content_).loadData(v);
            }
        }
        b_isRecommendClicked = false;
    }

    bool b_isRecommendClicked = false;
    IEnumerator refreshRecommendFriendsList()
    {
        if(b_isRefreshClicked)
        {
            yield break;
        }
        b_isRefreshClicked = true;


        GetRecommendFriendWrapper wrapper = new GetRecommendFriendWrapper();
        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError)
        {
            b_isRefreshClicked = false;
            yield break;
        }
        wrapper.syncToMemory();
        UIExtend.CCRemoveAllChildren(content_);


        if(wrapper.recommendfriends.Length > 0)
        {
            foreach(var v in wrapper.recommendfriends)
            {
                CMM.current.ui.show<FriendRecommendItem>(content_).loadData(v);
            }
        }
        b_isRefreshClicked = false;
    }

    bool b_isRefreshClicked = false;
    IEnumerator getFriendsApplyList()
    {

        bottomOneButton_.gameObject.SetActive (true);
        bottomSearch_.gameObject.SetActive (false);

        levelGameText_.gameObject.SetActive (false);
        buttonRefresh_.gameObject.SetActive (false);
        applyFriendButtonSelected_.gameObject.SetActive (true);
        addFriendButtonSelected_.gameObject.SetActive (false);
        myFriendButtonSelected_.gameObject.SetActive (false);

        if(b_isApplyClicked)
        {
            yield break;
        }
        b_isApplyClicked = true;


        GetFriendsApplyWrapper wrapper = new GetFriendsApplyWrapper();
        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError)
        {
            b_isApplyClicked = false;
            yield break;
        }
        wrapper.syncToMemory();
        UIExtend.CCRemoveAllChildren(content_);
        // allFriendIds is reset to null and rebuilt only when at least one request came back, so
        // an empty list keeps it null. The helper list is cleared to drop ids from the previous
        // load.
        allFriendIds = null;
        allFriendIdsList.Clear ();
        if(wrapper.friendsApply.Length > 0)
        {
            foreach(var v in wrapper.friendsApply)
            {
                CMM.current.ui.show<FriendApplyItem>(content_).loadData(v);
                allFriendIdsList.Add (v.friendClubId);
            }
            // This snapshot is what agree-all and reject-all send. For example, three applicants
            // give a three-element array in display order.
            allFriendIds = allFriendIdsList.ToArray ();
        }
        b_isApplyClicked = false;


    }

    List<int> allFriendIdsList = new List<int>();
    bool b_isApplyClicked = false;

    void serachButton_click()
    {
        CMM.current.playSoundEffect ("Audio/hitButton");

     
        StartCoroutine (searchIe ());
    }

    bool b_isSearchClicked = false;
    IEnumerator searchIe()
    {
        if (b_isSearchClicked) {
            yield break;
        }
        b_isSearchClicked = true;
        // Empty input shows a message and stops before any validation or request.
        if (searchInput_.text == "") {
            CMM.current.ui.showSingletonMessage ("未输入ID或昵称！", 1.5f);
            b_isSearchClicked = false;
            yield break;
        }

        // Each character in the CJK range U+4E00 to U+9FA5 becomes two asterisks, so it counts
        // double. Seven such characters make 14 and pass, eight make 16 and fail, and 15 Latin
        // letters also fail.
        Regex myregex1 = new Regex("[\u4e00-\u9fa5]");
        var searchStr1 = searchInput_.text;
        searchStr1 = myregex1.Replace(searchStr1, "**");
        if (searchStr1.Length > 14) {
            CMM.current.ui.showSingletonMessage (l.localize ("长度最大为7个字，请重新输入！"), 1.5f);
            b_isSearchClicked = false;
            yield break;
        }

        // Any space in the input brings up the name warning dialog instead of searching.
        if (searchInput_.text.Contains (" ")) {
            CMM.current.ui.show<ClubInfoNameWarning> ();
            b_isSearchClicked = false;
            yield break;
        }

        // isForbid stays true only when no forbidden entry's character occurs in the input. A
        // single match flips it and shows the warning instead of sending a search.
        bool isForbid = true;
        var forbidClubNameAll = CCEntityFactory.createBySource<ForbidClubName>();
        for (int j = 0; j < forbidClubNameAll.Length; j++) {
            if (searchInput_.text.Contains (forbidClubNameAll [j].character)) {
                isForbid = false;
            }
        }
        if (!isForbid) {
            CMM.current.ui.show<ClubInfoNameWarning> ();
        }
        else {
            SearchFriendWrapper wrapper = new SearchFriendWrapper ();
            wrapper.friendName = searchInput_.text;
            yield return StartCoroutine (wrapper.sync ());
            if (wrapper.hasServerError) {
                b_isSearchClicked = false;
                yield break;
            }

            wrapper.syncToMemory ();
            UIExtend.CCRemoveAllChildren (content_);
            if (wrapper.searchFriends.Length > 0) {
                foreach (var v in wrapper.searchFriends) {
                    // Results whose club id equals the player's own club are skipped, so the
                    // player never appears in their own search results.
                    if (v.friendClubId != GM.current.playerClub.id) {
                        CMM.current.ui.show<FriendRecommendItem> (content_).loadData (v);
                    }
                }
            }
            b_isSearchClicked = false;
        }

        // Reached after either the warning branch or a completed search, so the guard is released
        // in both cases.
        b_isSearchClicked = false;
    }

    void buttonAgreeAll_click()
    {
        // Null means the request tab loaded no applicants, so a warning plays and no request is
        // sent.
        if (allFriendIds == null) {
            CMM.current.ui.showSingletonMessage (l.localize("审批列表为空"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        CMM.current.playSoundEffect ("Audio/hitButton");
        StartCoroutine (agreeAllFriendApply ());

    }

    bool b_isAgreeAllClicked = false;
    IEnumerator agreeAllFriendApply()
    {
        if (b_isAgreeAllClicked) {
            yield break;
        }
        b_isAgreeAllClicked = true;
        AgreeAllFriendApplyWrapper wrapper = new AgreeAllFriendApplyWrapper ();
        // Sends the ids captured when the request tab last loaded, not whatever items are
        // currently on screen.
        wrapper.clubIds = allFriendIds;
        yield return StartCoroutine (wrapper.sync ());
        if (wrapper.hasServerError) {
            b_isAgreeAllClicked = false;
            yield break;
        }

        wrapper.syncToMemory ();
        UIExtend.CCRemoveAllChildren(content_);
        // Clearing the ids makes later agree-all or reject-all clicks report an empty list until
        // the request tab is loaded again.
        allFriendIds = null;
        b_isAgreeAllClicked = false;
    }

    void buttonRejectAll_click()
    {
        if (allFriendIds == null) {
            CMM.current.ui.showSingletonMessage (l.localize("审批列表为空"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        } 

        CMM.current.playSoundEffect ("Audio/hitButton");
        StartCoroutine (rejectAllFriendApply ());
    }

    bool b_isRejectAllClicked = false;
    IEnumerator rejectAllFriendApply()
    {
        if (b_isRejectAllClicked) {
            yield break;
        }
        b_isRejectAllClicked = true;
        RejectAllFriendApplyWrapper wrapper = new RejectAllFriendApplyWrapper ();
        // Sends the same id snapshot as agree-all; on success the displayed request items are
        // removed.
        wrapper.clubIds = allFriendIds;
        yield return StartCoroutine (wrapper.sync ());
        if (wrapper.hasServerError) {
            b_isRejectAllClicked = false;
            yield break;
        }

        wrapper.syncToMemory ();
        UIExtend.CCRemoveAllChildren(content_);
        b_isRejectAllClicked = false;
    }
}
