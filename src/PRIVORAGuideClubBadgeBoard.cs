/*
 * Shows a guide step where the player picks a club badge. On start it loads all logo entries,
 * sizes the scroll content to fit the largest row, fills a grid of badge cells for each line, and
 * dresses a preview girl model with fixed jersey values. The grid is rebuilt from scratch on each
 * reload, and each logo's cell comes from its line and row. Clicking the hand button sends the
 * selected badge id, marks guide step 10 done, opens the cloth board and closes this one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UniLinq;

public class PRIVORAGuideClubBadgeBoard : PRIVORAMaskBehaviour {

	[SerializeField] protected Button handPosButton_;
	[SerializeField] protected RectTransform content;
	[SerializeField] protected int cellSize;
	[SerializeField] protected Transform[] contentTrans_;

	protected int contentLength;

	[SerializeField] protected Transform role3D;

	private PRIVORAAssistantJerseyFashion assistantJersey;
	private GameObject real3DBallerObj_;
	private PRIVORAClubTeamLogo[] clubTeamLogos_;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start () {
		handPosButton_.onClick.AddListener (click);
		clubTeamLogos_ = PRIVORAEntityFactory.createBySource<PRIVORAClubTeamLogo> ();
		// Max throws when the logo source is empty. The largest row also sets how many cells each
		// line gets.
		contentLength = this.clubTeamLogos_.Max (a => a.row);
		var contentSize = content.sizeDelta;
		// For example, a cellSize of 120 and a largest row of 5 give a content width of 600.
		contentSize.x = cellSize * contentLength;
		content.sizeDelta = contentSize;
		StartCoroutine (reload ());

		assistantJersey = new PRIVORAAssistantJerseyFashion ();
		assistantJersey.resId = "32";
		assistantJersey.material = "0";
		GameObject girlModel = Instantiate (PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORADressingGirl/baby_skin"));

		girlModel.transform.SetParent (this.role3D.transform, false);

		if (girlModel != null) {
			DFCgirlClothChose girl = girlModel.GetComponent<DFCgirlClothChose> ();
			girl.changeCloth (this.assistantJersey, 0);
		}

	}

	protected IEnumerator reload () {
		for (int ti = 0; ti < contentTrans_.Length; ti++) {
			contentTrans_[ti].PRIVORARemoveAllChildren ();

		}
			
			var clubTeamLogos = clubTeamLogos_.Where (a => a.classType == 1).ToArray ();

		for (int ti = 0; ti < contentTrans_.Length; ti++) {
			for (int mi = 0; mi < contentLength; mi++) {
				var classItem = CMM.current.ui.show<PRIVORAGuideBadgeItem> ("Prefabs/UI/Guide/", contentTrans_ [ti]);

			}
		}
		
		for (int i = 0, len = clubTeamLogos.Length; i < len; i++) {
			PRIVORAClubTeamLogo clubTeamLogo = clubTeamLogos [i];

			// This is a break, not a skip: once a logo with id 81 or more is reached, no later
			// logo is placed.
			if (clubTeamLogo.id >= 81) {
				break;
			}

			if (clubTeamLogo.line == 0 || clubTeamLogo.row == 0) {
				continue;
			}

			if (clubTeamLogo.resType != 203) {
				continue;
			}

			// A row beyond the created cells would make GetChild throw, so such logos are skipped.
			if (contentTrans_ [clubTeamLogo.line - 1].childCount < clubTeamLogo.row) {
				continue;
			}
			var item = contentTrans_ [clubTeamLogo.line - 1].GetChild (clubTeamLogo.row - 1).GetComponentInChildren<PRIVORAGuideBadgeItem> ();
			item.loadData (clubTeamLogo, this);
								

		}
		yield return null;
	}

	protected void click () {
		StartCoroutine (OnHandPosClick ());

	}

	protected IEnumerator OnHandPosClick () {
		PRIVORAGetClubInfoImgWrapper wapper = new PRIVORAGetClubInfoImgWrapper ();
		wapper.badgeId = selected;
		yield return StartCoroutine (wapper.sync ());
		// On either server error the coroutine stops and the board stays open. If only the second
		// call fails, the badge result has already been written to memory.
		if (wapper.hasServerError) {
			yield break;
		}
		wapper.syncToMemory ();
		PRIVORAGuideNotForceWrapper notForceWapper = new PRIVORAGuideNotForceWrapper ();
		notForceWapper.guideIds = "10";
		yield return StartCoroutine (notForceWapper.sync ());
		if (notForceWapper.hasServerError) {
			yield break;
		}
		notForceWapper.syncToMemory ();

		CMM.current.ui.show<PRIVORAGuideClubClothBoard> ("Prefabs/UI/Guide/");
			DFCGM.current.SendGuideTaskId(10);

		UIDFCExtend.PRIVORAClose (transform, true);
	}

	/// <summary>
	/// Badge id sent on click; it starts at 2.
	/// </summary>
	public int selected = 2;
}
