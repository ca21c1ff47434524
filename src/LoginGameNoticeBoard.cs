/*
 * Fetches the channel's Notice.txt from the game server and hands the parsed notices to
 * NoticeBoard through init. The hot-area button and the confirm button both destroy the board at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoginGameNoticeBoard : NoticeBoard {

	[SerializeField]
    protected Button hotAreaCloseButton_;
	
	[SerializeField]
	protected Button confirmButton_;
	
	private bool state_;

	IEnumerator Start () {
        hotAreaCloseButton_.onClick.AddListener(confirmButton_click);
		confirmButton_.onClick.AddListener(confirmButton_click);
		CMM.current.isEnterSelectServer = true;
        string url = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/Notice.txt";
        yield return new WaitForSeconds(0.1f);
		// The tick-count query makes each request URL different, so a cached copy is not served.
		WWW www = new WWW(url + "?t=" + System.DateTime.Now.Ticks);
		yield return www;
		// On a failed request or an empty list, init is never called.
		if (www.isDone && www.error == null) {
			Notice[] notices = CCEntityFactory.createBySource<Notice>(url, www.text);
			if (notices.Length > 0) {
				init(notices);
			}
		}
        yield break;
	}
	
	public void OnlyShow(bool state) {
		state_=state;
	}

    void confirmButton_click()
    {
        DestroyImmediate(gameObject);
    }	
}
