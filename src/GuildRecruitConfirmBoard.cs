/*
 * Posts a guild recruitment message with an optional player-written note to the world chat
 * channel, then closes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildRecruitConfirmBoard : MonoBehaviour {

    [SerializeField] InputField text_;
    [SerializeField] Button sendBtn_;

    void Start()
    {
        sendBtn_.onClick.AddListener(OnSendClick);   
    }

    void OnSendClick()
    {
        var text = "";

        // Whitespace-only input sends an empty note. Otherwise the untrimmed text is sent, so "
        // hi " goes out with its spaces.
        if (text_.text.Trim() != "")
        {
            text = text_.text;
        }

        // The channel id is the area id and the channel name joined by "=", so area 5 gives
        // "5=Wolrd".
        string areaId = GM.current.playerClub.getAreaId().ToString() + "=" + ChatChannel.Wolrd.ToString();

        SocietyApplyMsg societyMsg = new SocietyApplyMsg();
        societyMsg.societyId = GM.current.playerClub.societyId;
        societyMsg.societyTop = GM.current.playerClub.society.societyRank;
        societyMsg.societyName = GM.current.playerClub.society.name;
        societyMsg.supportClubId = GM.current.playerClub.society.supportClubId;
        societyMsg.isApproval = GM.current.playerClub.society.isApproval;
        societyMsg.societyText = text;

        // The JSON recruit payload stays in societyRecruitStr only while addChat runs and is
        // cleared right after.
        GM.current.playerClub.societyRecruitStr = LitJson.JsonMapper.ToJson(societyMsg);

        GM.current.im.addChat(new ChatData
        {
            message = string.Format("{0}公会招募!", GM.current.playerClub.society.name),
            userNickName = GM.current.playerClub.name,
            channel = ChatChannel.Wolrd,
            channelId = areaId,
        }, false);

        GM.current.playerClub.societyRecruitStr = string.Empty;

        transform.CCClose();
    }

}
