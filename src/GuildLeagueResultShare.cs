/*
 * Lets the guild league result board be captured for sharing by briefly changing which controls
 * are visible. Awake wires the share button and starts with both the logo and the share button
 * hidden. The click handler shows the logo and hides the share button and the board's confirm
 * button. The coroutine later puts all three back and opens the share scene chooser.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildLeagueResultShare : MonoBehaviour {
	[SerializeField]
	protected GuildLeagueResultBoard guildLeagueResultBoard_;
	[SerializeField]
	protected Image logoImage_;
	[SerializeField]
	protected Button shareButton_;

	void Awake () {
		shareButton_.onClick.AddListener(shareButton_click);
		logoImage_.gameObject.SetActive(false);
		shareButton_.gameObject.SetActive(false);
	}

	void shareButton_click() {
		if (!logoImage_.gameObject.activeSelf) {
			logoImage_.gameObject.SetActive(true);
		}
		if (shareButton_.gameObject.activeSelf) {
			shareButton_.gameObject.SetActive(false);
		}
		if (guildLeagueResultBoard_.confirmButton_.gameObject.activeSelf) {
			guildLeagueResultBoard_.confirmButton_.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Two waits (0.2 s, then 1.5 s, matching the notice's duration) hold the share layout on
	/// screen for about 1.7 s before the controls are restored.
	/// </summary>
	IEnumerator waitForScreenShot() {
		yield return new WaitForSeconds(0.2f);
		CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
		yield return new WaitForSeconds(1.5f);
		if (!shareButton_.gameObject.activeSelf) {
			shareButton_.gameObject.SetActive(true);
		}
		if (logoImage_.gameObject.activeSelf) {
			logoImage_.gameObject.SetActive(false);
		}
		if (!guildLeagueResultBoard_.confirmButton_.gameObject.activeSelf) {
			guildLeagueResultBoard_.confirmButton_.gameObject.SetActive(true);
		}
		CMM.current.ui.show<ShareChooseSceneBoard>();
	}
}
