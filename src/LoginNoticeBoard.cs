/*
 * Waits until GM.current.playerClub exists, then loads notices from the server and shows them
 * through NoticeBoard.init; closing the board opens ClubInfoBoard.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoginNoticeBoard : NoticeBoard {

	[SerializeField]
	protected Button close_;
	
	IEnumerator Start () {
		close_.onClick.AddListener(click);
		// Polls once per frame, with no limit on how long.
		while (GM.current.playerClub == null) {
			yield return new WaitForEndOfFrame();
		}
		NoticeWrapper nw = new NoticeWrapper();
		yield return StartCoroutine(nw.sync());
		if (nw.hasServerError)
			yield break;
		nw.syncToMemory();
		if (nw.notices.Length > 0) {
			init(nw.notices);
		}
	}
	
	private void click() {
		UIExtend.CCClose(transform, true);
        CMM.current.ui.show<ClubInfoBoard>();
    }
}
