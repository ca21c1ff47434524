/*
 * Fetches the same activity info as the info board, clears the old rows and lists up to 50 open
 * records as rank rows. It adds one row at the end of each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RedPacketActiveRankBoard : CCMaskBehaviour {
	[SerializeField]
	private RectTransform conter_;

	void Start() {
		StartCoroutine(IELoad());
	}

	IEnumerator IELoad() {
		GetRedPackActivityInfoWrapper w = new GetRedPackActivityInfoWrapper();
		yield return StartCoroutine(w.sync());
		if (w.hasServerError) {
			yield break;
		}
		w.syncToMemory();
		UIExtend.CCRemoveAllChildren(conter_);

		// Like the info board, a null redPackOpenRecords means no entries.
		int max = w.redPackOpenRecords == null ? 0 : w.redPackOpenRecords.Length;
		// Caps the rows at 50, so 80 records give 50 rows.
		if(max > 50) {
			max = 50;
		}

		for (int i = 0; i < max; i++) {
			var record = w.redPackOpenRecords[i];
			CMM.current.ui.show<RedPacketActiveRankItem>(conter_)
				.load(record);
			yield return new WaitForEndOfFrame();
		}
	}
}
