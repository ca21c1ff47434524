/*
 * Lets the player compose a red packet paid from society funds, check it, and pass it to a
 * confirmation board. Start clears the shared member selection in
 * GM.current.playerClub.selectSendClubIDs and runs Load, which fetches the society's red-packet
 * settings, fills the labels and calls Refresh. Refresh builds two three-slot arrays (minimum,
 * current, maximum) for the diamond and packet-count inputs, based on redPacketType_. The sync
 * methods and OnSendClick later read and adjust those same arrays. OnSendClick checks the send
 * quota, the funds and the member count, then packs the chosen values into a CreateRedPack for
 * SendRedPacketConfirmBoard.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class SendRedPacketBoard : CCMaskBehaviour
{
	[SerializeField]
	protected Text Title_;

	[SerializeField]
	protected Button BtnColse_;

	[SerializeField]
	protected Button BtnRecord_;

	[SerializeField]
	protected Text NeedSocietyMoney_;

	[SerializeField]
	protected Text TotalSocietyMoney_;
	[SerializeField]
	protected Text SwitchScale_;

	[SerializeField]
	protected Text DiamondName_;
	[SerializeField]
	protected Part_CustomizedInputField DiamondInput_;
	[SerializeField]
	protected Part_ChangeRedPacketType ChangeType_;
	[SerializeField]
	protected Part_CustomizedInputField PacketNumInput_;

	[SerializeField]
	protected Text TotalSocietyMemberNum_;
	[SerializeField]
	protected Button BtnSelectMember_;
	[SerializeField]
	protected Text SelectMemberNum_;

	[SerializeField]
	protected Text LastWord_;
	[SerializeField]
	protected InputField WordInput_;

	[SerializeField]
	protected Button BtnSend_;
	[SerializeField]
	protected Text SendText_;


	/// <summary>
	/// Load replaces this with the society's member count when clubs is present. Refresh uses it as
	/// the initial packet count and, for ordinary packets, as the divisor for the per-packet
	/// diamond cap.
	/// </summary>
	private int packetNum_ = 10;			//默认红包个数
	private int diamond_ = 100;				//默认总钻石数，只针对拼手气红包
	private int perDiamond_ = 10;			//默认单个钻石数，只针对普通红包

	/// <summary>
	/// These step sizes are passed to both input fields on every Load and Refresh call.
	/// </summary>
	private int diamondUnit_ = 1;
	private int packetNumUnit_ = 1;

	/// <summary>
	/// Slot 1 holds the current value. OnSendClick and synchroSocietyMoney treat slot 1 exceeding
	/// slot 2 as insufficient society funds.
	/// </summary>
	private int[] diamondBoundaryValue_;		//钻石输入设置值，MinValue~MaxValue
	private int[] packetNumBoundaryValue_;		//红包个数输入设置值，MinValue~MaxValue

	private GetSocietyRedPackInfoWrapper getSocietyRedPackInfoWrapper_ = null;
	private Society society_ = null;
	public RedPacketType redPacketType_;

	private void Awake()
	{
		BtnColse_.onClick.AddListener(OnCloseClick);
		BtnRecord_.onClick.AddListener(OnRecordClick);
		BtnSelectMember_.onClick.AddListener(OnSelectMemberClick);
		BtnSend_.onClick.AddListener(OnSendClick);
		WordInput_.onValueChanged.AddListener(onWordInputValueChange);
	}

	/// <summary>
	/// This method only lowers the packet-count maximum, down to the number of selected members, so
	/// the packet count cannot exceed the recipients. It never raises the maximum back.
	/// </summary>
	public void RefreshCount()
	{
		SelectMemberNum_.text = string.Format("选择会员（{0}）", GM.current.playerClub.selectSendClubIDs.Count);
		if (packetNumBoundaryValue_[1] > GM.current.playerClub.selectSendClubIDs.Count)
		{
			packetNumBoundaryValue_[1] = GM.current.playerClub.selectSendClubIDs.Count;
			PacketNumInput_.show();
		}
	}

	private void Start()
	{
		// Clears any selection left from an earlier opening, so OnSendClick uses its default
		// recipient list unless members are picked again.
		GM.current.playerClub.selectSendClubIDs = null;
		StartCoroutine(Load());

	}

	private IEnumerator Load()
	{
		GetSocietyRedPackInfoWrapper societyDetailSocietyRedPackInfoWrapper = new GetSocietyRedPackInfoWrapper();
		societyDetailSocietyRedPackInfoWrapper.societyId = GM.current.playerClub.societyId;
		yield return StartCoroutine(societyDetailSocietyRedPackInfoWrapper.sync());
		// On a server error society_ stays null, so Refresh and synchrodiamondBoundaryValue return
		// without doing anything.
		if (societyDetailSocietyRedPackInfoWrapper.hasServerError)
		{
			yield break;
		}

		societyDetailSocietyRedPackInfoWrapper.syncToMemory();
		getSocietyRedPackInfoWrapper_ = societyDetailSocietyRedPackInfoWrapper;
		society_ = societyDetailSocietyRedPackInfoWrapper.society;
		if (society_ == null)
		{
			yield break;
		}

		if (society_.clubs != null)
		{
			// The default packet count is one per member, so a 20-member society starts with 20
			// packets.
			packetNum_ = society_.clubs.Length;
		}

		TotalSocietyMoney_.text = society_.societyMoney.ToString();
		SwitchScale_.text = getSocietyRedPackInfoWrapper_.ratio + ":1转换为钻石";
		TotalSocietyMemberNum_.text = string.Format("公会共{0}人", society_.clubs.Length);
		SelectMemberNum_.text = "选择会员（0）";

		WordInput_.characterLimit = getSocietyRedPackInfoWrapper_.textMaxLength;
		WordInput_.text = getSocietyRedPackInfoWrapper_.defaultContent;
		// Remaining characters are the limit minus the default text length; a limit of 50 with a
		// 12-character default leaves 38.
		int n = getSocietyRedPackInfoWrapper_.defaultContent.Length;
		LastWord_.text = string.Format("(还剩{0}字)", getSocietyRedPackInfoWrapper_.textMaxLength - n);

		// The send button shows how many sends are left today: totalSendNum minus sendNum.
		SendText_.text = string.Format("发红包（{0}）", getSocietyRedPackInfoWrapper_.totalSendNum - getSocietyRedPackInfoWrapper_.sendNum);

		ChangeType_.Show();
		Refresh();
	}

	/// <summary>
	/// 根据不同类型的红包刷新界面
	/// </summary>
	public void Refresh()
	{
		// If called before Load has stored a society, this method does nothing.
		if (society_ == null)
		{
			return;
		}

		if (redPacketType_ == RedPacketType.Luck)
		{
			Title_.text = "拼手气红包";
			DiamondName_.text = "总钻石";
			packetNumBoundaryValue_ = new int[] { getSocietyRedPackInfoWrapper_.minNumber, packetNum_, society_.clubs.Length };
			// The total-diamond cap is the smaller of what the funds buy (societyMoney / ratio,
			// integer division) and maxDiamond per packet times the packet count. For example,
			// 5000 money, ratio 10, 20 packets and maxDiamond 30 give min(500, 600) = 500. The
			// minimum equals the packet count.
			int n = (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio > (getSocietyRedPackInfoWrapper_.maxDiamond * packetNum_)) ? (getSocietyRedPackInfoWrapper_.maxDiamond * packetNum_) : (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio);
			diamondBoundaryValue_ = new int[] { packetNum_, diamond_, n };
		}
		else
		{
			Title_.text = "普通红包";
			DiamondName_.text = "单个钻石";
			packetNumBoundaryValue_ = new int[] { getSocietyRedPackInfoWrapper_.minNumber, packetNum_, society_.clubs.Length };
			// The per-packet cap spreads the funds over all packets and is limited by maxDiamond.
			// With the same numbers, 5000 / 10 / 20 = 25, which is below 30, so the cap is 25.
			int n = (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio / packetNum_ > getSocietyRedPackInfoWrapper_.maxDiamond) ? getSocietyRedPackInfoWrapper_.maxDiamond : (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio / packetNum_);
			diamondBoundaryValue_ = new int[] { 1, perDiamond_, n };
		}

		DiamondInput_.Load(diamondUnit_, diamondBoundaryValue_, MyInputType.Diamond);
		PacketNumInput_.Load(packetNumUnit_, packetNumBoundaryValue_, MyInputType.PacketNumber);
	}

	/// <summary>
	/// NeedSocietyMoney_更新
	/// </summary>
	public void synchroSocietyMoney()
	{
		// This only warns; the needed-money label below is still updated.
		if (diamondBoundaryValue_[1] > diamondBoundaryValue_[2])
		{
			CMM.current.ui.showSingletonMessage(l.localize("公会资金不足！"), 1.5f);
		}

		if (redPacketType_ == RedPacketType.Luck)
		{
			// For lucky packets slot 1 is the total, so the cost is total times ratio: 500
			// diamonds at ratio 10 cost 5000.
			NeedSocietyMoney_.text = (diamondBoundaryValue_[1] * getSocietyRedPackInfoWrapper_.ratio).ToString();
		}
		else
		{
			// For ordinary packets slot 1 is per packet, so the cost is per-packet diamonds times
			// ratio times packet count: 10 × 10 × 20 = 2000.
			NeedSocietyMoney_.text = (diamondBoundaryValue_[1] * getSocietyRedPackInfoWrapper_.ratio * packetNumBoundaryValue_[1]).ToString();
		}
	}

	/// <summary>
	/// diamondBoundaryValue_更新
	/// </summary>
	/// <param name="packetNum">PacketNum</param>
	public void synchrodiamondBoundaryValue(int packetNum)
	{
		if (society_ == null)
		{
			return;
		}

		if (redPacketType_ == RedPacketType.Luck)
		{
			// The lucky-packet minimum follows the new packet count.
			diamondBoundaryValue_[0] = packetNum;
			diamondBoundaryValue_[2] = (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio > (getSocietyRedPackInfoWrapper_.maxDiamond * packetNum)) ? (getSocietyRedPackInfoWrapper_.maxDiamond * packetNum) : (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio);
			// If the current total falls below the new minimum, it is raised to the packet count
			// and the input is fully reloaded. This path returns before the needed-money label is
			// updated.
			if (diamondBoundaryValue_[1] < diamondBoundaryValue_[0])
			{
				diamondBoundaryValue_[1] = packetNum;
				DiamondInput_.Load(diamondUnit_, diamondBoundaryValue_, MyInputType.Diamond);
				return;
			}
		}
		else
		{
			// This repeats Refresh's per-packet cap with the new count; 5000 / 10 / 40 gives 12.
			int n = (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio / packetNum > getSocietyRedPackInfoWrapper_.maxDiamond) ? getSocietyRedPackInfoWrapper_.maxDiamond : (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio / packetNum);
			diamondBoundaryValue_[2] = n;
		}

		// Refresh, unlike Load, is used when the current value stays as it is.
		DiamondInput_.Refresh(diamondUnit_, diamondBoundaryValue_, MyInputType.Diamond);

		if (redPacketType_ == RedPacketType.Luck)
		{
			NeedSocietyMoney_.text = (diamondBoundaryValue_[1] * getSocietyRedPackInfoWrapper_.ratio).ToString();
		}
		else
		{
			NeedSocietyMoney_.text = (diamondBoundaryValue_[1] * getSocietyRedPackInfoWrapper_.ratio * packetNumBoundaryValue_[1]).ToString();
		}
	}

	//================================回调函数=============================================
	private void onWordInputValueChange(string input)
	{
		int n = input.Length;
		// The remaining count is textMaxLength minus the current input length.
		LastWord_.text = string.Format("(还剩{0}字)", getSocietyRedPackInfoWrapper_.textMaxLength - n);
	}
	private void OnCloseClick()
	{
		UIExtend.CCClose(transform);
		CMM.current.playSoundEffect("Audio/hitButton");
	}

	private void OnRecordClick()
	{
		CMM.current.ui.show<RedPacketRecordBoard>(transform);
		CMM.current.playSoundEffect("Audio/hitButton");
	}

	private void OnSelectMemberClick()
	{
		CMM.current.ui.show<RedPacketChoosePlayerBoard>().LoadData(society_.clubs, getSocietyRedPackInfoWrapper_.maxWeekDiamond);
		CMM.current.playSoundEffect("Audio/hitButton");
	}

	private void OnSendClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");

		// When no members are picked, the default recipients are every club whose weekDiamond is
		// below maxWeekDiamond. This list is stored in shared state before the checks below, so it
		// remains even if a check rejects the send.
		if (GM.current.playerClub.selectSendClubIDs == null
			|| GM.current.playerClub.selectSendClubIDs.Count == 0)
		{
			List<int> ids = new List<int>();
			for (int i = 0, n = society_.clubs.Length; i < n; ++i)
			{
				if (society_.clubs[i].weekDiamond < getSocietyRedPackInfoWrapper_.maxWeekDiamond)
				{
					ids.Add(society_.clubs[i].id);
				}
			}
			GM.current.playerClub.selectSendClubIDs = ids;
		}

		// The checks run in order: daily quota, funds (slot 1 above slot 2), then packet count
		// against the recipients.
		if (getSocietyRedPackInfoWrapper_.sendNum >= getSocietyRedPackInfoWrapper_.totalSendNum)
		{
			CMM.current.ui.showSingletonMessage(l.localize("今日可发红包次数已用完！"), 1.5f);
			return;
		}
		if (diamondBoundaryValue_[1] > diamondBoundaryValue_[2])
		{
			CMM.current.ui.showSingletonMessage(l.localize("公会资金不足！"), 1.5f);
			return;
		}
		if (packetNumBoundaryValue_[1] > GM.current.playerClub.selectSendClubIDs.Count)
		{
			CMM.current.ui.showSingletonMessage(l.localize("红包数量不能超过选择的会员人数！"), 1.5f);
			return;
		}

		// Every field of crp is assigned before it is handed to the confirmation board.
		CreateRedPack crp;
		crp.clubId = GM.current.playerClub.id;
		crp.clubIdArr = GM.current.playerClub.selectSendClubIDs.ToArray();
		crp.societyId = GM.current.playerClub.societyId;
		if (redPacketType_ == RedPacketType.Ordinary)
		{
			// For ordinary packets the per-packet value is multiplied out. For example, 10
			// diamonds, 20 packets and ratio 10 give diamond 200 and societyMoney 2000.
			crp.societyMoney = diamondBoundaryValue_[1] * getSocietyRedPackInfoWrapper_.ratio * packetNumBoundaryValue_[1];
			crp.diamond = diamondBoundaryValue_[1] * packetNumBoundaryValue_[1];
		}
		else
		{
			crp.societyMoney = diamondBoundaryValue_[1] * getSocietyRedPackInfoWrapper_.ratio;
			// For lucky packets slot 1 is already the total.
			crp.diamond = diamondBoundaryValue_[1];
		}
		crp.content = WordInput_.text;
		crp.packetNumber = packetNumBoundaryValue_[1];
		crp.type = (int)redPacketType_;

		CMM.current.ui.show<SendRedPacketConfirmBoard>(transform).Load(crp);
	}
}
