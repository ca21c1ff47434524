/*
 * Runs the collapsible side panel that shows the rank rows for the clubs in the current match.
 * Start records the on-screen and off-screen positions and restores the folded state saved in
 * PlayerPrefs. loadRankData then fills the rows one per frame through a coroutine, reusing
 * children already under rankRectTransform and creating more as needed. In qualifying matches each
 * club id is mapped to its row in cache_, so pushed chat messages can reach that club's row.
 * OnEnable subscribes to the two push events and OnDisable removes them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PRIVORAQualifyGameRank : MonoBehaviour
{
    [SerializeField]
    protected Button hideButton_;
    [SerializeField]
    protected Button showButton_;
    /// <summary>
    /// endPos is the anchored position at Start (expanded); startPos is 205 units to its left
    /// (folded).
    /// </summary>
    private Vector3 endPos, startPos;
    /// <summary>
    /// Maps club id to its row for chat delivery; it is cleared on every reload and filled only in
    /// qualifying matches.
    /// </summary>
    private Dictionary<int, PRIVORALineupRankPlayerInfo> cache_ = new Dictionary<int, PRIVORALineupRankPlayerInfo>();
    [SerializeField]
    protected RectTransform rankRectTransform;
    /// <summary>
    /// Holds the running fill coroutine so that a new load can stop it first.
    /// </summary>
    private IEnumerator IEloadRankData_;
    /// <summary>
    /// Starts true, so a hide() call from Start takes effect while a show() call from Start does
    /// nothing.
    /// </summary>
    protected bool isShow_ = true;

    void OnEnable()
    {
        if (DFCGM.current.PRIVORAPlayerClub.returnMatch())//是否有战术
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        // Chat pushes go to onUpdateChatInfoChanged, and rank-list pushes rebuild the rows.
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("updateMatchGameChatInfo", onUpdateChatInfoChanged);
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("doubleRowGetRankListInfo", loadRankData);
    }

    void Start()
    {
        // Must run before hide or show is called, because both move to positions derived from this
        // value.
        endPos = (Vector3)((RectTransform)transform).anchoredPosition;
        startPos = endPos - new Vector3(205, 0, 0);
        hideButton_.onClick.AddListener(hide);
        showButton_.onClick.AddListener(show);
        // A nonzero value means the panel was folded last time, since hide stores 1 and show
        // stores 0.
        if (PlayerPrefs.GetInt("PRIVORAQualifyGameRankOpen") != 0)//折叠 展开按钮状态记录
        {
            hide();
            hideButton_.transform.gameObject.SetActive(false);
            showButton_.transform.gameObject.SetActive(true);
        }
        else
        {
            hideButton_.transform.gameObject.SetActive(true);
            showButton_.transform.gameObject.SetActive(false);
            // Because isShow_ is still true, this call does nothing; the button states are set
            // explicitly above.
            show();
        }
        // First fill of the rows.
        loadRankData();
        if (DFCGM.current.PRIVORAPlayerClub.returnMatch())//是否有战术
        {
            if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())//双排
            {
                // Opens the chat board that matches the match mode.
                CMM.current.ui.show<PRIVORADoubleRowChatMatchBoard>("Prefabs/UI/Chat/");
            }
            else//小快
            {
                CMM.current.ui.show<PRIVORAChatMatchBoard>("Prefabs/UI/Chat/");
            }
        }

    }
    void OnDisable()
    {
        // Guards against the manager being gone during teardown.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("updateMatchGameChatInfo");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("doubleRowGetRankListInfo");
        }
    }

    //加载排行榜数据（好友包含匿名）
    public void loadRankData()
    {
        // Stops the previous fill so two coroutines never write the same rows or Add the same club
        // id twice, since Dictionary.Add throws on a duplicate key.
        if (IEloadRankData_ != null)
        { StopCoroutine(IEloadRankData_); }
        IEloadRankData_ = IEloadRank(DFCGM.current.PRIVORAPlayerClub.privoRaRankClubInfos);
        StartCoroutine(IEloadRankData_);
    }

    private IEnumerator IEloadRank(PRIVORARankClubInfo[] rankListInfos)
    {
        // Cleared at once, so until the fill ends only the rows already processed can receive
        // chat.
        cache_.Clear();
        if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
        {
            // Entries are taken two at a time, one row per pair. For example, 6 entries give i =
            // 0, 2, 4, which map to rows 0, 1, 2.
            for (int i = 0; i < rankListInfos.Length; i += 2)
            {
                // Checks whether row i/2 already exists. For example, with i = 4 and 2 children, 2
                // > 2 is false, so a new row is created.
                if (rankRectTransform.childCount > i * 0.5f)
                {
                    var temp = rankRectTransform.GetChild((int)System.Math.Floor(i * 0.5f)).GetComponent<PRIVORALineupDoublerowRankPlayerInfo>();
                    temp.loadData(rankListInfos[i], rankListInfos[i + 1]);
                    // Each club of the pair is registered separately so that chat can target
                    // either half of the row.
                    if (DFCGM.current.PRIVORAPlayerClub.isQualify())//资格赛
                    {
                        cache_.Add(rankListInfos[i].clubId, temp.getPRIVORALineupRankPlayerInfo1());
                        cache_.Add(rankListInfos[i + 1].clubId, temp.getPRIVORALineupRankPlayerInfo2());
                    }
                }
                else
                {
                    // The new row becomes the next child of rankRectTransform, which keeps child
                    // index and row index aligned for the next reload.
                    var doublerow = CMM.current.ui.show<PRIVORALineupDoublerowRankPlayerInfo>("Prefabs/UI/Lineup/", rankRectTransform);
                    doublerow.loadData(rankListInfos[i], rankListInfos[i + 1]);
                    if (DFCGM.current.PRIVORAPlayerClub.isQualify())//资格赛
                    {
                        cache_.Add(rankListInfos[i].clubId, doublerow.getPRIVORALineupRankPlayerInfo1());
                        cache_.Add(rankListInfos[i + 1].clubId, doublerow.getPRIVORALineupRankPlayerInfo2());
                    }
                }
                // Handles one row per frame so that instancing is spread over frames.
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            for (int i = 0; i < rankListInfos.Length; i++)
            {
                // Reuses an existing row; rows past the end of the list are left as they are.
                if (rankRectTransform.childCount > i)
                {
                    var temp = rankRectTransform.GetChild(i).GetComponent<PRIVORALineupRankPlayerInfo>();
                    temp.loadData(rankListInfos[i], false);
                    if (DFCGM.current.PRIVORAPlayerClub.isQualify())//资格赛
                    {
                        cache_.Add(rankListInfos[i].clubId, temp);
                    }
                }
                else
                {
                    var info = CMM.current.ui.show<PRIVORALineupRankPlayerInfo>("Prefabs/UI/Lineup/", rankRectTransform);
                    info.loadData(rankListInfos[i], false);
                    if (DFCGM.current.PRIVORAPlayerClub.isQualify())//资格赛
                    {
                        cache_.Add(rankListInfos[i].clubId, info);
                    }
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }

    private void onUpdateChatInfoChanged()
    {
        // Chat is processed only in chat matches outside Practice and only while the panel is
        // expanded; while it is folded, the message is left unread.
        if (DFCGM.current.PRIVORAPlayerClub.isChatMatchOpen && DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Practice && isShow_)//小快 友谊赛不更新消息 展开状态下才处理
        {
            loadChatData();
        }
    }
    private void loadChatData()
    {
        var chatData = DFCGM.current.chatManager.matchRoomHorseCatchs;
        // Delivers only when the sender's club has a row in cache_. Clearing the message
        // afterwards stops it from being shown twice, and an undelivered one stays for the next
        // event.
        if (chatData != null && chatData.chatClubMsg != null && cache_.ContainsKey(chatData.chatClubMsg.clubId))
        {
            cache_[chatData.chatClubMsg.clubId].loadChatData(chatData);
            DFCGM.current.chatManager.matchRoomHorseCatchs = null;
        }
    }
    public void show()
    {
        // show stops running actions, which cancels a hide slide still in progress; hide does not
        // do the same.
        if (!isShow_)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            transform.stopAllAction();
            hideButton_.transform.gameObject.SetActive(true);
            showButton_.transform.gameObject.SetActive(false);
            isShow_ = true;
            transform.runAction(new CCEaseExponentialOut(new CCMoveToAP(endPos,0.5f)));
            setQualifyGameRankOpen(0);
        }
    }
    public void hide()
    {
        if (isShow_)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            isShow_ = false;
            hideButton_.transform.gameObject.SetActive(false);
            showButton_.transform.gameObject.SetActive(true);
            transform.runAction(new CCEaseExponentialOut(new CCMoveToAP(startPos, 0.5f)));
            setQualifyGameRankOpen(1);
        }
    }
    private void onUpdateMyLineupData()
    {
        if (!DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller)
        {
            DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller = true;
        }
    }
    private void setQualifyGameRankOpen(int isOpen)
    {
        PlayerPrefs.SetInt("PRIVORAQualifyGameRankOpen", isOpen);
        // Save writes the folded state to disk at once rather than at quit.
        PlayerPrefs.Save();
    }
    
}
