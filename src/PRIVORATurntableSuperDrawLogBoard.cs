/*
 * Clears the log list, downloads the super-draw card log through a coroutine and, on success,
 * spawns one row per entry. The title shows only when the log is empty, and rows are added one
 * frame apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATurntableSuperDrawLogBoard : PRIVORAMaskBehaviour
{
	[SerializeField]
	protected RectTransform contentTrans_;
	[SerializeField]
	protected Text title;

	/// <summary>
	/// One cached instance is reused by every loop iteration instead of allocating a new wait per
	/// row.
	/// </summary>
	private WaitForEndOfFrame wfEndOfFram = new WaitForEndOfFrame();

	private void Start()
	{
		StartCoroutine(reload());
	}

	protected IEnumerator reload()
	{
		UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);
		DFCgetSuperDrawCardLog dFCgetSuperDrawCardLog = new DFCgetSuperDrawCardLog();
		yield return StartCoroutine(dFCgetSuperDrawCardLog.sync());
		// On a server error nothing is spawned, so the list stays cleared and the title keeps its
		// current state.
		if (!dFCgetSuperDrawCardLog.hasServerError)
		{
			dFCgetSuperDrawCardLog.syncToMemory();
			title.gameObject.SetActive(dFCgetSuperDrawCardLog.logList.Length < 1);
			// Walks from the last index down to zero, so rows appear in reverse of the server's
			// list order.
			for (int i = dFCgetSuperDrawCardLog.logList.Length - 1; i >= 0; i--)
			{
				PRIVORASuperDrawCardLogInfo logInfo = dFCgetSuperDrawCardLog.logList[i];
				CMM.current.ui.show<PRIVORATurntableSuperDrawLogItem>("Prefabs/UI/Hotspot/", contentTrans_).loadData(logInfo);
				yield return wfEndOfFram;
			}
		}
	}
}
