/*
 * Renders one guild lease entry and handles borrowing it. Load colours the coach's country and
 * club when they match the chief coach's, and sets the button, state label, mask and borrower name
 * from leaseState and the lending club. BorrowClick checks the remaining rent count, then either
 * asks for confirmation or, when a coach is already rented, opens the replacement board.
 * Confirming runs IEBorrowCardClick, which sends the request, stores the result and fires the
 * "updateGuildRent" push event.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildLendItem : PRIVORACoachCommonItem
{
	[SerializeField]
	private Text lendName_;
	
	[SerializeField]
	private Text borrowName_;
	
	[SerializeField]
	private Button borrowBtn_;

	[SerializeField]
	private Text borrowText_;

	[SerializeField]
	private string[] Desc_;

	[SerializeField]
	private Text State_;

	[SerializeField]
	private GameObject LendCoachInfo_;

	[SerializeField]
	private GameObject Mask_;

	private PRIVORASocietyLeaseInfo societyLeaseInfo_;

	/// <summary>
	/// Set while a borrow request is in flight so that repeated confirms do not send a second one;
	/// it is cleared on both error and success.
	/// </summary>
	private bool borrowCardClick = false;

	private void Awake()
	{
		borrowBtn_.onClick.AddListener(BorrowClick);
	}

	public void Load(PRIVORASocietyLeaseInfo societyLeaseInfo)
	{
		if (societyLeaseInfo == null)
		{
			return;
		}
		societyLeaseInfo_ = societyLeaseInfo;
		if (societyLeaseInfo_.coachInfo != null)
		{
			LoadCommon(societyLeaseInfo_.coachInfo, true, false, true);
			if (privoRaCoachSkillItem_ != null)
				privoRaCoachSkillItem_.ShowNameBg(false);
		}

		if (DFCGM.current.PRIVORAPlayerClub.chiefCoach!=null) {
			// 国家
			country_.color = societyLeaseInfo.coachInfo.countryId == DFCGM.current.PRIVORAPlayerClub.chiefCoach.countryId ? new Color (1, 1, 0) : Color.white;
			club_.color = societyLeaseInfo.coachInfo.teamId == DFCGM.current.PRIVORAPlayerClub.chiefCoach.teamId ? new Color (1, 1, 0) : Color.white;
		}

		lendName_.text = societyLeaseInfo.lendName;
		// 稀有
		lendName_.color = (societyLeaseInfo.leaseType == 1) ? new Color (250f / 255f, 187f / 255f, 8f / 255f) : Color.white;

		// The button is hidden and State_ shown only for the player's own lease in state 0; for
		// example, leaseState 1 on the player's own lease still shows the button.
		borrowBtn_.gameObject.SetActive( (societyLeaseInfo.leaseState != 0) || (societyLeaseInfo.lendClubId != DFCGM.current.PRIVORAPlayerClub.id) );
		State_.gameObject.SetActive (societyLeaseInfo.leaseState == 0 && societyLeaseInfo.lendClubId == DFCGM.current.PRIVORAPlayerClub.id);

		// Desc_ needs at least three entries. A shown button in state 1 is disabled, raised to y
		// 10 and labelled Desc_[2]; every other case, hidden button included, resets it to
		// enabled, y 0 and Desc_[1].
		if (borrowBtn_.gameObject.activeSelf && societyLeaseInfo.leaseState == 1) {
			borrowBtn_.interactable = false;
			borrowText_.text = Desc_ [2];
			borrowBtn_.transform.localPosition = new Vector3 (341, 10, 0);
		} else {
			borrowBtn_.interactable = true;
			borrowText_.text = Desc_ [1];
			borrowBtn_.transform.localPosition = new Vector3 (341, 0, 0);
		}

		Mask_.SetActive (societyLeaseInfo.leaseState == 1);

		// Cleared outside state 1, so the row shows a borrower name only while the lease is taken.
		borrowName_.text = societyLeaseInfo.leaseState == 1 ? societyLeaseInfo.borrowName : "";
	}
	
	private void BorrowClick()
	{		
		CMM.current.playSoundEffect ("Audio/hitButton");

		if (DFCGM.current.PRIVORAPlayerClub.societyAskCount <= 0) {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize("您的租用次数已用完！"), 1.5f);
			return;
		}

		// 有正在租赁的教练，弹出替换界面
		var rentCardOjb = DFCGM.current.PRIVORAPlayerClub.rentCoachCommunity;
		// The replacement board receives this lease together with a one-element array holding the
		// currently rented coach.
		if (rentCardOjb == null)
		{
			ShowConfirmBoard ();
		}
		else
		{
			var cList = new List<PRIVORACoach> ();
			cList.Add (rentCardOjb);
			CMM.current.ui.show<PRIVORAGuildRentReplaceBoard>("Prefabs/UI/Guild/").Load(societyLeaseInfo_, cList.ToArray ());
		}
		
	}

	// 显示确认提示框
	public void ShowConfirmBoard()
	{
		var message = string.Format(DFCI.DFClocalize("是否租借<color=#33CC00>{0}</color>？"), societyLeaseInfo_.coachInfo.name);
		var board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>(
			"Prefabs/Common/",
			string.Format(l.localize(message), 50), "");
		board.OnConfirm = () => { StartCoroutine(IEBorrowCardClick(board)); };
	}

	private IEnumerator IEBorrowCardClick(PRIVORAControllableConfirmBoard board)
	{
		// A second confirm while a request is pending ends here without sending anything.
		if (borrowCardClick) {
			yield break;
		}
		borrowCardClick = true;
				
		// 发送信息
		var wrapper = new PRIVORABorrowCoachByLendInfoWrapper();
		wrapper.societyLeaseId = societyLeaseInfo_.societyLeaseId;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			borrowCardClick = false;
			UIDFCExtend.PRIVORAClose(board.gameObject.transform);
			yield break;
		}
		
		wrapper.syncToMemory();
		borrowCardClick = false;
		
		UIDFCExtend.PRIVORAClose(board.gameObject.transform);
		CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("您已成功租借教练{0}！"), societyLeaseInfo_.coachInfo.name), 1.5f);			

		// 刷新
		DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners ("updateGuildRent");
	}	

	public override void OnIconClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.showPRIVORAScale<PRIVORACoachDetailBoard>("Prefabs/UI/Coach/").LoadData(coach_, true, false, true);
	}
}
