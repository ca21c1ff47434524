/*
 * Shows the guild's activity points against a minimum, its member clubs in a scrolling list and a
 * rule dialog. On enable it fetches society data, stores it in memory and asks the parent info
 * board to refresh. refresh then reads the stored player club, sorts its clubs and rebuilds the
 * list, whose item callback reads from clubs_.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// 俱乐部公會描述頁面

public class PRIVORAGuildDescInfoBoard : MonoBehaviour {
	[SerializeField]protected RectTransform contentTrans_;
	[SerializeField]private Scrollbar scrollBar_;
	[SerializeField]private Slider slider_;
	[SerializeField]private Button btnRule_;
	[SerializeField]private Text value_;
	[SerializeField]private GameObject OfflineText_;
	PRIVORAGuildInfoBoard guildInfoBoard_;
	DFCUIWarpContent warpContent;
	PRIVORASocietyClub[] clubs_;
	
	private void Start ()
	{
		btnRule_.onClick.AddListener(OnRuleClick);
	}

	private void OnEnable ()
	{
		StartCoroutine (Load ());
	}

	IEnumerator Load ()
	{
		var get = new PRIVORAGetClubSociety ();
		yield return StartCoroutine (get.sync ());

		if (get.hasServerError) {
			yield break;
		}
		
		get.syncToMemory();
		
		// guildInfoBoard_ is set only here, after a sync without server error; refresh treats null
		// as the modal case.
		guildInfoBoard_ = gameObject.transform.PRIVORAFindInParents<PRIVORAGuildInfoBoard>();
		guildInfoBoard_.RefreshAll();
	}

	public void refresh () {
		// With 30 points and a minimum of 100 the slider gets 0.3.
		slider_.value = (float)DFCGM.current.PRIVORAPlayerClub.society.leaguePoints / (float)DFCGM.current.PRIVORAPlayerClub.minLeaguePoints;
		value_.text = DFCI.DFClocalize("活跃度") + DFCGM.current.PRIVORAPlayerClub.society.leaguePoints + " /" + DFCGM.current.PRIVORAPlayerClub.minLeaguePoints;
		bool notSociety = DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId < 3;
		bool officeModal = guildInfoBoard_ == null;
		// The text shows only when the privilege id is below 3 and Load has found a parent board.
		OfflineText_.SetActive (notSociety && !officeModal);
		if(DFCGM.current.PRIVORAPlayerClub.society.clubs == null) return;
		// Sorts by privilege id ascending, then ranked clubs first, higher rank, lower qualify
		// level, higher society sum, higher level.
		clubs_ = DFCGM.current.PRIVORAPlayerClub.GetSocietyClub(DFCGM.current.PRIVORAPlayerClub.society.clubs)
			.OrderBy (a => (int)a.societyPrivilegeId)
				.ThenByDescending (a => a.haveRank)
				.ThenByDescending (a => a.rank)
				.ThenBy (a => a.qualifyLevel)
				.ThenByDescending (a => a.allSocietySum)
				.ThenByDescending (a => a.level)	
				.ToArray();
		reload(clubs_);
	}
	private void reload (PRIVORASocietyClub[] societyClub)
	{
		contentTrans_.PRIVORARemoveAllChildren ();
		scrollBar_.value = 1;
		warpContent = gameObject.transform.GetComponentInChildren<DFCUIWarpContent>();
		// The callback is set before Init so items built during Init get their data.
		warpContent.onInitializeItem = onInitializeItem;
		warpContent.Init (societyClub.Length);
	}

	private void onInitializeItem (GameObject go, int dataIndex)
	{
		// dataIndex indexes clubs_, so clubs_ must be the array passed to reload.
		go.transform.GetComponent<PRIVORAGuildMemberViewItem>().loadData(clubs_[dataIndex]);
	}
	
	private void OnRuleClick () {
		CMM.current.playSoundEffect("Audio/hitButton");
		var dialog = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard> ("Prefabs/Common/");
		dialog.load (PRIVORARuleType.PRIVORALeaguePoints);
		dialog.setTitleText(DFCI.DFClocalize("活跃度说明"));
	}
}
