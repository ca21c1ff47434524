/*
 * Shows a list of battle reports for one of three log types. LoadData sets the title and the type,
 * then starts a coroutine that fetches logs from the server. reload rebuilds the list with one
 * LadderTournamentLogItem per entry and passes each row the stored type.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LadderTournamentLogBoard : CCMaskBehaviour
{
	[SerializeField]
	protected RectTransform logContentTrans_;

	[SerializeField]
	protected Text Title_;

	[SerializeField]
	protected Button BtnClose_;

	/// <summary>
	/// Set by LoadData before any fetch starts; reload copies it into every created item so item
	/// clicks pick the matching server requests.
	/// </summary>
	private HotspotLogType type_;

	private void Start()
	{
		BtnClose_.onClick.AddListener(CloseClick);
	}

	private void CloseClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		UIExtend.CCClose(transform, true);
	}

	public void LoadData(HotspotLogType type)
	{
		type_ = type;
		switch (type)
		{
		case HotspotLogType.LadderTournamentLog:
			Title_.text = "天梯大战战报";
			StartCoroutine(LoadLadderTournamentLogData());
			break;
		case HotspotLogType.TacticianLog:
			Title_.text = "战术大师战报";
			StartCoroutine(LoadTacticianLogData());
			break;
		// Shares the tactician loader; which records come back is decided by the player club's
		// tacticianCupMatch flag, which LoadTacticianLogData sends with the request.
		case HotspotLogType.TacticianLogCupMatch:
			Title_.text = "战术大师杯赛战报";
			StartCoroutine(LoadTacticianLogData());
			break;
		}
	}

	private IEnumerator LoadLadderTournamentLogData()
	{
		GetSuperArenaMatchLogWrapper getLog = new GetSuperArenaMatchLogWrapper();
		yield return StartCoroutine(getLog.sync());
		// On a server error nothing is rebuilt and the rows already shown stay in place.
		if (!getLog.hasServerError)
		{
			getLog.syncToMemory();
			StartCoroutine(reload(getLog.superArenaLogs));
		}
	}

	private IEnumerator LoadTacticianLogData()
	{
		GetTacticianLogWrapper getLog = new GetTacticianLogWrapper();
		getLog.cupMatch = GM.current.playerClub.tacticianCupMatch;
		yield return StartCoroutine(getLog.sync());
		if (!getLog.hasServerError)
		{
			getLog.syncToMemory();
			LadderTournamentLogBoard ladderTournamentLogBoard = this;
			LadderTournamentLogBoard ladderTournamentLogBoard2 = this;
			SuperArenaLog[] tacticianLogs = getLog.tacticianLogs;
			ladderTournamentLogBoard.StartCoroutine(ladderTournamentLogBoard2.reload(tacticianLogs));
		}
	}

	protected IEnumerator reload(SuperArenaLog[] superArenaLogs)
	{
		// A null array also leaves the current children untouched, since clearing happens only
		// after this check.
		if (superArenaLogs == null)
		{
			yield break;
		}
		UIExtend.CCRemoveAllChildren(logContentTrans_);
		// Walks the array backwards, so the last entry becomes the first row; e.g. three logs are
		// added as indices 2, 1, 0, and each item still receives its own array index.
		for (int i = superArenaLogs.Length - 1; i >= 0; i--)
		{
			SuperArenaLog matchLog = superArenaLogs[i];
			LadderTournamentLogItem item = CMM.current.ui.show<LadderTournamentLogItem>(logContentTrans_);
			item.loadData(matchLog, i);
			item.setHotspotLogType(type_);
			// Waits one frame per item so instantiation is spread across frames.
			yield return new WaitForEndOfFrame();
		}
	}
}
