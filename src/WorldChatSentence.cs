/*
 * WorldChatSentence shows a society recruitment card when the chat data carries an apply message,
 * and its button runs the join flow. Players already in a society are told so; for everyone else
 * the server says whether approval is needed, and the player then applies or joins at once.
 * WorldChatSentenceSmall is a compact row: it builds one line from club name and message,
 * positions a sound icon for voice messages, and sizes itself to one to three lines.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Text;
using System.Collections;
using System.Text.RegularExpressions;
using LitJson;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// 大世界聊天框（公会招募）
/// </summary>
public class WorldChatSentence : BigChatSentence
{

    [SerializeField]
    protected GameObject SocietyRecruitPanel_;
    [SerializeField]
    protected Text SocietyName_;
    [SerializeField]
    protected Text SocietyTop_;
    [SerializeField]
    protected Text SocietyText_;
    [SerializeField]
    protected Image SocietySupportClubImage_;
    [SerializeField]
    protected Button SocietyApplyBtn_;
    /// <summary>
    /// Recruitment message parsed by the last ShowSocietyApply call; the apply flow reads its
    /// societyId.
    /// </summary>
    private SocietyApplyMsg msg;

    protected override void Awake() {
        base.Awake();
    }

    protected override void ShowSocietyApply(ChatData data) {
        string societyApplyMsg = GM.current.playerClub.getSocietyApplyStr(data.expand);
        if (SocietyRecruitPanel_ != null) {
            SocietyRecruitPanel_.SetActive(!string.IsNullOrEmpty(societyApplyMsg));
            if (SocietyRecruitPanel_.activeSelf) {
                msg = JsonMapper.ToObject<SocietyApplyMsg>(societyApplyMsg);
                SocietyName_.text = msg.societyName;
                SocietyTop_.text = string.Format("公会TOP{0}", msg.societyTop);
                SocietyText_.text = msg.societyText;
                // The listener is removed before it is added, so a reused row fires SendApplyMsgClick
                // once per click.
                SocietyApplyBtn_.onClick.RemoveListener(SendApplyMsgClick);
                SocietyApplyBtn_.onClick.AddListener(SendApplyMsgClick);
                SocietyIcons clubicon = CCEntityFactory.create<SocietyIcons>(msg.supportClubId);
                SocietySupportClubImage_.sprite = CMM.current.ui.createSprite<SocietyIcons>(clubicon.societyResId);
                layoutEle_.minHeight = 160;
                layoutEle_.preferredHeight = layoutEle_.minHeight;
            }
        }
        // Without a recruitment panel the plain text is shown.
        textBg_.gameObject.SetActive(!(SocietyRecruitPanel_ != null && SocietyRecruitPanel_.activeSelf));
        text_.gameObject.SetActive(!(SocietyRecruitPanel_ != null && SocietyRecruitPanel_.activeSelf));
    }

    private void SendApplyMsgClick() {
        // A positive societyId means the player's club already belongs to a society, so no request
        // is sent.
        if (GM.current.playerClub.societyId > 0) {
            CMM.current.ui.showSingletonMessage(l.localize("俱乐部已加入公会"), 1.5f);
            return;
        }
        StartCoroutine(SendApplyMsg());
    }
    protected IEnumerator SendApplyMsg() {
        getSocietyIsApprovalWrapper wrapper = new getSocietyIsApprovalWrapper();
        wrapper.societyId = msg.societyId;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) {
            yield break;
        }
        wrapper.syncToMemory();
        // isApproval 1 sends an application instead of joining: the player is told to wait for an
        // administrator and the button is hidden. Any other value joins directly.
        if(wrapper.isApproval == 1) {
            ApplyForSocietyWrapper wrapperIsApproval = new ApplyForSocietyWrapper();
            wrapperIsApproval.societyId = msg.societyId;
            yield return StartCoroutine(wrapperIsApproval.sync());
            if (wrapperIsApproval.hasServerError) {
                yield break;
            }
            wrapperIsApproval.syncToMemory();
            CMM.current.ui.showSingletonMessage(l.localize("需要公会管理员审批，请耐心等待"), 1.5f);
            yield return new WaitForEndOfFrame();
            SocietyApplyBtn_.gameObject.SetActive(false);
            yield break;
        }
        JoinSocietyWrapper join = new JoinSocietyWrapper();
        join.societyId = msg.societyId;
        yield return StartCoroutine(join.sync());
        if (join.hasServerError) {
            yield break;
        }
        join.syncToMemory();
        // Built after join.syncToMemory from the club's area id, the union channel and the society
        // id, joined by '='. The welcome chat is added locally under this id before loginUnion
        // runs.
        string channelId = GM.current.playerClub.getAreaId() + "=" + ChatChannel.Union + "=" + GM.current.playerClub.societyId;
        ChatData data = new ChatData {
            message = string.Format("欢迎{0}加入公会!", GM.current.playerClub.name),
            userNickName = GM.current.playerClub.name,
            channel = ChatChannel.Union,
            channelId = channelId
        };
        GM.current.im.addChat(data, false);
        CMM.current.ui.showSingletonMessage(l.localize("已加入公会"), 1.5f);
        GM.current.im.loginUnion();
        // The button hides after either success path but stays visible after a server error.
        SocietyApplyBtn_.gameObject.SetActive(false);
    }


}


public class WorldChatSentenceSelf : WorldChatSentence
{

    public WorldChatSentenceSelf() {
        // Same recruitment row, with selfValue set to 1 at construction.
        selfValue = 1;
    }
}

public class WorldChatSentenceSmall : MonoBehaviour
{
    [SerializeField]
    protected Text channelIconText_;
    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected Image soundButtonIcon_;
    [SerializeField]
    protected RectTransform soundIcon_;
    protected int selfValue = -1;
    protected const float single_line_height = 22;
    /// <summary>
    /// The colour tag makes these characters invisible, and Replace later turns their full-width
    /// commas into dots. replaceStr2 therefore adds blank width in voice rows next to the sound
    /// icon.
    /// </summary>
    protected string replaceStr1 = "<color=#00000000>，，，，，，，，，</color>";
    protected string replaceStr2 = "<color=#00000000>，，，，</color>";
    protected LayoutElement layoutEle_;
    protected ChatData data_;
    protected bool isSystem;
    void Awake() {
        layoutEle_ = GetComponent<LayoutElement>();
    }

    /// <summary>
    /// Both entry points set data_ and the text before load measures it, and that order is
    /// required.
    /// </summary>
    public void loadText(ChatData data, string msg) {
        localTextValue(data, msg);
        load(data);
    }
    public void loadData(ChatData data) {
        localTextValue(data, data.getChatText());
        load(data);
    }
    int dotCount_ = 0;
    void localTextValue(ChatData data, string msg) {
        data_ = data;
        StringBuilder sb = new StringBuilder();
        sb.Remove(0, sb.Length);
        // Neither a local path nor a url means a text message. System rows show the message alone;
        // other rows prefix the club name and a colon in the nickname colour.
        if (string.IsNullOrEmpty(data.localPath) && string.IsNullOrEmpty(data.url)) {
            soundIcon_.gameObject.SetActive(false);
            if(isSystem) {
                dotCount_ += 23;
                sb.Append(msg);
            }
            else {
                dotCount_ += 46;
                string str = string.Format("<color={0}>:</color>", data.config.userNickNameColor);
                sb.Append(data.getClubName() + str).Append(msg);
            }
        }
        else {
            soundIcon_.gameObject.SetActive(true);
            sb.Append(data.getClubName()).Append(replaceStr2).Append(msg);
            dotCount_ += replaceStr2.Length+ 46;
            // Icon x is the channel label width plus (club name length - 24) font sizes. A 60-wide
            // label, a 26-character name and font size 20 give 60 + 2 * 20 = 100.
            float sx = channelIconText_.rectTransform.sizeDelta.x + (data.getClubName().Length - 24) * text_.fontSize;
            float sy = soundIcon_.anchoredPosition.y;
            soundIcon_.anchoredPosition = new Vector2(sx, sy);
        }
        channelIconText_.text = data.getChannelText();
        string messageCopy = sb.ToString();
        // Replace runs on the whole composed text, so full-width commas in the message itself also
        // become dots.
        messageCopy = Replace(messageCopy);
        text_.text = messageCopy.ToString();
    }
    public virtual void load(ChatData data) {
        // Zero extents make the generator report the unwrapped single-line width.
        TextGenerator generator = new TextGenerator();
        TextGenerationSettings tgSettings = text_.GetGenerationSettings(Vector2.zero);
        float width = generator.GetPreferredWidth(text_.text, tgSettings);
        float scaleFactor = 1 / text_.pixelsPerUnit;
        // Lines are ceil(width / pixelsPerUnit / rect width), clamped to 1..3. A width of 500 at 1
        // pixel per unit in a 200-wide rect gives ceil(2.5) = 3, so the row is 66 tall. Empty text
        // gives 0, which is raised to 1.
        int lin = Mathf.CeilToInt(width * scaleFactor / text_.rectTransform.sizeDelta.x);
        if (lin <= 0) {
            lin = 1;
        } else if (lin >= 3) {
            lin = 3;
        }
        layoutEle_.minHeight = single_line_height * lin;
        layoutEle_.preferredHeight = layoutEle_.minHeight;
        RectTransform rect = layoutEle_.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, layoutEle_.preferredHeight);
        text_.rectTransform.sizeDelta = rect.sizeDelta;

    }

    string Replace(string input) {
        return Regex.Replace(input, "[，]", ".", RegexOptions.IgnoreCase);
    }

}
