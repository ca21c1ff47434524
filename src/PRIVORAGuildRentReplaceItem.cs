/*
 * Runs one row of the replace list. Load keeps the row's coach as the one being returned and the
 * lease's coach as the one to rent, then draws the row through the base class. The replace button
 * asks for confirmation; on confirm a coroutine sends the lease id and the returned coach's id to
 * the server, closes the confirm board and the enclosing replace board, shows a success message
 * and raises "updateGuildRent", so the rent board reloads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildRentReplaceItem : PRIVORACoachCommonItem
{
	[SerializeField]
	protected Button replaceBtn_;

	private PRIVORACoach oldCoach_;
	private PRIVORACoach newCoach_;
	private PRIVORASocietyLeaseInfo societyLeaseInfo_;
	/// <summary>
	/// Set while a request runs so a second confirm starts no second request; cleared on both error
	/// and success.
	/// </summary>
	private bool replaceCoachClick;

	private void Awake()
	{
		replaceBtn_.onClick.AddListener(replaceClick);
	}

	public void Load(PRIVORACoach oldCoach, PRIVORASocietyLeaseInfo societyLeaseInfo)
	{
		societyLeaseInfo_ = societyLeaseInfo;
		oldCoach_ = oldCoach;
		newCoach_ = societyLeaseInfo.coachInfo;
		LoadCommon(oldCoach_, true, false, true);
	}

	void replaceClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		string text = string.Format("是否租借<color=#33CC00>{0}</color>？", newCoach_.name);
		// The prompt is formatted a second time with 50, which matters only if the localized text
		// still holds a {0}.
		var board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/", string.Format(l.localize(text), 50), "");
		// The coroutine runs on this row, so the request belongs to this row's coach and lease.
		board.OnConfirm = () => StartCoroutine(IEReplaceClick(board));
	}

	IEnumerator IEReplaceClick(PRIVORAControllableConfirmBoard board)
	{
		if (replaceCoachClick)
			yield break;
		replaceCoachClick = true;
		var wrapper = new PRIVORAReplaceRentCoachWrapper();
		wrapper.societyLeaseId = societyLeaseInfo_.societyLeaseId;
		wrapper.borrowdCoachId = oldCoach_.id;
		yield return StartCoroutine(wrapper.sync());
		// On error the lock is released and only the confirm board closes, leaving the replace
		// list open for another try.
		if (wrapper.hasServerError)
		{
			replaceCoachClick = false;
			board.transform.PRIVORAClose(true);
			yield break;
		}
		wrapper.syncToMemory();
		// Found through the parent chain; when the row has no such parent, only the confirm board
		// closes.
		var replaceBoard = GetComponentInParent<PRIVORAGuildRentReplaceBoard>();
		if(replaceBoard != null)
		{
			replaceBoard.transform.PRIVORAClose(true);
		}
		board.transform.PRIVORAClose(true);
		replaceCoachClick = false;
		CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("您已成功租借教练{0}！"), newCoach_.name), 1.5f);
		// Raises the rent board's listener, which refetches the leases and restarts its timer.
		DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("updateGuildRent");
	}
	IEnumerator updateLineupAbility()
	{
		var wrapper = new UpdateLineupAbilityWrapper();
		// Both lineup totals are read from the club before the request is sent.
		wrapper.guestTatolAbility = DFCGM.current.PRIVORAPlayerClub.getLineupCardsAbillity(PlayerSide.Guest);
		wrapper.homeTatolAbility = DFCGM.current.PRIVORAPlayerClub.getLineupCardsAbillity(PlayerSide.Home);
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
			yield break;
		wrapper.syncToMemory();
	}

	public override void OnIconClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		var board = CMM.current.ui.showPRIVORAScale<PRIVORACoachDetailBoard>("Prefabs/UI/Coach/");
		// Opens the detail board for the row's coach as held by the base class.
		board.LoadData(coach_, true, false, true);

	}
}
