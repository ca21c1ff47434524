/*
 * Shows one guild log line, and for logs carrying a red pack id enables a button that fetches and
 * opens that red pack's details. canClick stops a second request while one is in flight, and both
 * the error path and the success path reset it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class GuildLogItem : MonoBehaviour {
	[SerializeField]
	protected Text DescText_;
	[SerializeField]
	protected GameObject Watch_;
	[SerializeField]
	protected Button BtnWatch_;

	private int redPackId;
	/// <summary>
	/// A regex matching the literal separator $*==*$. The text before it is shown, and the part
	/// after it must be an integer, or int.Parse throws.
	/// </summary>
	public string breakUp = @"\$\*\=\=\*\$";
	private bool canClick = true;

	private void Awake()
	{
		BtnWatch_.onClick.AddListener(OnWatchClick);
	}

	void OnWatchClick() {
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(IEWatch());
    }

    IEnumerator IEWatch() {
		if (!canClick) {
			yield break;
		}
		canClick = false;
		GetRedPackDeatilByIdWrapper wrapper = new GetRedPackDeatilByIdWrapper();
		wrapper.redPackId = redPackId;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError) {
			canClick = true;
			yield break;
		}
		wrapper.syncToMemory();
		canClick = true;
		CMM.current.ui.show<RedPacketRecordDetailBoard>().LoadData(wrapper.redPack,
			wrapper.redPackOpenRecords);
	}

	public void loadData(string societyLog ) {
		if (societyLog != null) {
			redPackId = 0;
			// For example, "sent a red pack$*==*$42" gives the text "sent a red pack" and
			// redPackId 42. A log without the separator keeps redPackId 0.
			string[] info = Regex.Split(societyLog, breakUp);
			if (info.Length == 1) {
				DescText_.text = info[0];
			}
			if (info.Length > 1) {
				DescText_.text = info[0];
				redPackId = int.Parse(info[1]);
			}
		}
		// With a null log, both the text and redPackId keep their previous values, so visibility
		// follows the earlier log.
		Watch_.gameObject.SetActive(redPackId>0);
		BtnWatch_.enabled = redPackId > 0;
	}
}
