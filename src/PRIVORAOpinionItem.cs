/*
 * Renders one message row in a suggestion conversation and sizes the row to fit its text. LoadData
 * first fills the sender header, then the message text and background, and only then sets the row
 * height from AutoHeight. AutoHeight reads the background size that LoadChatData has just written,
 * so that order matters. An empty replyGm marks a message from the player's own club, which gets
 * the club name, rank and border. Any other value shows the GM icon and a fixed official label.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAOpinionItem : MonoBehaviour
{
    [SerializeField]
    protected Transform clubBorderTrans_;
    [SerializeField]
    protected GameObject clubBorder_;
    [SerializeField]
    protected Text clubName_;
    [SerializeField]
    protected Text message_;
    [SerializeField]
    protected RectTransform messageBg_;
    [SerializeField]
    protected Text timeText_;
    [SerializeField]
    protected GameObject gmIcon_;
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    /// <summary>
    /// minHight is the smallest row height. addX and addY pad the message background beyond the
    /// text size.
    /// </summary>
    protected float minHight = 60;
    protected float addX = 20;
    protected float addY = 40;


    public void LoadData(PRIVORASuggestionInfo info, int itemIndex)
    {
        if (info != null)
        {
            LoadClubData(info);
            LoadChatData(info);
            // Runs after LoadChatData so the height reflects the new background size, not the
            // previous one.
            gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, AutoHeight);
        }
    }

    public void LoadClubData(PRIVORASuggestionInfo info)
    {
        gmIcon_.SetActive(info.replyGm != string.Empty);
        clubName_.text = info.replyGm != string.Empty ? "官方客服" : DFCGM.current.PRIVORAPlayerClub.name;
        if (oneOnOneRankInfo_ != null && info.replyGm == string.Empty)
            oneOnOneRankInfo_.LoadRankData(DFCGM.current.PRIVORAPlayerClub.id);
        if (info.replyGm == string.Empty)
        {
            // Clears any earlier border before loading a new one, so reloading a row does not
            // stack border objects.
            UIDFCExtend.PRIVORARemoveAllChildren(clubBorderTrans_);
#pragma warning disable CS0618 // type or member is obsolete
            PRIVORABorderAvter _borderAvter = DFCGM.current.PRIVORAPlayerClub.loadBorder(DFCGM.current.PRIVORAPlayerClub.id, DFCGM.current.PRIVORAPlayerClub.borderId, DFCGM.current.PRIVORAPlayerClub.badgeId, clubBorderTrans_.transform, PRIVORAMatchType.None, true, 1, 1);
#pragma warning restore CS0618 // type or member is obsolete
            if (_borderAvter != null)
                _borderAvter.ShowClubInfo(DFCGM.current.PRIVORAPlayerClub.id);
        }
    }

    public void LoadChatData(PRIVORASuggestionInfo info)
    {
        message_.text = info.replyContent;
        timeText_.text = info.time.ToString("HH:mm:ss");
        // Forces the fitter to lay out now, so the sizeDelta read next matches the new text and
        // not the previous frame's size.
        message_.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        Vector2 sizeDelta = message_.GetComponent<RectTransform>().sizeDelta;
        // Pads the text size to get the bubble size. For example, text of 200 by 30 gives a
        // background of 220 by 70.
        messageBg_.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDelta.x + addX, sizeDelta.y + addY);
    }

    public float AutoHeight
    {
        get
        {
            float itemHeight = messageBg_.GetComponent<RectTransform>().sizeDelta.y;
            // Clamps short messages to the minimum. For example, a background 55 tall yields a row
            // height of 60.
            if (itemHeight < minHight)
                itemHeight = minHight;
            return itemHeight;
        }
    }
}
