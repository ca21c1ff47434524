/*
 * Lists the guild world boss match log: on Start it clears the content area, fetches the log from
 * the server and adds one GuildWorldBossLogItem per entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildWorldBossLogBoard : CCMaskBehaviour
{
	[SerializeField]
	protected RectTransform contentTrans_;

    [SerializeField]
    protected Text title;

	private void Start()
    {
		StartCoroutine(reload());
    }

	protected IEnumerator reload()
    {
		contentTrans_.CCRemoveAllChildren();

		GetGuildWorldBossLog async = new GetGuildWorldBossLog() ;
		yield return StartCoroutine(async.sync());

		if (async.hasServerError) yield break;
		async.syncToMemory();

        // The title text is shown only when the log has no entries.
        title.gameObject.SetActive(async.societyBossMatchLogArr.Length < 1);

		for (int i = 0, max = async.societyBossMatchLogArr.Length; i < max; i++)
		{
			var item = CMM.current.ui.show<GuildWorldBossLogItem>(contentTrans_);
			var logData = async.societyBossMatchLogArr[i];
			item.loadData(logData);
			// Waiting for the end of the frame after each item spreads item creation across
			// frames.
			yield return new WaitForEndOfFrame();
		}
	}
}
