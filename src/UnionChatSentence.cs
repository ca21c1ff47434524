/*
 * Shows a union chat row that carries either a union match result or a red packet, and lets the
 * player open or inspect the packet. ShowRedPacket parses the packet JSON, picks the status label
 * and a clickState, and registers openable packets with the player's club. The open button starts
 * Open. Open either claims the packet through the server and drops it from the club's list, or
 * fetches its details; isExe blocks overlapping runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LitJson;
using System.Collections.Generic;
/// <summary>
/// 大世界聊天框（公会红包）
/// </summary>
public class UnionChatSentence : BigChatSentence
{
    [SerializeField]
    protected GameObject President_;
    [SerializeField]
    protected Image[] PresidentImages_;
    [SerializeField]
    protected GameObject RedPacketPanel_;
    [SerializeField]
    protected Button OpenButton_;
    [SerializeField]
    protected GameObject Open_;
    [SerializeField]
    protected Text PackStateText_;
    [SerializeField]
    protected Text RecivedText_;
    [SerializeField]
    protected BillboardShow BillboardShow_;
    [SerializeField]
    protected GameObject umionMatchPanal_;
    [SerializeField]
    protected GameObject topPanal_;
    private RedPackMsg msg;

    protected override void Awake() {
        base.Awake();
        OpenButton_.onClick.AddListener(OnOpenClick);
    }

    void OnEnable() {
        // Clears the busy flag whenever the row is enabled, because an Open run stopped by
        // deactivating the object never reaches its own reset.
        isExe = false;
    }

    protected override void ShowUnionMatch(ChatData data) {
        UnionMatchChatSentence sentence = umionMatchPanal_.GetComponent<UnionMatchChatSentence>();
        string matchMsg = GM.current.playerClub.getSocietyMatchStr(data.expand);
        // The panel is shown only for a non-empty match string. The row then takes a fixed height
        // of 150 and hides the club border, packet, text and top parts.
        umionMatchPanal_.SetActive(!string.IsNullOrEmpty(matchMsg));
        if (umionMatchPanal_.activeSelf) {
            var msg = JsonMapper.ToObject<SocietyMatchMsg>(matchMsg);
            sentence.load(msg);
            layoutEle_.minHeight = 150;
            layoutEle_.preferredHeight = layoutEle_.minHeight;
            clubBorder_.gameObject.SetActive(false);
            RedPacketPanel_.SetActive(false);
            textBg_.gameObject.SetActive(false);
            text_.gameObject.SetActive(false);
            topPanal_.SetActive(false);
        }
    }

    protected override void ShowRedPacket(ChatData data) {
        // Privilege id "1" maps to 1, "2" to 2, and anything else, null included, to 3. The image
        // at index minus one is activated, so id "2" turns on PresidentImages_[1].
        int presidentImageIndex = GM.current.playerClub.getSocietyPrivilegeId(data.expand) == "1" ? 1 : GM.current.playerClub.getSocietyPrivilegeId(data.expand) == "2" ? 2 : 3;
        PresidentImages_[presidentImageIndex - 1].gameObject.SetActive(true);
        string redPackageMsg = GM.current.playerClub.getRedPackStr(data.expand);
        RedPacketPanel_.SetActive(!string.IsNullOrEmpty(redPackageMsg));
        if (RedPacketPanel_.activeSelf) {
            msg = JsonMapper.ToObject<RedPackMsg>(redPackageMsg);
            // Only state 0 with clubState 0 is openable: it gets stateStr[0] and clickState 0, and
            // it joins the club's pack list. State 0 with another clubState shows stateStr[1],
            // state 1 shows stateStr[2], and any other state shows stateStr[3]. All three use
            // clickState 1, so a tap only shows details.
            if (msg.state == 0) {
                if (msg.clubState == 0) {
                    PackStateText_.text = stateStr[0];
                    clickState = 0;
                    GM.current.playerClub.AddRedPack(msg);
                }
                else {
                    PackStateText_.text = stateStr[1];
                    clickState = 1;
                }
            }
            else if (msg.state == 1) {
                PackStateText_.text = stateStr[2];
                clickState = 1;
            }
            else {
                PackStateText_.text = stateStr[3];
                clickState = 1;
            }

            if (msg.word != null) {
                BillboardShow_.Show(msg.word, 260);
            }

            Open_.SetActive(msg.state != 0 || msg.clubState != 0);
            OpenButton_.image.color = (msg.state == 0 && msg.clubState == 0) ? Color.white : new Color(1, 1, 1, 0.7f);
            layoutEle_.minHeight = 145;
            layoutEle_.preferredHeight = layoutEle_.minHeight;
        }
        // The received note starts hidden on every load and appears only after a successful open.
        RecivedText_.gameObject.SetActive(false);
        textBg_.gameObject.SetActive(!RedPacketPanel_.activeSelf);
        text_.gameObject.SetActive(!RedPacketPanel_.activeSelf);
    }

    public void OnOpenClick() {
        StartCoroutine(Open());
    }
    string[] stateStr = new string[]{ "开","已开","已抢光","已过期" };
    int clickState = 1;//1表示状态不要等服务器返回
    private bool isExe;
    /// <summary>
    /// isExe is set before the first yield and cleared on every exit path, so taps made while a
    /// request is running are ignored.
    /// </summary>
    IEnumerator Open() {
        if (isExe) {
            yield break;
        }
        isExe = true;
        CMM.current.playSoundEffect("Audio/hitButton");
        if (msg == null) {
            isExe = false;
            yield break;
        }
        if (clickState == 0) {
            OpenRedPackWrapper wrapper = new OpenRedPackWrapper();
            wrapper.redPackId = msg.redPackId; 
            yield return StartCoroutine(wrapper.sync());
            if (wrapper.hasServerError) {
                isExe = false;
                yield break;
            }
            wrapper.syncToMemory();
            // Every outcome sets clickState to 1, so the next tap shows details instead of opening
            // again. redPackState 0 means the packet was received, and the receive board opens.
            if (wrapper.redPackState == 0) {//"开红包"
                clickState = 1;
                PackStateText_.text = stateStr[1];
                RecivedText_.gameObject.SetActive(true);
                RecivedText_.text = string.Format("您已经领取了{0}的红包", wrapper.redPack.sendClubName);
                CMM.current.ui.show<RedPacketReciveBoard>().LoadData(wrapper.redPack, wrapper.redPackOpenRecords);
            }
            else if (wrapper.redPackState == 1) {//已抢光
                clickState = 1;
                CMM.current.ui.showSingletonMessage(string.Format(l.localize("这个红包已抢光!")), 1.5f);
                PackStateText_.text = stateStr[2];
            }
            else {//已过期
                CMM.current.ui.showSingletonMessage(string.Format(l.localize("这个红包已过期!")), 1.5f);
                clickState = 1;
                PackStateText_.text = stateStr[3];
            }
            Open_.SetActive(true);
            OpenButton_.image.color = new Color(1, 1, 1, 0.7f);
            // Removed from the club's list for every outcome, which pairs with the AddRedPack call
            // made when the packet was shown as openable.
            GM.current.playerClub.RemoveRedPack(msg.redPackId);
        }
        else {//查看红包
            GetRedPackDeatilByIdWrapper wrapper = new GetRedPackDeatilByIdWrapper();
            wrapper.redPackId = msg.redPackId;
            yield return StartCoroutine(wrapper.sync());
            if (wrapper.hasServerError) {
                isExe = false;
                yield break;
            }
            wrapper.syncToMemory();
            CMM.current.ui.show<RedPacketRecordDetailBoard>().LoadData(wrapper.redPack, wrapper.redPackOpenRecords);
        }
        isExe = false;
    }
}


/// <summary>
/// Same row, with the inherited selfValue set to 1 at construction.
/// </summary>
public class UnionChatSentenceSelf : UnionChatSentence
{

    public UnionChatSentenceSelf() {
        selfValue = 1;
    }
}

public class UnionChatSentenceSmall : WorldChatSentenceSmall
{
    public UnionChatSentenceSmall() {
    }
}
