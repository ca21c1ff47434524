/*
 * Shows one guild log entry as a row: loadData turns a log record into a localized description and
 * a month-day hour:minute timestamp, and keeps a red packet id only for expired-packet refunds.
 * The watch control is shown and enabled only when that id is positive. Clicking it plays a sound
 * and starts a coroutine that requests the packet's details from the server, calls syncToMemory,
 * and opens a detail board with the packet and its open records. A flag stops a second request
 * from starting while one is still pending.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PRIVORAGuildLogItem : MonoBehaviour {

	[SerializeField]
	protected Text TimeText_;

	[SerializeField]
	protected Text DescText_;

	[SerializeField]
	protected GameObject Watch_;

	[SerializeField]
	protected Button BtnWatch_;

	/// <summary>
	/// Cleared while a detail request is pending and set again on both the error and success paths,
	/// so the row never stays locked.
	/// </summary>
	bool canClick = true;
	/// <summary>
	/// Zero means the row has no packet to view.
	/// </summary>
	int redPackId = 0;
	// Use this for initialization
	void Awake () {
		BtnWatch_.onClick.AddListener(OnWatchClick);
	}

	void OnWatchClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine (IEWatch());
	}

	IEnumerator IEWatch()
	{
		// Clicks that arrive while a request is pending end here without sending anything.
		if (!canClick) {
			yield break;
		}
		canClick = false;
		var wrapper = new PRIVORAGetRedPackDeatilByIdWrapper();
		wrapper.redPackId = redPackId;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			// Re-enabled so the user can retry after a server error; no board is opened.
			canClick = true;
			yield break;
		}
		wrapper.syncToMemory();
		canClick = true;
		CMM.current.ui.showPRIVORAScale<PRIVORARedPacketRecordDetailBoard>("Prefabs/UI/RedPacket/").LoadData(wrapper.redPack, wrapper.redPackOpenRecords);
	}


	public void loadData(PRIVORASocietyLog societyLog)
	{
		// Reset first so a reused row that last showed a refund does not keep its watch button.
		redPackId = 0;
		string descStr = string.Empty;
		if (societyLog != null) {
			switch (societyLog.logType) {
			case PRIVORASocietyLogType.DownToNormal:
				descStr = string.Format(DFCI.DFClocalize("{0}降为会员"), societyLog.otherInfo.otherClubName);
				break;

			case PRIVORASocietyLogType.UpToLeader:
				descStr = string.Format(DFCI.DFClocalize("{0}升为会长"), societyLog.otherInfo.otherClubName);
				break;

			case PRIVORASocietyLogType.UpToViceLeader:
				descStr = string.Format(DFCI.DFClocalize("{0}升为副会长"), societyLog.otherInfo.otherClubName);
				break;

			case PRIVORASocietyLogType.KickClub:
				// When otherInfo is null, descStr stays empty and the row shows only the time.
				if (societyLog.otherInfo != null) {
					descStr = string.Format(DFCI.DFClocalize("{0}开除{1}"), societyLog.clubName, societyLog.otherInfo.otherClubName);
				}
				break;
			case PRIVORASocietyLogType.QuitSociety:
				descStr = string.Format(DFCI.DFClocalize("{0}退出公会"), societyLog.clubName);
				break;
			case PRIVORASocietyLogType.CreateSociety:
				descStr = string.Format(DFCI.DFClocalize("{0}创建公会"), societyLog.clubName);
				break;
			case PRIVORASocietyLogType.JoinSociety:
				descStr = string.Format(DFCI.DFClocalize("{0}加入公会"), societyLog.clubName);
				break;
			case PRIVORASocietyLogType.AcceptJoinSociety:
				if (societyLog.otherInfo != null) {
					descStr = string.Format(DFCI.DFClocalize("{0}批准{1}加入公会"), societyLog.clubName,societyLog.otherInfo.otherClubName);
				}
				break;
			case PRIVORASocietyLogType.ChangeSocietyName:
				descStr = string.Format(DFCI.DFClocalize("{0}修改公会名"), societyLog.clubName);
				break;
			case PRIVORASocietyLogType.ChangeDeclaration:
				descStr = string.Format(DFCI.DFClocalize("{0}修改公告"), societyLog.clubName);
				break;
			case PRIVORASocietyLogType.SendRedPacket:
				descStr = string.Format(DFCI.DFClocalize("{0}发出红包"), societyLog.clubName);
				break;
			case PRIVORASocietyLogType.ReturnRedPacket:
				descStr = string.Format(DFCI.DFClocalize("红包到期，返还{0}公会资金"), societyLog.otherInfo.societyMoney);
				redPackId = societyLog.otherInfo.redPackId;
				break;
			case PRIVORASocietyLogType.UpgradeSociety:
				descStr = string.Format(DFCI.DFClocalize("{0}升级公会"), societyLog.clubName);
				break;
			case PRIVORASocietyLogType.UpgradeSocietyShop:
				descStr = string.Format(DFCI.DFClocalize("{0}升级公会商店"), societyLog.clubName);
				break;
			case PRIVORASocietyLogType.DissolveSociety:
				descStr = string.Format(DFCI.DFClocalize("{0}解散公会"), societyLog.clubName);
				break;
			case PRIVORASocietyLogType.CancelDissolveSociety:
				descStr = string.Format(DFCI.DFClocalize("{0}取消解散公会"), societyLog.clubName);
				break;
			}	
			// With a null log, both texts keep their previous values, and the watch control is
			// hidden because redPackId is still 0.
			TimeText_.text = societyLog.logTime.ToString ("MM-dd HH:mm");
			DescText_.text = descStr;
		}
		// Example: a ReturnRedPacket log with redPackId 57 shows and enables the control; every
		// other log type hides it.
		Watch_.gameObject.SetActive (redPackId > 0);
		BtnWatch_.enabled = redPackId > 0;
	}
}
