/*
 * Lays out one chat row: fills the sender part, turns on only the content part whose type matches
 * chatType, loads that part and resizes the row to its height. The list gets each row's height
 * from this final resize, so every part's height must already reflect the data just loaded.
 */
using UnityEngine;

public class PRIVORAChatBigSentence : MonoBehaviour
{
	[SerializeField]
	protected PRIVORAChatBigClubPart chatClubPart_;
	[SerializeField]
	protected PRIVORAChatBigTextPart chatTextPart_;
	[SerializeField]
	protected PRIVORAChatBigRedPacketPart chatRedPacketPart_;
	[SerializeField]
	protected PRIVORAChatBigSocletyMatchPart chatSocietyMatchPart_;
	[SerializeField]
	protected PRIVORAChatBigSocietyRecruitPart chatSocietyRecruitPart_;
	[SerializeField]
	protected PRIVORAChatBigDoubleRowPart chatDoubleRowPart_;
	[SerializeField]
	protected PRIVORAChatBigCityPart chatBigCityPart_;
	[SerializeField]
	protected PRIVORAChatQualifyingPart chatQualifyingPart_;

	public void Init()
	{
	}

	public void LoadData(PRIVORAChatData data , int itemIndex)
	{
		if (data == null)
		{
			return;
		}
		chatClubPart_.LoadData(data);

		// At most one content part ends up active; for None all of them are hidden.
		chatTextPart_.gameObject.SetActive(data.chatType == PRIVORAChatType.Text);
		chatRedPacketPart_.gameObject.SetActive(data.chatType == PRIVORAChatType.RedPacket);
		chatSocietyMatchPart_.gameObject.SetActive(data.chatType == PRIVORAChatType.SocietyMatch);
		chatSocietyRecruitPart_.gameObject.SetActive(data.chatType == PRIVORAChatType.SocietyRecruit);
		chatDoubleRowPart_.gameObject.SetActive(data.chatType == PRIVORAChatType.DoubleRow);
		chatBigCityPart_.gameObject.SetActive(data.chatType == PRIVORAChatType.City);
		chatQualifyingPart_.gameObject.SetActive(data.chatType == PRIVORAChatType.Qualifying);

		float h = 0;
		switch (data.chatType)
		{
			case PRIVORAChatType.Text:
				{
					chatTextPart_.LoadData(data);
					h = chatTextPart_.AutoHeight;
					break;
				}
			case PRIVORAChatType.RedPacket:
				{
					// A missing payload skips the load, but the height is still read from the
					// part, which may still hold a previous message from a recycled row.
					if(data.chatRedPackMsg != null)
					{
						chatRedPacketPart_.LoadRedPacket(data.chatRedPackMsg);
					}
					h = chatRedPacketPart_.AutoHeight;
					break;
				}
			case PRIVORAChatType.SocietyRecruit:
				{
					if(data.chatSocietyRecruitMsg != null)
					{
						chatSocietyRecruitPart_.LoadSocietyRecruit(data.chatSocietyRecruitMsg);
					}
					h = chatSocietyRecruitPart_.AutoHeight;
					break;
				}
			case PRIVORAChatType.SocietyMatch:
				{
					if(data.chatSocietyMatchMsg != null)
					{
						chatSocietyMatchPart_.LoadSocietyMatch(data.chatSocietyMatchMsg);
					}
					// This part has no AutoHeight, so its own rect height is used unchanged.
					h = chatSocietyMatchPart_.GetComponent<RectTransform>().sizeDelta.y;
					break;
				}
            case PRIVORAChatType.DoubleRow:
                {
					if(data.chatDoubleRowMsg != null)
						chatDoubleRowPart_.LoadDoubleRow(data);

					h = chatDoubleRowPart_.AutoHeight;
					break;
                }
            case PRIVORAChatType.City:
                {
                        if(data.chatCityMsg != null)
							chatBigCityPart_.LoadCity(data.chatCityMsg,data.chatClubMsg);
					h = chatBigCityPart_.AutoHeight;
					break;
                }
			case PRIVORAChatType.Qualifying:
			{
				if(data.chatQualifyingMsg != null)
					chatQualifyingPart_.LoadQualifying(data.chatQualifyingMsg);
				h = chatQualifyingPart_.AutoHeight;
				break;
			}
			// None leaves the height at 0, and any unlisted type does too, collapsing the row.
			case PRIVORAChatType.None:
				break;
		}

		gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, h);
	}
}
