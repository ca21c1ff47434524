/*
 * Renders one chat message bubble. load reads club name, world rank, VIP level, border and badge
 * from data.expand through GM.current.playerClub, and builds a fresh border prefab. It then sizes
 * the text and its background to one to three lines, and shows a voice strip when the message has
 * a local path or URL. The sound button pauses background music, plays the record and resumes the
 * music after its duration, while LateUpdate blinks the icon during playback. Clicking the border
 * fetches the club from the server and opens a ShareBoard. selfValue scales the horizontal offsets
 * and decides whether the head is clickable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using System;

public class BigChatSentence : ChatSentence
{
    [SerializeField]
    protected Transform clubBorderTrans_;

    [SerializeField]
    protected GameObject clubBorder_;

    [SerializeField]
    protected Image leagueName_;

    [SerializeField]
    private Image border_;

    [SerializeField]
    protected Image VIPText_;

    [SerializeField]
    protected Image headIcon_;

    [SerializeField]
    protected Button headButton_;

    [SerializeField]
    protected Text clubNameText_;

    [SerializeField]
    protected RectTransform soundBg_;

    [SerializeField]
    protected Button soundButton_;

    [SerializeField]
    protected Image soundButtonIcon_;

    [SerializeField]
    protected Text soundText_;

    [SerializeField]
    protected RectTransform textBg_;

    [SerializeField]
    protected Text QualifingText_;

    [SerializeField]
    protected Image QualifingBg_;

    [SerializeField]
    protected Sprite[] QualifingSprite_;

    [SerializeField]
    protected Text timeText_;

    [SerializeField]
    protected GameObject Vip_;

    [SerializeField]
    protected GameObject League_;

    [SerializeField]
    protected GameObject Quality_;

    private RectTransform chatPlayerInfoContent_;
    private ChatPlayerInfo chatPlayerInfo_;
    // 用于播放声音
    private ChatData data_;
    #region 社团表态
    private SocietyApplyMsg msg;
    #endregion

    /// <summary>
    /// Wires the sound and border buttons. clubBorderTrans_ must carry a Button, or GetComponent
    /// returns null and AddListener throws.
    /// </summary>
    protected override void Awake()
    {

        base.Awake();
        soundButton_.onClick.AddListener(SoundClick);
        #region 申请社团战分享
        clubBorderTrans_.GetComponent<Button>().onClick.AddListener(showLineupClick);
        #endregion
    }

    /// <summary>
    /// Accumulates frame time in LateUpdate so the sound icon toggles at most once every 0.08 s.
    /// </summary>
    private float elapsedTime_;
    /// <summary>
    /// -1 means not captured yet. The first load records the text rect's designed width, so later
    /// loads, which resize text_, still wrap against that original width.
    /// </summary>
    private float textStartWidth_ = -1f;

    public override void load(ChatData data)
    {
        data_ = data;
		clubNameText_.text = data.getClubName();

        // int.Parse throws when the rank string is empty or not numeric, so load stops here for
        // such data.
        int tmpRank = int.Parse(GM.current.playerClub.getWorldRank(data.expand));

        QualifingText_.text = GM.current.playerClub.getWorldRank(data.expand);

        // Makes the ContentSizeFitter resize the rank text now, so its rect width is current when
        // the badge width is computed below.
        QualifingText_.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
        
        LayoutElement layout = Quality_.GetComponent<LayoutElement>();
        // The badge is 85 plus the text width: a 40-wide rank gives 125. minWidth is set equal so
        // the layout cannot shrink it.
        layout.preferredWidth = 85 + QualifingText_.rectTransform.rect.width;
        layout.minWidth = layout.preferredWidth;
        Quality_.SetActive(tmpRank>0);

        #region VIP徽章
        // An empty level string maps to 0, while any other non-numeric string makes
        // Convert.ToInt32 throw.
        int vipLevel = string.Empty == GM.current.playerClub.getClubVIPLevel(data.expand) ? 0 : System.Convert.ToInt32(GM.current.playerClub.getClubVIPLevel(data.expand));
        VIPText_.sprite = (Sprite)CMM.current.ui.createSprite<VIPLevel>(vipLevel);


        #endregion

        #region 头像框
        League_.SetActive(false);

        int intVIP = 0;
        if (string.Empty != GM.current.playerClub.getClubVIPLevel(data.expand))
        {
            intVIP = int.Parse(GM.current.playerClub.getClubVIPLevel(data.expand));
        }

        // The VIP object shows only for a level above 0.
        Vip_.SetActive(intVIP>0);

        string borderId_ = GM.current.playerClub.getClubBorderId(data.expand);
        int borderIdx_ = -9999;
        // int.TryParse writes 0 to its out value on failure, so the -9999 default does not survive
        // a bad string. A failed border parse becomes 0 and is then raised to 25.
        int.TryParse(borderId_, out borderIdx_);

        string badgeId_ = GM.current.playerClub.getClubBadgeId(data.expand);
        int badgeIdx_ = -9999;
        // A failed badge parse also yields 0, so the badge block below is skipped.
        int.TryParse(badgeId_, out badgeIdx_);
        // The floor of 25 keeps LeagueIndex at 1 or more: border 25 gives index 1, and border 30
        // gives 6.
        if(borderIdx_<25)
            borderIdx_ = 25;

        if (leagueName_ != null)
        {
            int LeagueIndex = borderIdx_ - 24;
            leagueName_.sprite = CMM.current.ui.createSprite<LeagueIcon>(LeagueIndex);
        }

        int nameId = Convert.ToInt32(GM.current.playerClub.getClubId(data.expand));
        // The prefab path comes from GetBorderId with the clamped border index and the numeric
        // club id. Convert.ToInt32 throws on a non-numeric id.
        GameObject clubBorder = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(borderIdx_, nameId, -99));
        // Each call to load replaces the border instance under clubBorderTrans_ with a fresh one.
        if (clubBorder_ != null && clubBorder_.transform.parent == clubBorderTrans_)
            GameObject.Destroy(clubBorder_);
        clubBorder_ = GameObject.Instantiate(clubBorder) as GameObject;
        // Passing false for worldPositionStays keeps the prefab's own local layout under the new
        // parent.
        clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);

        // The prefab must carry a BorderAvter, since ba is used without a null check when a badge
        // is present.
        BorderAvter ba = clubBorder_.GetComponent<BorderAvter>();
        if (badgeIdx_>0)
        {
            ba.load(badgeIdx_, MatchType.None, false, false, true);
            ba.loadWorldRank(nameId, -99);
        }
        #endregion

        var generator = new TextGenerator();
        var settings = text_.GetGenerationSettings(Vector2.zero);
        // TextGenerator measures the message in pixels, and the scale below converts that to UI
        // units before comparing with startWidth.
        var width = generator.GetPreferredWidth(text_.text, settings);
        dotCount_ += 23;//文字两侧留白20，右侧下方消息wrap位置3

        if (textStartWidth_ < 0)
            textStartWidth_ = text_.rectTransform.sizeDelta.x;
        float startWidth = textStartWidth_;//text width

        var scale = 1.0f / text_.pixelsPerUnit;
        width *= scale;
        // This gives the line count. For example, width 500 against startWidth 200 gives ceil(2.5)
        // = 3. Empty text gives 0, which becomes 1, and anything above 3 is capped at 3.
        int hight = Mathf.CeilToInt((float)width / startWidth);

        if (hight <= 0)
            hight = 1;

        if (hight >= 3)
            hight = 3;

        // Each row is 22 high, plus two rows of margin: one line gives 66 and three lines give
        // 110.
        layoutEle_.minHeight = 22 * (hight + 2);
        layoutEle_.preferredHeight = layoutEle_.minHeight;

        // A single line hugs the text width plus 20, while wrapped text uses the full captured
        // width.
        var tmpX = hight == 1 ? width + 20 : startWidth;
        var tmpY = 22 * hight;

        var padding = 8;

        //bg
        var sizeX = border_.rectTransform.sizeDelta.x - padding + tmpX / 2;
        var sizeY = border_.rectTransform.sizeDelta.y / 2 - padding + 22 * hight / 2;

        // A single line gets a 26-high row instead of 22, and the vertical offset is recomputed to
        // match.
        if(hight == 1)
        {
            tmpY = 26;
            sizeY = border_.rectTransform.sizeDelta.y / 2 - padding + 26 * hight / 2;
        }

        var v_ = new Vector2(tmpX, tmpY);

        // The background is never narrower than 365 and is 30 taller than the text.
        textBg_.sizeDelta = new Vector2(tmpX > 365 ? tmpX : 365, tmpY + 30);

        var tmpDeltaX = border_.rectTransform.sizeDelta.x - padding + 365f / 2;
        // Narrow bubbles are positioned as if they were 365 wide, so the minimum-width background
        // stays aligned to the border side.
        textBg_.anchoredPosition = new Vector2(tmpX > 365 ? -sizeX * selfValue : -tmpDeltaX * selfValue, -sizeY + 15);

        //bg比text大20bg放有头像的一侧，有波纹的一侧放文字对齐边
        //text
        text_.rectTransform.sizeDelta = v_ + new Vector2(-10, 0);
        //不能太靠近底端

        text_.rectTransform.anchoredPosition = new Vector2(-(sizeX + 4) * selfValue, -sizeY);

        // With neither a local path nor a URL the message is text only.
        if (string.IsNullOrEmpty(data.localPath) && string.IsNullOrEmpty(data.url))
        {
            soundBg_.gameObject.SetActive(false);
        }
        else
        {
            soundBg_.gameObject.SetActive(true);
            // Duration is divided by 1000 to show whole seconds.
            soundText_.text = string.Format("{0}s", data.duration / 1000);
            // The voice strip takes the text size and sits at the background's position, covering
            // the bubble.
            soundBg_.sizeDelta = v_;
            soundBg_.position = textBg_.position;

            // The button's height is stretched to the strip height while its width is kept.
            if (soundButton_.gameObject.GetComponent<RectTransform>() != null){
                float width_ = soundButton_.gameObject.GetComponent<RectTransform>().sizeDelta.x;
                soundButton_.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(width_,soundBg_.sizeDelta.y);
            }
        }


        data_ = data;
        timeText_.text = data.getCCTime();

        #region 社团表态
        // These hooks run after layout. Their base versions here are empty.
        ShowSocietyApply(data);

        ShowRedPacket(data);

        ShowUnionMatch(data);

        #endregion

    }

    #region 社团表态
    virtual protected void ShowUnionMatch(ChatData data){

    }
    /// <summary>
    /// 显示红包
    /// </summary>
    virtual protected void ShowRedPacket(ChatData data){

    }
    virtual protected void ShowSocietyApply(ChatData data)
    {

    }
    #endregion

    void Start()
    {
        // Only bubbles whose selfValue is not 1 get a clickable head.
        if (selfValue != 1) headButton_.onClick.AddListener(OnClick);
    }

    void Destroy()
    {
        headButton_.onClick.RemoveListener(OnClick);
    }

    private void OnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Opens the friend info board for the sender of the message loaded last.
        CMM.current.ui.show<ChatFriendInfoBoard>().loadData(data_, false);
    }

    /// <summary>
    /// Runs only while the voice strip is active. While this message is the one playing, the icon
    /// toggles every 0.08 s. Otherwise the icon is left visible.
    /// </summary>
    private void LateUpdate()
    {
        if (soundBg_.gameObject.activeSelf)
        {
            elapsedTime_ += GM.current.deltaTime;
            if (elapsedTime_ < 0.08f)
                return;
            elapsedTime_ = 0;
            if (GM.current.im.currentPlayingData == data_)
            {
                soundButtonIcon_.gameObject.SetActive(!soundButtonIcon_.gameObject.activeSelf);
            }
            else if (!soundButtonIcon_.gameObject.activeSelf)
            {
                soundButtonIcon_.gameObject.SetActive(true);
            }
        }
    }

    public void SoundClick()
    {
        // A click on the message already playing is ignored, so playback does not restart.
        if (data_ == GM.current.im.currentPlayingData)
        {
            return;
        }
        CMM.current.canPlayBackGround = false;
        CMM.current.pauseMusic(CMM.current.backgroudMusic);
        GM.current.im.playRecord(data_);
        // The resume delay is the record's duration in seconds.
        StartCoroutine(resumeBackMusic(data_.duration / 1000));
    }

    /// <summary>
    /// This runs on this component, so if the object is disabled or destroyed before the delay
    /// ends, the music is not resumed and canPlayBackGround stays false.
    /// </summary>
    private IEnumerator resumeBackMusic(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        CMM.current.goonMusic(CMM.current.backgroudMusic);
        CMM.current.canPlayBackGround = true;
    }
    #region 王牌对决具体
    private void showLineupClick()
    {
        StartCoroutine(lineupClickValue());
    }

    private IEnumerator lineupClickValue()
    {
        #region 获取社团信息
        int borderIdx_;

        borderIdx_ = -9999;

        string SocietyClubId_ = GM.current.playerClub.getClubId(data_.expand);

        // Here borderIdx_ receives the parsed club id, and a failed parse leaves 0.
        int.TryParse(SocietyClubId_, out borderIdx_);

        var SocietyClub = new GetSocietyClubInfoByIdWrapper();
        SocietyClub.societyClubId = borderIdx_;
        // Waits for the server request. If it reports an error, the coroutine ends without showing
        // anything.
        yield return StartCoroutine(SocietyClub.sync());

        if (SocietyClub.hasServerError)
        {
            yield break;
        }
        else
        {
            SocietyClub.syncToMemory();
            string tmpBorderId = GM.current.playerClub.getClubBorderId(data_.expand);
            int tmpBorderIdx = -9999;
            int.TryParse(tmpBorderId, out tmpBorderIdx);
            string tmpBadgeId = GM.current.playerClub.getClubBadgeId(data_.expand);
            int tmpBadgeIdx = -9999;
            int.TryParse(tmpBadgeId, out tmpBadgeIdx);
            // The club is assembled from chat data (id, border, badge, name) and the server reply
            // (attributes, cards, lineups).
            ArenaClub arenaClub = new ArenaClub();
            arenaClub.id = borderIdx_;
            arenaClub.borderId = tmpBorderIdx;
            arenaClub.clubName = data_.getClubName();
            arenaClub.badgeId = tmpBadgeIdx;
            arenaClub.commonAttribute = SocietyClub.commonAttribute;
            arenaClub.tmpTotalCardList = SocietyClub.tmpTotalCardList;
            arenaClub.lineup = SocietyClub.lineup;
            arenaClub.lineupGuest = SocietyClub.lineupGuest;
            arenaClub.lineupGuestCards = SocietyClub.lineupGuestCards;
            arenaClub.lineupCards = SocietyClub.lineupCards;
            // The area id is the local user's, not one read from the message.
            arenaClub.clubAreaId = CMM.current.user.areaId;

            CMM.current.ui.show<ShareBoard>().loadData(arenaClub, SocietyClub.lineupCards);

        }
        #endregion
        
    }
    #endregion
}
