/*
 * Fetches all guild logs once on Awake and shows them newest first in a recycling list. If the
 * server reports an error, the list is left untouched.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GuildLogBoard : MonoBehaviour {
	[SerializeField]
	private RectTransform contentTrans_;
	[SerializeField]
	private Scrollbar scrollBar_;
	private UIWarpContent warpContent;
	private string[] societyLogs_;

	void Awake() {
		StartCoroutine(OnLogClick_Ie());
	}

	IEnumerator OnLogClick_Ie() {
		GetSocietyAllLogsWrapper wrapper = new GetSocietyAllLogsWrapper();
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError) {
			yield break;
		}
		wrapper.syncToMemory();
		int length = wrapper.society.societyLogs.Length;
		societyLogs_ = new string[length];
		for (int i = 0; i < length; i++) {
			// Reverses the order: with 3 logs, entry 0 shows the server's last log (index 2).
			societyLogs_[i] = wrapper.society.societyLogs[length - 1 - i];
		}
		reload(societyLogs_);
	}

	private void reload(string[] societyLogs) {
		contentTrans_.CCRemoveAllChildren();
		scrollBar_.value = 1;
		warpContent = transform.gameObject.transform.GetComponentInChildren<UIWarpContent>();
		// The warp content asks for rows by index. onInitializeItem reads the societyLogs_ field,
		// not the reload argument, so both must hold the same array.
		warpContent.onInitializeItem = onInitializeItem;
		warpContent.Init(societyLogs.Length);
	}

	void onInitializeItem(GameObject go, int dataIndex) {
		go.transform.GetComponent<GuildLogItem>().loadData(societyLogs_[dataIndex]);
	}
}
