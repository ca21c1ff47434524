/*
 * Keeps a small chat panel filled with the newest world and union messages by rebuilding its rows
 * again and again. Each frame, Update starts a reload coroutine unless one is already running. The
 * busy flag tracks this: the coroutine sets and clears it, and OnDisable resets it. A reload
 * closes old rows and adds one row per shown message, with a short pause between rows. It then
 * sizes the content to the summed row heights and resets the scroll position. Start runs init
 * first, so the layout spacing, top padding and limit configs are read before any resize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SmallChatBoard : CCTabs
{
    [SerializeField]
    protected RectTransform currentContentTrans_;

    [SerializeField]
    protected ScrollRect scrollRect_;
    [SerializeField]
    protected Scrollbar scrollbar_;
    [SerializeField]
    protected RectTransform chatPlayerInfoContent_;
    [SerializeField]
    protected LoadingAvatar loadingAvatar_;
    [SerializeField]
    protected RectTransform loadingRoot_;
    /// <summary>
    /// True while a reload coroutine runs; Update starts no new reload until it is false again.
    /// </summary>
    protected bool busy;
    protected ChatLimitConfig[] chatLimitConfigs_;

    protected bool needLoadSlideHistory;

    /// <summary>
    /// Visible height of the content rect, read at each resize; the content is never made shorter
    /// than this.
    /// </summary>
    private float minHeight_;
    /// <summary>
    /// Copied from the content's VerticalLayoutGroup in init and used by resizeHeight to rebuild
    /// the total height.
    /// </summary>
    private float spacing_;
    private float topMarge_;


    void Start()
    {
        init();
        scrollRect_.onValueChanged.AddListener(onScrollChange);
    }

    void OnEnable()
    {

    }


    void OnDisable()
    {
        // Clears the shared and local in-progress flags, so a reload cut short here cannot leave
        // busy stuck true and block every later reload from Update.
        GM.current.im.isGetHistorying = false;
        busy = false;
    }

    void OnDestroy()
    {
        scrollRect_.onValueChanged.RemoveListener(onScrollChange);
    }

    protected bool isScroll = true;

    public virtual void onScrollChange(Vector2 v)
    {

    }


    void Update()
    {
        // Runs before the GM checks, so overrides must cope with GM.current being null.
        loadRedImage();
        if (GM.current == null || GM.current.im == null)
        {
            return;
        }

        if (!GM.current.im.loadingBusySmall)
        {
            if (loadingAvatar_ != null)
            {
                UIExtend.CCClose(loadingAvatar_.transform, true);
            }
        }

        if (GM.current.im.allChannelChats.count <= 0)
        {
            return;
        }

        if (busy)
        {
            return;
        }
        load();
    }

    public void loadSysSetBoard()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<ChatSysSet>();
    }

    protected void init()
    {
        spacing_ = currentContentTrans_.GetComponent<VerticalLayoutGroup>().spacing;
        topMarge_ = currentContentTrans_.GetComponent<VerticalLayoutGroup>().padding.top;
        chatLimitConfigs_ = CCEntityFactory.createBySource<ChatLimitConfig>();
    }

    protected virtual void resizeHeight(RectTransform chatContent,
                                        int index,
                                        bool isLoadSlideHistory,
                                        bool isBigPanel = true, int timeCount = 0)
    {
        // isScroll stays false while the size and position change, and is set true again at the
        // end.
        isScroll = false;
        minHeight_ = ((currentContentTrans_.transform as RectTransform)).rect.height;
        // The first two children close only when there are more than two and the child count minus
        // timeCount exceeds the index. Example: 10 children, timeCount 2 and index 5 give 8 > 5,
        // so children 0 and 1 close.
        if (chatContent.childCount - timeCount > index && chatContent.childCount > 2)
        {
            Transform chatBaseTrans = chatContent.GetChild(0);
            Transform timeTrans = chatContent.GetChild(1);
            if (timeTrans != null)
            {
                UIExtend.CCClose(timeTrans.transform, false);
            }
            if (chatBaseTrans != null)
            {
                UIExtend.CCClose(chatBaseTrans.transform, false);
            }
        }
        float height = 0f;
        for (int i = 0; i < chatContent.childCount; i++)
        {
            RectTransform childRect = chatContent.GetChild(i) as RectTransform;
            height += childRect.sizeDelta.y;
        }
        // Example: rows 40, 40 and 60 high, spacing 5 and top padding 10 give 140 + 10 + 10 + 30 =
        // 190, raised to minHeight_ if that is larger.
        height += (chatContent.childCount - 1) * spacing_;
        height += topMarge_;
        height += 30f;
        height = Mathf.Max(height, minHeight_);

        chatContent.sizeDelta = new Vector2(chatContent.sizeDelta.x, height);

        // Normal loads set the content's y position to its full height; slide-history loads put it
        // back at 0.
        if (!isLoadSlideHistory)
        {
            chatContent.anchoredPosition = new Vector2(chatContent.anchoredPosition.x, height);
        }
        else
        {
            chatContent.anchoredPosition = new Vector2(chatContent.anchoredPosition.x, 0);
        }
        isScroll = true;
    }

    protected virtual void addTimeInfo(CCChatManager<ChatData> datas, RectTransform transContent, bool isChangeAnchredPosition, bool isBigPanel)
    {
        if (datas == null || datas.count <= 0)
        {
            return;
        }
        // Adds a time row under the content showing the first message's channel number and
        // creation time.
        ChatTime channelInfo = CMM.current.ui.show<ChatTime>(transContent, true, true);
        if (channelInfo != null)
        {
            ChatData saveData = new ChatData();
            saveData.channelId = ((int)datas.first().channel).ToString();
            saveData.ctime = datas.first().ctime;
            channelInfo.loadData(saveData);
            channelInfo = null;
        }
    }

    protected virtual void loadRedImage()
    {

    }

    protected virtual void load()
    {
        StartCoroutine(rstartReloadChat());
    }

    protected virtual void loadSlide()
    {
        StartCoroutine(restartReloadSlideHistoryChat());
    }

    protected virtual IEnumerator restartReloadSlideHistoryChat()
    {
        yield return new WaitForEndOfFrame();
    }

    protected virtual IEnumerator rstartReloadChat()
    {
        // The call below runs reversed and in slide-history mode, so resizeHeight leaves the
        // content at y 0.
        busy = true;
        CCChatManager<ChatData> datas = GM.current.im.allChannelChats;
        yield return StartCoroutine(reloadChats(datas, false, true, true));
        busy = false;
        scrollbar_.value = 0;
    }

    protected virtual IEnumerator reloadChats(CCChatManager<ChatData> datas, bool isResetYPos, bool reverse, bool isLoadSlideHistory)
    {
        if (currentContentTrans_.childCount > 1)
        {
            // Closes rows from the front. Example: with 6 children and a count unchanged by
            // closing, i runs 5, 4, 3 and closes children 0, 1 and 2.
            for (int i = currentContentTrans_.childCount - 1; i > 2; i--)
            {
                UIExtend.CCClose(currentContentTrans_.GetChild(currentContentTrans_.childCount - i - 1), false);
            }
        }

        if (datas == null || datas.count <= 0)
        {
            yield break;
        }
        for (int i = 0, len = datas.count; i < len; i++)
        {
            ChatData data = datas.next();
            if (data != null)
            {
                string chId = GM.current.playerClub.getUnionName(data.channelId.ToString());
                string area = GM.current.playerClub.getUnionServer(data.channelId.ToString());
                // Skips messages whose channel names a server area other than the player's; an
                // empty area is not filtered.
                if (area.Length > 0 && int.Parse(area) != GM.current.playerClub.getAreaId())
                {
                    // The continue also skips the 0.1 s wait below, so filtered messages add no
                    // delay.
                    continue;
                }
                if (chId.Equals(ChatChannel.Wolrd.ToString()))
                {
                    WorldChatSentenceSmall sentence = CMM.current.ui.show<WorldChatSentenceSmall>(currentContentTrans_, isResetYPos, reverse);
                    sentence.loadData(data);
                }
                else if (chId.Equals(ChatChannel.Union.ToString()))
                {
                    // Union messages show only for the player's own society, and only with a
                    // non-empty expand value.
                    if (GM.current.playerClub.societyId.ToString() != GM.current.playerClub.getUnionId(data.channelId.ToString()) ||
                        data.expand == "")
                    {
                        continue;
                    }
                    UnionChatSentenceSmall sentence = CMM.current.ui.show<UnionChatSentenceSmall>(currentContentTrans_, isResetYPos, reverse);
                    sentence.loadData(data);
                }

                // When not reversed, stops after the first message once the content has more than
                // one child.
                if (!reverse && currentContentTrans_.childCount > 1)
                {
                    break;
                }
            }
            // Rows appear one at a time; 20 shown messages take about 2 seconds.
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForEndOfFrame();

        int reSizeHeight = 0;
        // The index comes from the first limit config only when at least six configs exist;
        // otherwise it is 0.
        if (chatLimitConfigs_.Length >= 6)
        {
            reSizeHeight = chatLimitConfigs_[0].unSideSave;
        }
        resizeHeight(currentContentTrans_, reSizeHeight, isLoadSlideHistory, true, GM.current.im.smallSlideCount);
        currentContentTrans_.gameObject.SetActive(false);

        yield return new WaitForEndOfFrame();

        currentContentTrans_.gameObject.SetActive(true);
    }
}
