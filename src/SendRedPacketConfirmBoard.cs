/*
 * Shows the red packet built by SendRedPacketBoard for confirmation and submits it to the server
 * on Send. Load copies the CreateRedPack into labels. IESend turns it into a CreateRedPackWrapper
 * request. On success it records the new packet on the player club, stores its JSON and posts a
 * notice into the union chat channel, then closes the parent transform.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class SendRedPacketConfirmBoard : CCMaskBehaviour
{
	/// <summary>
	/// The labels are indexed by the packet type value.
	/// </summary>
	string[] type = { "普通红包", "拼手气红包" };


	[SerializeField]
	protected Text PackType_;

	[SerializeField]
	protected Text SocietyMoney_;

	[SerializeField]
	protected Text Diamond_;

	[SerializeField]
	protected Text PackNum_;

	[SerializeField]
	protected Text Word_;

	[SerializeField]
	protected Button BtnBack_;

	[SerializeField]
	protected Button BtnSend_;

    private CreateRedPack createRedPack_;

	/// <summary>
	/// isExe blocks a second request while one is in flight.
	/// </summary>
	private bool isExe;

	private void Awake()
	{
		BtnBack_.onClick.AddListener(OnBackClick);
		BtnSend_.onClick.AddListener(OnSendClick);
	}

	public void Load(CreateRedPack createRedPack)
	{
		createRedPack_ = createRedPack;

        // The type label is set only when the type value is below 2 and not below Ordinary's
        // value; otherwise the text keeps its previous content.
        if (createRedPack_.type < 2 && createRedPack_.type >= (int)RedPacketType.Ordinary)
        {
            PackType_.text = type[createRedPack_.type];
        }

        SocietyMoney_.text = createRedPack_.societyMoney.ToString();
        Diamond_.text = createRedPack_.diamond.ToString();
        PackNum_.text = createRedPack_.packetNumber.ToString();
        Word_.text = createRedPack_.content;
    }

    private void OnBackClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        UIExtend.CCClose(transform);
    }

    private void OnSendClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

		StartCoroutine(IESend());
    }

	private IEnumerator IESend()
	{
		if (isExe)
		{
			yield break;
		}

		isExe = true;
		CreateRedPackWrapper createRedPackWrapper = new CreateRedPackWrapper();
		createRedPackWrapper.clubId = createRedPack_.clubId;
		createRedPackWrapper.clubIdArr = createRedPack_.clubIdArr;
		createRedPackWrapper.societyId = createRedPack_.societyId;
		createRedPackWrapper.societyMoney = createRedPack_.societyMoney;
		createRedPackWrapper.content = createRedPack_.content;
		createRedPackWrapper.packetNumber = createRedPack_.packetNumber;
		createRedPackWrapper.type = createRedPack_.type;
		
		yield return StartCoroutine(createRedPackWrapper.sync());
		if (createRedPackWrapper.hasServerError)
		{
			// isExe is cleared on a server error so that Send can be tried again.
			isExe = false;
			yield break;
		}

		createRedPackWrapper.syncToMemory();
		RedPackMsg redPackMsg = new RedPackMsg();
		redPackMsg.redPackId = createRedPackWrapper.redPackId;
		// A newly created packet starts with both state fields set to 0.
		redPackMsg.state = 0;
		redPackMsg.clubState = 0;
		redPackMsg.clubIdArr = createRedPackWrapper.clubIdArr;
		redPackMsg.word = createRedPack_.content;


		GM.current.playerClub.AddRedPack(redPackMsg);
		// The same message is also kept as a JSON string on the player club.
		GM.current.playerClub.sendRedPackStr = JsonMapper.ToJson(redPackMsg);
		// Ordinary packets get the plain notice; other types add an invitation to grab the packet.
		string message = createRedPackWrapper.type == (int)RedPacketType.Ordinary ? "我发送了一个红包" : "我发送了一个红包，快来抢啊";
		ChatData logChat = new ChatData()
		{
            message = message,
			userNickName = GM.current.playerClub.name,
			channel = ChatChannel.Union,
			channelId = GM.current.playerClub.getAreaId() + "=" + ChatChannel.Union.ToString() + "=" + GM.current.playerClub.societyId
		};
		GM.current.im.addChat(logChat, false);

		isExe = false;
		// This closes this board's parent transform rather than only the board itself.
		UIExtend.CCClose(transform.parent);
	}
}
