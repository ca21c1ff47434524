/*
 * Fills a chat bubble for one ChatData entry and handles its voice message. load sets the texts
 * and the border and badge sprites, sizes the bubble to at most three lines, and then either hides
 * the voice bar or lays it over the text bubble. It keeps the entry in ugp, which OnClick,
 * LateUpdate and SoundClick all read later. Start must run before the head button is clicked,
 * because it finds the container the player-info popup opens in. SoundClick pauses background
 * music for the clip's length, and LateUpdate blinks the speaker icon while this entry plays.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class FriendChatSentence : ChatSentence
{
    [SerializeField]
    private Image border_;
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
    private RectTransform chatPlayerInfoContent_;
    private ChatPlayerInfo chatPlayerInfo_;
    private float elapsedTime_;
    /// <summary>
    /// The entry last passed to load. It is compared by reference with the entry currently playing.
    /// </summary>
    private ChatData ugp;

    protected override void Awake()
    {
        base.Awake();
        soundButton_.onClick.AddListener(SoundClick);
    }

    public override void load(ChatData data)
    {
        ugp = data;
        channelIconText_.text = data.getChannelText();
        clubNameText_.text = data.getClubName();
        text_.text = data.getChatText();
        string borderId = GM.current.playerClub.getClubBorderId(data.expand);
        int borderIdInt = -9999;
        // If the border id string does not parse, TryParse sets borderIdInt to 0, not to the -9999
        // preset.
        int.TryParse(borderId, out borderIdInt);
        border_.sprite = CMM.current.ui.createSprite<Border>(borderIdInt);
        string clubTeamId = GM.current.playerClub.getClubBadgeId(data.expand);
        int clubTeamIdInt = -9999;
        // The badge id falls back the same way as the border id: an id that does not parse becomes
        // 0.
        int.TryParse(clubTeamId, out clubTeamIdInt);
        ClubTeamLogo clubTeamLogo = CCEntityFactory.create<ClubTeamLogo>(clubTeamIdInt);
        headIcon_.sprite = CMM.current.ui.createSprite((ClassType)clubTeamLogo.resType, clubTeamLogo.resId);

        //限制高度不超过3行
        var gOperation = new TextGenerator();
        var set = text_.GetGenerationSettings(Vector2.zero);
        // This is the width of the whole text laid out on one line, in pixels. It is then scaled
        // by 1/pixelsPerUnit to match sizeDelta units.
        float stokeWidth = gOperation.GetPreferredWidth(text_.text, set);
        dotCount_ += 23;
        float originalWidth = text_.rectTransform.sizeDelta.x;
        float scaleFactor = 1 / text_.pixelsPerUnit;
        stokeWidth *= scaleFactor;
        // The line count is clamped to 1..3. For example, a text 250 units wide in a 200-unit box
        // gives ceil(1.25) = 2, and anything wider than three box widths is capped at 3.
        int lineNum = Mathf.CeilToInt(stokeWidth / text_.rectTransform.sizeDelta.x);
        if (lineNum <= 0)
        {
            lineNum = 1;
        }
        else if (lineNum >= 3)
        {
            lineNum = 3;
        }
        // The row reserves one 22-unit line beyond the text, so 2 lines give a min and preferred
        // height of 66.
        layoutEle_.minHeight = 22 * (lineNum + 1);
        layoutEle_.preferredHeight = layoutEle_.minHeight;
        //計算方框大小
        float width = lineNum == 1 ? stokeWidth + 20 : originalWidth;
        float height = 22 * lineNum;
        float offsetBorderX = 8;
        // The bubble's centre is placed next to the border. x is the border width minus 8 plus
        // half the bubble width; y is half the border height minus 8 plus half the bubble height.
        float xOffset = border_.rectTransform.sizeDelta.x - offsetBorderX + width / 2;
        float yOffset = border_.rectTransform.sizeDelta.y / 2 - 8 + 22 * lineNum / 2;

        // A one-line bubble is 26 units high instead of 22, and its y offset is recomputed to
        // match.
        if (lineNum == 1)
        {
            height = 26f;
            yOffset = border_.rectTransform.sizeDelta.y / 2 - 8 + 26 * lineNum / 2;
        }
        Vector2 size = new Vector2(width, height);
        // selfValue sets which way x is mirrored. The Self subclass sets it to 1, which puts the
        // bubble at negative x.
        Vector2 position = new Vector2(-xOffset * selfValue, -yOffset);
        textBg_.sizeDelta = size;
        textBg_.anchoredPosition = position;
        // The text is 10 units narrower than its bubble and shifted 4 units further along x, which
        // leaves a margin inside the background.
        text_.rectTransform.sizeDelta = textBg_.sizeDelta + new Vector2(-10, 0);
        text_.rectTransform.anchoredPosition = new Vector2(-(xOffset + 4) * selfValue, -yOffset);

        // With neither a local file nor a url there is no clip, so the voice bar is hidden and
        // layout stops here.
        if (string.IsNullOrEmpty(data.localPath) && string.IsNullOrEmpty(data.url))
        {
            soundBg_.gameObject.SetActive(false);
            return;
        }
        soundBg_.gameObject.SetActive(true);
        soundText_.text = string.Format("{0}s", data.duration / 1000);
        // The voice bar takes the text bubble's size and world position and covers it.
        soundBg_.sizeDelta = textBg_.sizeDelta;
        soundBg_.position = textBg_.position;

        if (soundButton_.gameObject.GetComponent<RectTransform>() != null)
        {
            float widthNew = soundButton_.gameObject.GetComponent<RectTransform>().sizeDelta.x;
            // The play button keeps its width but is stretched to the bar's height.
            soundButton_.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(widthNew, soundBg_.sizeDelta.y);
        }
    }

    void Start()
    {
        // The popup container is the last child of the ancestor five levels up, so this depends on
        // where the prefab sits in the hierarchy.
        int childCount = gameObject.transform.parent.parent.parent.parent.parent.childCount;
        chatPlayerInfoContent_ = gameObject.transform.parent.parent.parent.parent.parent.GetChild(childCount - 1).GetComponent<RectTransform>();
        headButton_.onClick.AddListener(OnClick);
    }

    void Destroy()
    {
        headButton_.onClick.RemoveListener(OnClick);
    }

    void OnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Shows the popup under that container and fills it with this bubble's entry.
        chatPlayerInfo_ = CMM.current.ui.show<ChatPlayerInfo>(chatPlayerInfoContent_);
        chatPlayerInfo_.loadData(ugp);
    }

    void LateUpdate()
    {
        if (soundBg_.gameObject.activeSelf)
        {
            // Time is summed from the game's own deltaTime, and the icon is updated once every
            // 0.08 seconds.
            elapsedTime_ += GM.current.deltaTime;
            if (elapsedTime_ < 0.08f)
            {
                return;
            }
            elapsedTime_ = 0;
            if (GM.current.im.currentPlayingData == ugp)//播放中，显示动画
            {
                // Toggling visibility on each tick makes the icon blink while this entry plays.
                // Otherwise the icon is put back to visible.
                soundButtonIcon_.gameObject.SetActive(!soundButtonIcon_.gameObject.activeSelf);
            }
            else
            {
                if (!soundButtonIcon_.gameObject.activeSelf)
                {
                    soundButtonIcon_.gameObject.SetActive(true);
                }
            }
        }
    }

    public void SoundClick()
    {
        // Clicking the clip that is already playing does nothing, so playback is not restarted.
        if (ugp == GM.current.im.currentPlayingData) return;

        // Background music is paused and blocked for duration / 1000 seconds. After that,
        // resumeBackMusic lets it play again.
        CMM.current.canPlayBackGround = false;
        CMM.current.pauseMusic(CMM.current.backgroudMusic);
        GM.current.im.playRecord(ugp);
        StartCoroutine(resumeBackMusic(ugp.duration / 1000));
    }

    IEnumerator resumeBackMusic(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        CMM.current.goonMusic(CMM.current.backgroudMusic);
        CMM.current.canPlayBackGround = true;
    }
}
